/*
 * Runs a timed ice wall that sits under the Player and breaks up items that touch it. startIceWall
 * plays the formation clip and sets an end time maxEndTime seconds ahead, and addTime pushes that
 * end back to maxEndTime from now. When the end passes, started is cleared and the destroy clip
 * and sound play if no frame is running. The wall then deactivates once no frame is running.
 * testing skips this lifecycle.
 */
using UnityEngine;

[System.Serializable]
public class IceWall : MonoBehaviour
{
	public bool started = true;
	public bool testing;

	public float endTime;
	public float maxEndTime = 10;
	
	private string formation_anim = "IceWall_Formation";
	private string destroy_anim = "IceWall_Destroy";
	
	private exSpriteAnimation currentSprite;
	
	private Player myPlayer;
	
	// Use this for initialization
	public virtual void Start ()
	{
		currentSprite = (exSpriteAnimation)gameObject.GetComponent("exSpriteAnimation");
				
		if(!started && !testing)
			gameObject.SetActiveRecursively(false);
		
		// The Player is read from the direct parent, so the wall must be a child of the Player
		// object.
		myPlayer = (Player)transform.parent.GetComponent("Player");
	}
	
	public virtual void startIceWall()
	{
		// Example: with maxEndTime 10 started at time 42, the wall ends at 52; addTime called at
		// 50 moves the end to 60.
		endTime = Time.time + maxEndTime;
		currentSprite.Play(formation_anim);
		started = true;
	}
	
	public virtual void addTime()
	{
		endTime = Time.time + maxEndTime;
	}
	
	public virtual void  OnTriggerEnter(Collider col)
	{
		if(col.tag == "New Item" && started)
		{
			Item item = (Item)col.gameObject.GetComponent("Item");
			
			// Type 0 picks effect 0, 1 or 2 from the item size, and other sizes spawn no effect.
			// Type 1 uses effect 3 and destroys the item. Any other type uses effect 0. The
			// Player's combo state decides the hitAway argument.
			if(item.type == 0)
			{
				if(item.size==0)
					myPlayer.spawnFx(0,col.transform.position,item.metal);
				else if(item.size==1)
					myPlayer.spawnFx(1,col.transform.position,item.metal);
				else if(item.size==2)
					myPlayer.spawnFx(2,col.transform.position,item.metal);
				
				if(myPlayer.isCombo || myPlayer.isComboSuper)
					item.hitAway(true);
				else 
					item.hitAway(false);
			}
			else if(item.type == 1)
			{
				myPlayer.spawnFx(3,col.transform.position,item.metal);
				item.destroy();
			}
			else
			{
				myPlayer.spawnFx(0,col.transform.position,item.metal);
				if(myPlayer.isCombo || myPlayer.isComboSuper)
					item.hitAway(true);
				else 
					item.hitAway(false);
			}
		}
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
		if(!testing)
		{
			if(started)
			{
				if(endTime <= Time.time)
				{
					started = false;
					
					exSpriteAnimClip tempClip = currentSprite.GetAnimation(formation_anim).clip;
	
					// GetCurFrameIndex of -1 is taken as no frame playing. If a clip is still
					// running here, started is already false, so this branch will not run again to
					// start the destroy clip.
					if( string.Equals(tempClip.name, formation_anim) && currentSprite.GetCurFrameIndex() == -1 )
					{
						currentSprite.Play(destroy_anim);
						myPlayer.audio.PlayOneShot(myPlayer.iceDestroySound);
					}
				}
			}
			else
			{
				exSpriteAnimClip tempClip = currentSprite.GetAnimation(destroy_anim).clip;
				
				if( string.Equals(tempClip.name, destroy_anim) && currentSprite.GetCurFrameIndex() == -1)
					gameObject.SetActiveRecursively(false);
			}
		}
	}
}
