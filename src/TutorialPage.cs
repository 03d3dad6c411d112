/*
 * Shows one of nine tutorial pages at a time, stepped through with previous and next buttons.
 * Update moves tutoPage within 1 to 9 when a button press ends, and checkTutoPage hides every
 * page, then shows the current one with its "n / 9" label.
 */
using System;
using UnityEngine;

[Serializable]
public class TutorialPage : MonoBehaviour
{
	public GameObject tuto1;
	public GameObject tuto2;
	public GameObject tuto3;
	public GameObject tuto4;
	public GameObject tuto5;
	public GameObject tuto6;
	public GameObject tuto7;
	public GameObject tuto8;
	public GameObject tuto9;
	/// <summary>
	/// Set in the Inspector, it must lie in 1 to 9; any other value leaves all pages hidden and the
	/// label unchanged.
	/// </summary>
	public int tutoPage = 1;
	public Button tutoPrev;
	public Button tutoNext;
	public exSpriteFont tutoPageText;
	private bool pressed;
	
	public virtual void Start()
	{
		checkTutoPage();
	}
	
	public virtual void Update()
	{
		if ( tutoPrev.began )
		{
			pressed = true;
		}
		if ( tutoNext.began )
		{
			pressed = true;
		}
		
		// A press starting on either button arms pressed; the page changes only when a button then
		// reports ended. If both end in the same frame both steps apply, so the page stays put
		// unless clamped at an end.
		if ( pressed )
		{
			if ( tutoPrev.ended )
			{
				// At page 1 a previous press keeps the page at 1 but still refreshes the display.
				if ( tutoPage > 1 )
				{
					tutoPage--;
				}
				checkTutoPage();
				pressed = false;
			}
			if ( tutoNext.ended )
			{
				if ( tutoPage < 9 )
				{
					tutoPage++;
				}
				checkTutoPage();
				pressed = false;
			}
		}
	}
	
	public virtual void checkTutoPage()
	{
		tuto1.active = false;
		tuto2.active = false;
		tuto3.active = false;
		tuto4.active = false;
		tuto5.active = false;
		tuto6.active = false;
		tuto7.active = false;
		tuto8.active = false;
		tuto9.active = false;
		if ( tutoPage == 1 )
		{
			tuto1.active = true;
			tutoPageText.text = "1 / 9";
		}
		else if ( tutoPage == 2 )
		{
			tuto2.active = true;
			tutoPageText.text = "2 / 9";
		}
		else if ( tutoPage == 3 )
		{
			tuto3.active = true;
			tutoPageText.text = "3 / 9";
		}
		else if ( tutoPage == 4 )
		{
			tuto4.active = true;
			tutoPageText.text = "4 / 9";
		}
		else if ( tutoPage == 5 )
		{
			tuto5.active = true;
			tutoPageText.text = "5 / 9";
		}
		else if ( tutoPage == 6 )
		{
			tuto6.active = true;
			tutoPageText.text = "6 / 9";
		}
		else if ( tutoPage == 7 )
		{
			tuto7.active = true;
			tutoPageText.text = "7 / 9";
		}
		else if ( tutoPage == 8 )
		{
			tuto8.active = true;
			tutoPageText.text = "8 / 9";
		}
		else if ( tutoPage == 9 )
		{
			tuto9.active = true;
			tutoPageText.text = "9 / 9";
		}
	}
}
