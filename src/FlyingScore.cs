/*
 * Floats a score text upward at 100 units per second while fading both gradient colours by 0.4
 * alpha per second. The object is destroyed once the top colour's alpha reaches 0.
 */
using UnityEngine;

[System.Serializable]
public class FlyingScore : MonoBehaviour
{
	private exSpriteFont myText;
	
	// Use this for initialization
	public virtual void Start ()
	{
		myText = (exSpriteFont)gameObject.GetComponent("exSpriteFont");
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
		// Only the top colour is checked. Starting from alpha 1 the text lasts about 2.5 seconds
		// and rises about 250 units.
		if(myText.topColor.a <= 0)
		{
			Destroy(gameObject);
		}
		else
		{
			Vector3 position = transform.position;
			position.y = transform.position.y + 100 * Time.deltaTime;
			transform.position = position;
			
			Color topColor = myText.topColor;
			topColor.a = myText.topColor.a - 0.4f * Time.deltaTime;
			myText.topColor = topColor;
			Color botColor = myText.botColor;
			botColor.a = myText.botColor.a - 0.4f * Time.deltaTime;
			myText.botColor = botColor;
		}
	}
}
