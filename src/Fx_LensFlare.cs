/*
 * Fades a flare sprite in from 0.1 alpha at 1 per second until fadeOut switches it to fading out
 * at 5 per second. remove destroys the object, and playerCombo forwards to the tagged Player's
 * comboAttack.
 */
using UnityEngine;

[System.Serializable]
public class Fx_LensFlare : MonoBehaviour
{	
	private exSprite sprite;
	
	private bool fadeIn = true;
	
	private Player myPlayer;
	
	// Use this for initialization
	public virtual void Start ()
	{
		sprite = (exSprite)gameObject.GetComponent("exSprite");
		Color color = sprite.color;
		color.a = 0.1f;
		sprite.color = color;
		
		// Requires an object tagged Player when this starts; the later myPlayer check only covers
		// that object lacking a Player component.
		myPlayer = (Player)GameObject.FindWithTag("Player").GetComponent("Player");
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
		if(fadeIn)
		{
			// Example: from 0.1 the alpha reaches 1 after about 0.9 seconds, and the last frame's
			// step may push it slightly past 1.
			if(sprite.color.a < 1)
			{
				Color color = sprite.color;
				color.a = sprite.color.a + 1 * Time.deltaTime;
				sprite.color = color;
			}
		}
		else
		{
			if(sprite.color.a > 0)
			{
				Color color = sprite.color;
				color.a = sprite.color.a - 5 * Time.deltaTime;
				sprite.color = color;
			}
		}
	}
	
	public virtual void fadeOut()
	{	
		fadeIn = false;
	}
	
	/// <summary>
	/// Called by an animation event of the flare.
	/// </summary>
	public virtual void remove()
	{
		Destroy(gameObject);
	}
	
	public virtual void playerCombo()
	{
		if(myPlayer)
			myPlayer.comboAttack();
	}
}
