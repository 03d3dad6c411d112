/*
 * Drives an enemy that walks toward the centre, flickers its fire and blows up. Once started is
 * set and the player has started, Update moves it 20 units per second toward x -50 (side 0) or x
 * 50 (any other side) and swaps the fire frame every 0.05 seconds. explode plays a chain of nine
 * blasts, damages the player by 200 only if the giant still has hp, then destroys it; hit starts
 * the same chain when hp runs out.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class WoodenGiant : MonoBehaviour
{
	public GameObject body;
	public GameObject fire0;
	public GameObject fire1;
	public GameObject fire2;
	/// <summary>
	/// Starting health; hit clamps it at 0, which is what keeps explode from hurting the player.
	/// </summary>
	private int hp = 15;
	private int count;
	private float nextTime;
	private int random;
	public int side;
	[HideInInspector]
	public bool started;
	private Player myPlayer;
	public GameObject explosion0;
	public GameObject explosion1;
	public GameObject explosion2;
	public GameObject explosion3;
	public GameObject explosion4;
	public GameObject explosion5;
	public GameObject explosion6;
	public GameObject explosion7;
	public GameObject explosion8;
	public AudioClip explosionSound;
	
	public virtual void Start()
	{
		explosion0.active = false;
		explosion1.active = false;
		explosion2.active = false;
		explosion3.active = false;
		explosion4.active = false;
		explosion5.active = false;
		explosion6.active = false;
		explosion7.active = false;
		explosion8.active = false;
		fire0.active = true;
		fire1.active = false;
		fire2.active = false;
		myPlayer = (Player) GameObject.FindWithTag("Player").GetComponent("Player");
		nextTime = Time.time + 0.05f;
	}
	
	public virtual void Update()
	{
		if ( started && myPlayer.started )
		{
			if ( side == 0 )
			{
				// Coming from the left, a giant at x -150 reaches -50 after 5 seconds of play.
				if ( transform.position.x >= -50 )
				{
					started = false;
					StartCoroutine(explode());
				}
				else
				{
					Vector3 position = transform.position;
					position.x = transform.position.x + 20 * Time.deltaTime;
					transform.position = position;
				}
			}
			else
			{
				if ( transform.position.x <= 50 )
				{
					started = false;
					StartCoroutine(explode());
				}
				else
				{
					Vector3 position = transform.position;
					position.x = transform.position.x - 20 * Time.deltaTime;
					transform.position = position;
				}
			}
			if ( nextTime <= Time.time )
			{
				// count names the frame to show: 0 shows fire1, 1 shows fire2, 2 shows fire0, and
				// each then picks one of the other two states at random, since Random.Range(0, 2)
				// yields 0 or 1.
				if ( count == 0 )
				{
					fire0.active = false;
					fire1.active = true;
					fire2.active = false;
					random = UnityEngine.Random.Range(0, 2);
					if ( random == 0 )
					{
						count = 1;
					}
					else if ( random == 1 )
					{
						count = 2;
					}
				}
				else if ( count == 1 )
				{
					fire0.active = false;
					fire1.active = false;
					fire2.active = true;
					random = UnityEngine.Random.Range(0, 2);
					if ( random == 0 )
					{
						count = 2;
					}
					else if ( random == 1 )
					{
						count = 0;
					}
				}
				else if ( count == 2 )
				{
					fire0.active = true;
					fire1.active = false;
					fire2.active = false;
					random = UnityEngine.Random.Range(0, 2);
					if ( random == 0 )
					{
						count = 0;
					}
					else if ( random == 1 )
					{
						count = 1;
					}
				}
				nextTime = Time.time + 0.05f;
			}
		}
	}
	
	public virtual void setSide( int newSide  )
	{
		side = newSide;
		if ( side == 0 )
		{
			Vector3 scale = transform.localScale;
			// Side 0 mirrors the sprite horizontally; any other side restores the normal facing.
			scale.x = -1;
			transform.localScale = scale;
		}
		else
		{
			Vector3 scale = transform.localScale;
			scale.x = 1;
			transform.localScale = scale;
		}
	}
	
	public virtual IEnumerator explode()
	{
		// Cleared here as well because hit starts explode directly; this stops Update's movement
		// and any further hits.
		started = false;
		explosion0.active = true;
		playSound();
		// The body hides with the first blast; blasts follow 0.1 seconds apart, so the last comes
		// 0.8 seconds in and the object is destroyed one second after that.
		body.SetActiveRecursively(false);
		yield return new WaitForSeconds(0.1f);
		explosion1.active = true;
		playSound();
		yield return new WaitForSeconds(0.1f);
		explosion2.active = true;
		playSound();
		yield return new WaitForSeconds(0.1f);
		explosion3.active = true;
		playSound();
		yield return new WaitForSeconds(0.1f);
		explosion4.active = true;
		playSound();
		yield return new WaitForSeconds(0.1f);
		explosion5.active = true;
		playSound();
		yield return new WaitForSeconds(0.1f);
		explosion6.active = true;
		playSound();
		yield return new WaitForSeconds(0.1f);
		explosion7.active = true;
		playSound();
		yield return new WaitForSeconds(0.1f);
		explosion8.active = true;
		playSound();
		// Only a giant that reached its edge alive damages the player; one killed through hit has
		// hp 0 here.
		if ( hp > 0 )
		{
			myPlayer.hit(200);
		}
		yield return new WaitForSeconds(1);
		Destroy(gameObject);
	}
	
	public virtual void playSound()
	{
		// Sound plays unless soundOnOff is stored as something other than 1; the default of 1
		// covers a missing key.
		if ( PlayerPrefs.GetInt("soundOnOff", 1) == 1 )
		{
			audio.PlayOneShot(explosionSound);
		}
	}
	
	public virtual void hit( int damage  )
	{
		if ( started )
		{
			// At 15 hp a hit of 20 gives -5, clamped to 0, and explode starts.
			hp -= damage;
			if ( hp <= 0 )
			{
				hp = 0;
				StartCoroutine(explode());
			}
		}
	}
}
