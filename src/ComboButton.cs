/*
 * Turns a press of the sibling Button into a single combo or super combo request on the tagged
 * Player, but only while time is running and the Player has started.
 */
using UnityEngine;

[System.Serializable]
public class ComboButton : MonoBehaviour
{
	private Button button;
	public bool superCombo;
	public int comboDirection;
	
	private GameObject myPlayerObject;
	private Player myPlayer;
	
	// Use this for initialization
	public virtual void Start () 
	{
		button = (Button)gameObject.GetComponent("Button");
		myPlayerObject = GameObject.FindWithTag("Player");
		if(myPlayerObject)
			myPlayer = (Player)myPlayerObject.GetComponent("Player");
	}
	
	// Update is called once per frame
	public virtual void Update () 
	{
		// While timeScale is 0 the press is left unconsumed, so it can still fire once the game
		// resumes if began is still set.
		if(button.began && Time.timeScale != 0)
		{	
			// Clearing all three flags consumes the press so it fires once. Button.checkState then
			// finds began false after its yield and leaves stationary false.
			button.began = false;
			button.stationary = false;
			button.ended = false;
			
			if(myPlayer && myPlayer.started)
			{
				if (superCombo)
					myPlayer.superCombo();
				else
					myPlayer.combo(comboDirection);
			}
		}
	}
}
