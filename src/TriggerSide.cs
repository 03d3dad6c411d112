/*
 * Lets the player knock away items sitting in a side trigger zone. OnTriggerEnter and
 * OnTriggerExit keep itemList in step with the "New Item" objects inside the zone. hitAway opens a
 * 0.2-second window; while it is open, each Update processes and empties the whole list, so items
 * entering during the window are handled on the following frame. Knocked-away items reverse
 * TriggerPlayer's rules: types 0 and 1 add score and attack count, while types 2 to 5 reset the
 * attack count and cost score.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class TriggerSide : MonoBehaviour
{
	/// <summary>
	/// Holds the GameObjects rather than Item components; Update looks up the Item on each entry
	/// only when processing it.
	/// </summary>
	public UnityScript.Lang.Array itemList;
	private bool hitting;
	/// <summary>
	/// Time.time at which the window closes; it is checked only at the end of an Update that is
	/// hitting.
	/// </summary>
	private float endTime;
	private Player myPlayer;
	
	public virtual void Start()
	{
		itemList = new UnityScript.Lang.Array();
		myPlayer = (Player) transform.parent.GetComponent("Player");
	}
	
	public virtual void OnTriggerEnter( Collider col  )
	{
		if ( col.tag == "New Item" )
		{
			// The same object entering twice is pushed twice; each exit removes only one copy.
			itemList.Push(col.gameObject);
		}
	}
	
	public virtual void OnTriggerExit( Collider col  )
	{
		for(int i=0; i<itemList.length; i++) {
			// Only the first match is removed; an object no longer listed, such as one already
			// processed by Update, leaves the list unchanged.
			if(RuntimeServices.EqualityOperator(col.gameObject, itemList[i])) {
				itemList.RemoveAt(i);
				break;
			}
		}
	}
	
	public virtual void hitAway()
	{
		hitting = true;
		// Calling again while hitting resets the window to 0.2 seconds from now rather than adding
		// to it.
		endTime = Time.time + 0.2f;
	}
	
	public virtual void Update()
	{
		if ( hitting )
		{
			if ( itemList.length > 0 )
			{
				// Walks backwards because each index is removed at the end of its pass; removing
				// from the top keeps the lower indices still to be visited in place.
				for(int i=itemList.length - 1; i>-1; i--)
				{
					// Null entries and objects whose tag has changed are skipped but still removed
					// at the bottom of the loop.
					if ( !RuntimeServices.EqualityOperator(itemList[i], null) && (itemList[i] as GameObject).tag == "New Item" )
					{
						Item tempItem = (Item) (itemList[i] as GameObject).GetComponent("Item");
						
						// The item's hitAway receives the combo state before scoring, whatever its
						// type.
						if ( myPlayer.isCombo || myPlayer.isComboSuper )
						{
							tempItem.hitAway(true);
						}
						else
						{
							tempItem.hitAway(false);
						}
						
						// Sizes outside 0 to 2 spawn no effect but still score.
						if ( tempItem.type == 0 )
						{
							if ( tempItem.size == 0 )
							{
								myPlayer.spawnFx(0, tempItem.transform.position, tempItem.metal);
							}
							else if ( tempItem.size == 1 )
							{
								myPlayer.spawnFx(1, tempItem.transform.position, tempItem.metal);
							}
							else if ( tempItem.size == 2 )
							{
								myPlayer.spawnFx(2, tempItem.transform.position, tempItem.metal);
							}
							myPlayer.addAttackCount();
							// Under is2x the gain is doubled: a score of 10 adds 20.
							if ( myPlayer.is2x )
							{
								myPlayer.score = (int) (myPlayer.score + tempItem.score * 2);
								myPlayer.addScoreFx((int)(tempItem.score * 2), tempItem.transform.position);
							}
							else
							{
								myPlayer.score = (int) (myPlayer.score + tempItem.score);
								myPlayer.addScoreFx(((int) tempItem.score), tempItem.transform.position);
							}
							myPlayer.checkNewItem(tempItem);
						}
						else if ( tempItem.type == 1 )
						{
							if ( tempItem.size == 0 )
							{
								myPlayer.spawnFx(0, tempItem.transform.position, tempItem.metal);
							}
							else if ( tempItem.size == 1 )
							{
								myPlayer.spawnFx(1, tempItem.transform.position, tempItem.metal);
							}
							else if ( tempItem.size == 2 )
							{
								myPlayer.spawnFx(2, tempItem.transform.position, tempItem.metal);
							}
							myPlayer.addAttackCount();
							if ( myPlayer.is2x )
							{
								myPlayer.score = (int) (myPlayer.score + tempItem.score * 2);
								myPlayer.addScoreFx((int)(tempItem.score * 2), tempItem.transform.position);
							}
							else
							{
								myPlayer.score = (int) (myPlayer.score + tempItem.score);
								myPlayer.addScoreFx(((int) tempItem.score), tempItem.transform.position);
							}
							myPlayer.checkNewItem(tempItem);
						}
						else if ( tempItem.type == 2 )
						{
							// Types 2 to 5 all share one penalty: effect 0, an attack count reset,
							// and the full score under is2x or half otherwise, truncated so 7
							// costs 3.
							myPlayer.spawnFx(0, tempItem.transform.position, tempItem.metal);
							myPlayer.resetAttackCount();
							if ( myPlayer.is2x )
							{
								myPlayer.reduceScore(((int) tempItem.score));
								myPlayer.minusScoreFx(((int) tempItem.score), tempItem.transform.position);
							}
							else
							{
								myPlayer.reduceScore((int)(tempItem.score / 2));
								myPlayer.minusScoreFx((int)(tempItem.score / 2), tempItem.transform.position);
							}
						}
						else if ( tempItem.type == 3 )
						{
							myPlayer.spawnFx(0, tempItem.transform.position, tempItem.metal);
							myPlayer.resetAttackCount();
							if ( myPlayer.is2x )
							{
								myPlayer.reduceScore(((int) tempItem.score));
								myPlayer.minusScoreFx(((int) tempItem.score), tempItem.transform.position);
							}
							else
							{
								myPlayer.reduceScore((int)(tempItem.score / 2));
								myPlayer.minusScoreFx((int)(tempItem.score / 2), tempItem.transform.position);
							}
						}
						else if ( tempItem.type == 4 )
						{
							myPlayer.spawnFx(0, tempItem.transform.position, tempItem.metal);
							myPlayer.resetAttackCount();
							if ( myPlayer.is2x )
							{
								myPlayer.reduceScore(((int) tempItem.score));
								myPlayer.minusScoreFx(((int) tempItem.score), tempItem.transform.position);
							}
							else
							{
								myPlayer.reduceScore((int)(tempItem.score / 2));
								myPlayer.minusScoreFx((int)(tempItem.score / 2), tempItem.transform.position);
							}
						}
						else if ( tempItem.type == 5 )
						{
							myPlayer.spawnFx(0, tempItem.transform.position, tempItem.metal);
							myPlayer.resetAttackCount();
							if ( myPlayer.is2x )
							{
								myPlayer.reduceScore(((int) tempItem.score));
								myPlayer.minusScoreFx(((int) tempItem.score), tempItem.transform.position);
							}
							else
							{
								myPlayer.reduceScore((int)(tempItem.score / 2));
								myPlayer.minusScoreFx((int)(tempItem.score / 2), tempItem.transform.position);
							}
						}
					}
					// Runs for every entry, processed or skipped, so the list is empty once the
					// loop ends.
					itemList.RemoveAt(i);
				}
			}
			// The window closes only after this frame's items are handled, so the last frame
			// inside it still knocks items away.
			if ( endTime <= Time.time )
			{
				hitting = false;
			}
		}
	}
}
