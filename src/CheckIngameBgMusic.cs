/*
 * Stops this object's audio only when the saved musicOnOff value is 0; an unset key reads as 1 and
 * leaves the music playing.
 */
using UnityEngine;

[System.Serializable]
public class CheckIngameBgMusic : MonoBehaviour
{
	// Use this for initialization
	public virtual void Start () 
	{
		if(PlayerPrefs.GetInt("musicOnOff",1) == 0)
			audio.Stop();
	}
}
