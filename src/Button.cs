using UnityEngine;
using System.Collections;

/// <summary>
/// Press-state flags for other scripts to poll: began is true on the press frame, stationary while
/// held, ended for about one frame after release.
/// </summary>
[System.Serializable]
public class Button : MonoBehaviour
{
	public bool doScale = true;
	private float originalScale = 1;
	public float mouseDownScale = 1.1f;	
	
	public AudioClip clickSound;
	
	[HideInInspector]
	public bool began;
	[HideInInspector]
	public bool stationary;
	[HideInInspector]
	public bool ended;
	
	// Use this for initialization
	public virtual void Start () 
	{
		// Read once at start; release detection compares the current x scale against this value.
		originalScale = transform.localScale.x;
	}
	
	// Update is called once per frame
	public virtual void Update () 
	{
		// Any mouse or first-touch release anywhere on screen counts, so the tests below limit
		// mouseUp to the button whose scale was changed by mouseDown or that is still pressed.
		if(Input.GetMouseButtonUp(0))
		{
			if(transform.localScale.x != originalScale || began || stationary)
				mouseUp();
		}
		
		if(Input.touchCount>0)
		{
			if (Input.GetTouch(0).phase == TouchPhase.Ended)
			{
				if(transform.localScale.x != originalScale || began || stationary)
					mouseUp();
			}
		}		
		
		// Started every frame so the flags set by mouseDown or mouseUp are advanced one frame
		// later.
		StartCoroutine(checkState());
	}
	
	// Unity sends this when the button's collider is clicked or first touched.
	public virtual void OnMouseDown()
	{
		mouseDown();
	}
	
	public virtual void mouseDown()
	{
		if(doScale)
		{
			Vector3 scale = transform.localScale;
			// Sets an absolute scale rather than multiplying, so originalScale should not equal
			// mouseDownScale.
			scale.x = scale.y = mouseDownScale;
			transform.localScale = scale;
		}
		// The sound preference defaults to on (1) when the key has never been saved.
		if(PlayerPrefs.GetInt("soundOnOff",1) == 1)
			audio.PlayOneShot(clickSound);
		
		began = true;
	}
	
	public virtual void mouseUp()
	{
		if(doScale)
		{
			Vector3 scale = transform.localScale;
			scale.x = scale.y = originalScale;
			transform.localScale = scale;
		}		

		began = false;
		stationary = false;
		ended = true;
	}
	
	public virtual IEnumerator checkState()
	{
		if(began)
		{
			// Waiting one frame lets pollers see began for a full frame before it turns into
			// stationary.
			yield return null;
			// A release or a consumed press in the meantime leaves the button not held.
			stationary = began;
			began = false;
		}
		if(ended)
		{
			// ended stays visible for one frame, then clears.
			yield return null;
			ended = false;
		}
	}
}
