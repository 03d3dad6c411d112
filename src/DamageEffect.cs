using UnityEngine;

[System.Serializable]
public class DamageEffect : MonoBehaviour
{
	private exSprite sprite;
	
	// Use this for initialization
	public virtual void Start ()
	{	
		sprite = (exSprite)gameObject.GetComponent("exSprite");
		Color color = sprite.color;
		// Starts invisible; other code is expected to raise alpha to show a hit flash.
		color.a = 0;
		sprite.color = color;
	}

	// Update is called once per frame
	public virtual void Update ()
	{		
		if(sprite.color.a > 0)
		{
			Color color = sprite.color;
			// Fades at 2 alpha per second, so a full flash lasts about 0.5 s. Alpha can end
			// slightly below 0.
			color.a = sprite.color.a - 2 * Time.deltaTime;
			sprite.color = color;
		}
	}
}
