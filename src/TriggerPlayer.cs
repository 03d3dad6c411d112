/*
 * Applies the effect of each "New Item" object that touches the player's own trigger. Start waits
 * one second, then caches the Player on the parent and a fixed point above the current sprite
 * where effects and score popups appear. OnTriggerEnter then branches on the item's type: types 0
 * and 1 damage the player, reset the attack count and take score away, while types 2 to 5 destroy
 * the item, add score and report it through checkNewItem, each also granting its own bonus.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class TriggerPlayer : MonoBehaviour
{
	/// <summary>
	/// Player component on this object's parent, found in Start; every contact in OnTriggerEnter
	/// reads and updates it.
	/// </summary>
	private Player myPlayer;
	private Vector3 spawnPosition;
	
	/// <summary>
	/// The one-second wait comes before the parent lookup, so both fields are filled only after
	/// that delay, and spawnPosition is computed once, not tracked as the sprite moves.
	/// </summary>
	public virtual IEnumerator Start()
	{
		yield return new WaitForSeconds(1);
		myPlayer = (Player) transform.parent.GetComponent("Player");
		spawnPosition.x = myPlayer.currentSprite.transform.position.x;
		// Top of the sprite plus its offset: for a sprite at y 10 with height 40 and offset.y 5, y
		// is 10 + 20 + 5 = 35.
		spawnPosition.y = myPlayer.currentSprite.transform.position.y + (myPlayer.currentSprite.GetComponent("exSprite") as exSprite).height / 2 + (myPlayer.currentSprite.GetComponent("exSprite") as exSprite).offset.y;
		spawnPosition.z = -100;
	}
	
	public virtual void OnTriggerEnter( Collider col  )
	{
		// Contacts are ignored until the player has started, once hp reaches 0, and for any object
		// not tagged "New Item".
		if ( myPlayer.started && myPlayer.hp > 0 && col.gameObject.tag == "New Item" )
		{
			Item tempItem = (Item) col.gameObject.GetComponent("Item");
			if ( tempItem.type == 0 )
			{
				// Sizes outside 0 to 2 spawn no effect but still apply the damage and score loss
				// below.
				if ( tempItem.size == 0 )
				{
					myPlayer.spawnFx(0, spawnPosition, tempItem.metal);
				}
				else if ( tempItem.size == 1 )
				{
					myPlayer.spawnFx(1, spawnPosition, tempItem.metal);
				}
				else if ( tempItem.size == 2 )
				{
					myPlayer.spawnFx(2, spawnPosition, tempItem.metal);
				}
				if ( myPlayer.isCombo || myPlayer.isComboSuper )
				{
					// Type 0 is not destroyed here; it is handed to hitPlayer along with the combo
					// state instead.
					tempItem.hitPlayer(true);
				}
				else
				{
					tempItem.hitPlayer(false);
				}
				myPlayer.hit(tempItem.power);
				myPlayer.resetAttackCount();
				// Under is2x the full item score is taken; otherwise half, truncated by the int
				// cast, so a score of 7 costs 3.
				if ( myPlayer.is2x )
				{
					myPlayer.reduceScore(((int) tempItem.score));
					myPlayer.minusScoreFx(((int) tempItem.score), spawnPosition);
				}
				else
				{
					myPlayer.reduceScore((int)(tempItem.score / 2));
					myPlayer.minusScoreFx((int)(tempItem.score / 2), spawnPosition);
				}
			}
			else if ( tempItem.type == 1 )
			{
				myPlayer.spawnFx(3, spawnPosition, tempItem.metal);
				tempItem.destroy();
				myPlayer.hit(tempItem.power);
				myPlayer.resetAttackCount();
				if ( myPlayer.is2x )
				{
					myPlayer.reduceScore(((int) tempItem.score));
					myPlayer.minusScoreFx(((int) tempItem.score), spawnPosition);
				}
				else
				{
					myPlayer.reduceScore((int)(tempItem.score / 2));
					myPlayer.minusScoreFx((int)(tempItem.score / 2), spawnPosition);
				}
			}
			else if ( tempItem.type == 2 )
			{
				myPlayer.spawnFx(4, spawnPosition, tempItem.metal);
				tempItem.destroy();
				myPlayer.heal(tempItem.power);
				myPlayer.addAttackCount();
				if ( myPlayer.is2x )
				{
					myPlayer.score = (int) (myPlayer.score + tempItem.score * 2);
					myPlayer.addScoreFx((int)(tempItem.score * 2), spawnPosition);
				}
				else
				{
					myPlayer.score = (int) (myPlayer.score + tempItem.score);
					myPlayer.addScoreFx(((int) tempItem.score), spawnPosition);
				}
				myPlayer.checkNewItem(tempItem);
			}
			else if ( tempItem.type == 3 )
			{
				myPlayer.spawnFx(5, spawnPosition, tempItem.metal);
				tempItem.destroy();
				myPlayer.addCombo();
				myPlayer.addAttackCount();
				if ( myPlayer.is2x )
				{
					myPlayer.score = (int) (myPlayer.score + tempItem.score * 2);
					myPlayer.addScoreFx((int)(tempItem.score * 2), spawnPosition);
				}
				else
				{
					myPlayer.score = (int) (myPlayer.score + tempItem.score);
					myPlayer.addScoreFx(((int) tempItem.score), spawnPosition);
				}
				myPlayer.checkNewItem(tempItem);
			}
			else if ( tempItem.type == 4 )
			{
				myPlayer.spawnFx(4, spawnPosition, tempItem.metal);
				// Besides the usual score gain, type 4 only sets canUseIceWall.
				myPlayer.canUseIceWall = true;
				tempItem.destroy();
				myPlayer.addAttackCount();
				if ( myPlayer.is2x )
				{
					myPlayer.score = (int) (myPlayer.score + tempItem.score * 2);
					myPlayer.addScoreFx((int)(tempItem.score * 2), spawnPosition);
				}
				else
				{
					myPlayer.score = (int) (myPlayer.score + tempItem.score);
					myPlayer.addScoreFx(((int) tempItem.score), spawnPosition);
				}
				myPlayer.checkNewItem(tempItem);
			}
			else if ( tempItem.type == 5 )
			{
				myPlayer.spawnFx(5, spawnPosition, tempItem.metal);
				tempItem.destroy();
				// get2x runs before the is2x test below, so this item's own score is scaled by
				// whatever state get2x leaves.
				myPlayer.get2x();
				if ( myPlayer.is2x )
				{
					myPlayer.score = (int) (myPlayer.score + tempItem.score * 2);
					myPlayer.addScoreFx((int)(tempItem.score * 2), spawnPosition);
				}
				else
				{
					myPlayer.score = (int) (myPlayer.score + tempItem.score);
					myPlayer.addScoreFx(((int) tempItem.score), spawnPosition);
				}
				myPlayer.checkNewItem(tempItem);
			}
		}
	}
}
