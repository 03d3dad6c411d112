/*
 * Plays the assigned unlocked-icon clip on this sprite when the PlayerPrefs key named after that
 * clip is 1; otherwise the sprite keeps its existing look.
 */
using UnityEngine;

[System.Serializable]
public class ItemIndexIcon : MonoBehaviour
{
	public exSpriteAnimClip itemUnlockedIcon;
	private string itemName = string.Empty;
	
	private exSpriteAnimation anim;
	
	// Use this for initialization
	public virtual void Start ()
	{
		itemName = itemUnlockedIcon.name;
		
		anim = (exSpriteAnimation)gameObject.GetComponent("exSpriteAnimation");		
		// The clip is registered under its own name so that Play can look it up by the same name
		// below.
		anim.AddAnimation(itemUnlockedIcon.name, itemUnlockedIcon);
			
		if(!string.Equals(itemName,string.Empty))
			if(PlayerPrefs.GetInt(itemName,0)==1)
				anim.Play(itemUnlockedIcon.name);		
	}
}
