/*
 * Pulses the sprite between full colour and a red tint. Green and blue drop toward 0.2 at
 * fadeSpeed per second, then rise back to 1, and the direction flips when blue reaches its limit.
 */
using UnityEngine;

[System.Serializable]
public class ComboButtonFlashes : MonoBehaviour
{
	private bool fadeIn = false;	
	private exSprite sprite;
	private float fadeSpeed = 2;
	
	// Use this for initialization
	public virtual void Start ()
	{
		sprite = (exSprite)gameObject.GetComponent("exSprite");
	}
	
	// Update is called once per frame
	public virtual void Update()
	{
		if(!fadeIn)
		{
			// fade out sprite
			if(sprite.color.g > 0.2f)
			{
				Color color = sprite.color;
				color.g = sprite.color.g - fadeSpeed * Time.deltaTime;
				sprite.color = color;
			}
			// Only blue decides when to flip; green stops at its own limit but otherwise moves in
			// step. Example: from 1 at 2 per second, blue falls below 0.2 after about 0.4 seconds.
			if(sprite.color.b > 0.2f)
			{
				Color color = sprite.color;
				color.b = sprite.color.b - fadeSpeed * Time.deltaTime;
				sprite.color = color;
			}
			else
			{
				fadeIn=true;
			}
		}
		else
		{			
			// fade in sprite
			if(sprite.color.g < 1)
			{
				Color color = sprite.color;
				color.g = sprite.color.g + fadeSpeed * Time.deltaTime;
				sprite.color = color;
			}
			if(sprite.color.b < 1)
			{
				Color color = sprite.color;
				color.b = sprite.color.b + fadeSpeed * Time.deltaTime;
				sprite.color = color;
			}
			else
				fadeIn = false;			
		}
	}
}
