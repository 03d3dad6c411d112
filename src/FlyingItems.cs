/*
 * Plays seven item animations in two staggered groups. Start hides all items. doLoop, run as a
 * coroutine, shows and plays items 1, 3, 5 and 7, waits 1.4 seconds, starts 2, 4 and 6, then
 * enables looping. While canLoop is set, Update restarts any animation that has stopped. stopLoop
 * only clears the flag, so current plays finish and the items stay visible.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class FlyingItems : MonoBehaviour
{
	public Animation item1;
	public Animation item2;
	public Animation item3;
	public Animation item4;
	public Animation item5;
	public Animation item6;
	public Animation item7;
	
	public bool canLoop = false;
	
	// Use this for initialization
	public virtual void Start ()
	{
		item1.gameObject.active = false;
		item2.gameObject.active = false;
		item3.gameObject.active = false;
		item4.gameObject.active = false;
		item5.gameObject.active = false;
		item6.gameObject.active = false;
		item7.gameObject.active = false;
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
		if(canLoop)
		{
			if(!item1.isPlaying)
				item1.Play();
			
			if(!item2.isPlaying)
				item2.Play();
			
			if(!item3.isPlaying)
				item3.Play();
			
			if(!item4.isPlaying)
				item4.Play();
			
			if(!item5.isPlaying)
				item5.Play();
			
			if(!item6.isPlaying)
				item6.Play();
			
			if(!item7.isPlaying)
				item7.Play();
		}
	}
	
	public virtual IEnumerator doLoop()
	{
		item1.gameObject.active = true;
		item3.gameObject.active = true;
		item5.gameObject.active = true;
		item7.gameObject.active = true;
		
		item1.Play();
		item3.Play();
		item5.Play();
		item7.Play();
		
		yield return new WaitForSeconds(1.4f);
		
		item2.gameObject.active = true;
		item4.gameObject.active = true;
		item6.gameObject.active = true;
		
		item2.Play();
		item4.Play();
		item6.Play();
		
		// Set only after the second group is activated, so Update cannot start items 2, 4 and 6
		// during the 1.4-second wait.
		canLoop = true;
	}
	
	public virtual void stopLoop()
	{	
		canLoop = false;
	}
}
