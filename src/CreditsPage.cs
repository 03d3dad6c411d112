/*
 * Switches between two credit pages with previous and next Buttons, keeping one page object active
 * and updating the page counter text to match.
 */
using UnityEngine;

[System.Serializable]
public class CreditsPage : MonoBehaviour
{
	public GameObject credits1;
	public GameObject credits2;
	
	public Button creditsPrev;
	public Button creditsNext;
	
	public exSpriteFont creditsPage;
	
	private bool pressed = false;
	
	// Use this for initialization
	public virtual void Start ()
	{
		credits1.gameObject.active = true;
		credits2.gameObject.active = false;
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
		// A press is remembered across frames until a button reports ended, so the page changes on
		// release. Ended on either button without an earlier press does nothing.
		if(creditsPrev.began || creditsNext.began)
			pressed = true;
		if(pressed)
		{
			if(creditsPrev.ended)
			{
				credits1.gameObject.active = true;
				credits2.gameObject.active = false;
				
				creditsPage.text = "1 / 2";
				
				pressed = false;
			}
			if(creditsNext.ended)
			{
				credits1.gameObject.active = false;
				credits2.gameObject.active = true;
				
				creditsPage.text = "2 / 2";
				
				pressed = false;
			}
		}
	}
}
