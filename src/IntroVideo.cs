/*
 * Waits half a second, plays Intro.mp4 full screen with hidden controls, then loads the
 * LoadingMenu scene once more than one further second has passed.
 */
using UnityEngine;

[System.Serializable]
public class IntroVideo : MonoBehaviour
{
	private float count=0;
	
	private bool loaded = false;
	
	// Use this for initialization
	public virtual void Start ()
	{
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
		count = count + Time.deltaTime;
		if(loaded == false)
		{
			if(count > 0.5f)
			{
				// On handheld platforms Unity pauses during full-screen movie playback, so the
				// one-second timer effectively runs after the movie.
				Handheld.PlayFullScreenMovie("Intro.mp4",Color.black,FullScreenMovieControlMode.Hidden);
				
				count=0;
				loaded = true;
			}
		}
		else
		{
			if(count>1)
			{
				Application.LoadLevel("LoadingMenu");
			}
		}
	}
}
