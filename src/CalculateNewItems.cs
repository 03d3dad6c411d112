/*
 * Counts how many of a fixed list of item keys are marked unlocked in PlayerPrefs and saves that
 * count under itemsUnlocked. Awake runs the count only while the newItemsCalculated flag is unset,
 * and then sets the flag to 1. After that, later scenes skip the scan, so this class does not
 * refresh itemsUnlocked when further items unlock. Each key is read with a default of 0, so a key
 * that was never written counts as locked.
 */
using UnityEngine;

[System.Serializable]
public class CalculateNewItems : MonoBehaviour
{		
	// Use this for initialization
	public virtual void Awake ()
	{
		// The flag is written only after calculateNewItems returns, so the total is already stored
		// when the scan is marked done. Setting newItemsCalculated back to 0 makes the next Awake
		// recount from scratch.
		if(PlayerPrefs.GetInt("newItemsCalculated",0) == 0)
		{
			calculateNewItems();
			PlayerPrefs.SetInt("newItemsCalculated",1);
		}
	}
	
	/// <summary>
	/// Every check compares against exactly 1, so a key holding 2 or any other non-zero value is
	/// not counted. Example: if only Bomb and TNT are 1 and every other key is absent, the sum is 2
	/// and itemsUnlocked becomes 2.
	/// </summary>
	public virtual void calculateNewItems()
	{
		// Starts at zero so the stored total reflects only the keys found set in this pass, not
		// any earlier itemsUnlocked value.
		int itemsUnlocked = 0;
		
		if(PlayerPrefs.GetInt("Bomb",0)==1)
			itemsUnlocked += 1;
		if(PlayerPrefs.GetInt("GasTank",0)==1)
			itemsUnlocked += 1;
		if(PlayerPrefs.GetInt("Dynamite",0)==1)
			itemsUnlocked += 1;
		if(PlayerPrefs.GetInt("Grenade",0)==1)
			itemsUnlocked += 1;
		if(PlayerPrefs.GetInt("Missile",0)==1)
			itemsUnlocked += 1;
		if(PlayerPrefs.GetInt("SharkRocket",0)==1)
			itemsUnlocked += 1;
		if(PlayerPrefs.GetInt("TNT",0)==1)
			itemsUnlocked += 1;
		if(PlayerPrefs.GetInt("Car",0)==1)
			itemsUnlocked += 1;
		if(PlayerPrefs.GetInt("Doraemon",0)==1)
			itemsUnlocked += 1;
		if(PlayerPrefs.GetInt("JustinBieber",0)==1)
			itemsUnlocked += 1;
		if(PlayerPrefs.GetInt("MaskRider",0)==1)
			itemsUnlocked += 1;
		if(PlayerPrefs.GetInt("SafetyBox",0)==1)
			itemsUnlocked += 1;
		if(PlayerPrefs.GetInt("Superman",0)==1)
			itemsUnlocked += 1;
		if(PlayerPrefs.GetInt("ToiletBowl",0)==1)
			itemsUnlocked += 1;
		if(PlayerPrefs.GetInt("Tv",0)==1)
			itemsUnlocked += 1;
		if(PlayerPrefs.GetInt("Dustbin",0)==1)
			itemsUnlocked += 1;
		if(PlayerPrefs.GetInt("Mailbox",0)==1)
			itemsUnlocked += 1;
		if(PlayerPrefs.GetInt("Pikachu",0)==1)
			itemsUnlocked += 1;
		if(PlayerPrefs.GetInt("Spongebob",0)==1)
			itemsUnlocked += 1;
		if(PlayerPrefs.GetInt("Sunflower",0)==1)
			itemsUnlocked += 1;
		if(PlayerPrefs.GetInt("Apple",0)==1)
			itemsUnlocked += 1;
		if(PlayerPrefs.GetInt("Facebook",0)==1)
			itemsUnlocked += 1;
		if(PlayerPrefs.GetInt("GentlemanHat",0)==1)
			itemsUnlocked += 1;
		if(PlayerPrefs.GetInt("Poop",0)==1)
			itemsUnlocked += 1;
		if(PlayerPrefs.GetInt("PotFlower",0)==1)
			itemsUnlocked += 1;
		if(PlayerPrefs.GetInt("SafetyRing",0)==1)
			itemsUnlocked += 1;
		if(PlayerPrefs.GetInt("TrafficCone",0)==1)
			itemsUnlocked += 1;
		if(PlayerPrefs.GetInt("BumbleBee",0)==1)
			itemsUnlocked += 1;
		if(PlayerPrefs.GetInt("Cannon",0)==1)
			itemsUnlocked += 1;
		if(PlayerPrefs.GetInt("Shrek",0)==1)
			itemsUnlocked += 1;
		if(PlayerPrefs.GetInt("UFO",0)==1)
			itemsUnlocked += 1;
		if(PlayerPrefs.GetInt("AngryBird",0)==1)
			itemsUnlocked += 1;
		if(PlayerPrefs.GetInt("BoulderRock",0)==1)
			itemsUnlocked += 1;
		if(PlayerPrefs.GetInt("HarryPotter",0)==1)
			itemsUnlocked += 1;
		if(PlayerPrefs.GetInt("Ironman",0)==1)
			itemsUnlocked += 1;
		if(PlayerPrefs.GetInt("Kennel",0)==1)
			itemsUnlocked += 1;
		if(PlayerPrefs.GetInt("MasterYoda",0)==1)
			itemsUnlocked += 1;
		if(PlayerPrefs.GetInt("Ninja",0)==1)
			itemsUnlocked += 1;
		if(PlayerPrefs.GetInt("WoodenCrate",0)==1)
			itemsUnlocked += 1;
		if(PlayerPrefs.GetInt("Cactus",0)==1)
			itemsUnlocked += 1;
		if(PlayerPrefs.GetInt("CowboyHat",0)==1)
			itemsUnlocked += 1;
		if(PlayerPrefs.GetInt("Dragonball",0)==1)
			itemsUnlocked += 1;
		if(PlayerPrefs.GetInt("Pokeball",0)==1)
			itemsUnlocked += 1;
		if(PlayerPrefs.GetInt("ToiletPump",0)==1)
			itemsUnlocked += 1;
		if(PlayerPrefs.GetInt("TreeLog",0)==1)
			itemsUnlocked += 1;
		if(PlayerPrefs.GetInt("Avatar",0)==1)
			itemsUnlocked += 1;
		if(PlayerPrefs.GetInt("Barney",0)==1)
			itemsUnlocked += 1;
		if(PlayerPrefs.GetInt("EdwardCullen",0)==1)
			itemsUnlocked += 1;
		if(PlayerPrefs.GetInt("Fridge",0)==1)
			itemsUnlocked += 1;
		if(PlayerPrefs.GetInt("Goku",0)==1)
			itemsUnlocked += 1;
		if(PlayerPrefs.GetInt("Helicopter",0)==1)
			itemsUnlocked += 1;
		if(PlayerPrefs.GetInt("Hulk",0)==1)
			itemsUnlocked += 1;
		if(PlayerPrefs.GetInt("Anchor",0)==1)
			itemsUnlocked += 1;
		if(PlayerPrefs.GetInt("Anvil",0)==1)
			itemsUnlocked += 1;
		if(PlayerPrefs.GetInt("Axe",0)==1)
			itemsUnlocked += 1;
		if(PlayerPrefs.GetInt("GreenPig",0)==1)
			itemsUnlocked += 1;
		if(PlayerPrefs.GetInt("Monster",0)==1)
			itemsUnlocked += 1;
		if(PlayerPrefs.GetInt("MorningStar",0)==1)
			itemsUnlocked += 1;
		if(PlayerPrefs.GetInt("Saw",0)==1)
			itemsUnlocked += 1;
		if(PlayerPrefs.GetInt("Bowling",0)==1)
			itemsUnlocked += 1;
		if(PlayerPrefs.GetInt("HighHeel",0)==1)
			itemsUnlocked += 1;
		if(PlayerPrefs.GetInt("Kryptonite",0)==1)
			itemsUnlocked += 1;
		if(PlayerPrefs.GetInt("MSN",0)==1)
			itemsUnlocked += 1;
		if(PlayerPrefs.GetInt("YellowBoot",0)==1)
			itemsUnlocked += 1;
		if(PlayerPrefs.GetInt("Batman",0)==1)
			itemsUnlocked += 1;
		if(PlayerPrefs.GetInt("Eagle",0)==1)
			itemsUnlocked += 1;
		if(PlayerPrefs.GetInt("Mario",0)==1)
			itemsUnlocked += 1;
		if(PlayerPrefs.GetInt("Shark",0)==1)
			itemsUnlocked += 1;
		if(PlayerPrefs.GetInt("Spiderman",0)==1)
			itemsUnlocked += 1;
		if(PlayerPrefs.GetInt("Submarine",0)==1)
			itemsUnlocked += 1;
		if(PlayerPrefs.GetInt("Barrel",0)==1)
			itemsUnlocked += 1;
		if(PlayerPrefs.GetInt("Chainsaw",0)==1)
			itemsUnlocked += 1;
		if(PlayerPrefs.GetInt("DoodleJump",0)==1)
			itemsUnlocked += 1;
		if(PlayerPrefs.GetInt("Patrick",0)==1)
			itemsUnlocked += 1;
		if(PlayerPrefs.GetInt("WarAxe",0)==1)
			itemsUnlocked += 1;
		if(PlayerPrefs.GetInt("Zombie",0)==1)
			itemsUnlocked += 1;
		if(PlayerPrefs.GetInt("Dumbbell",0)==1)
			itemsUnlocked += 1;
		if(PlayerPrefs.GetInt("Kite",0)==1)
			itemsUnlocked += 1;
		if(PlayerPrefs.GetInt("MarioCube",0)==1)
			itemsUnlocked += 1;
		if(PlayerPrefs.GetInt("RubicCube",0)==1)
			itemsUnlocked += 1;
		if(PlayerPrefs.GetInt("SpikyBat",0)==1)
			itemsUnlocked += 1;
		if(PlayerPrefs.GetInt("VikingHelmet",0)==1)
			itemsUnlocked += 1;
		if(PlayerPrefs.GetInt("DiscSaw",0)==1)
			itemsUnlocked += 1;
		if(PlayerPrefs.GetInt("EasternIslandHead",0)==1)
			itemsUnlocked += 1;
		if(PlayerPrefs.GetInt("Terminator",0)==1)
			itemsUnlocked += 1;
		if(PlayerPrefs.GetInt("WarTank",0)==1)
			itemsUnlocked += 1;
		if(PlayerPrefs.GetInt("DartVader",0)==1)
			itemsUnlocked += 1;
		if(PlayerPrefs.GetInt("KungfuPanda",0)==1)
			itemsUnlocked += 1;
		if(PlayerPrefs.GetInt("Majinbu",0)==1)
			itemsUnlocked += 1;
		if(PlayerPrefs.GetInt("ScreamKiller",0)==1)
			itemsUnlocked += 1;
		if(PlayerPrefs.GetInt("Ultraman",0)==1)
			itemsUnlocked += 1;
		if(PlayerPrefs.GetInt("Wolverine",0)==1)
			itemsUnlocked += 1;
		// The braced form from here on counts the same way as the single-line checks above: each
		// key equal to 1 adds one.
		if(PlayerPrefs.GetInt("AnimalTrap",0)==1)
		{
			itemsUnlocked += 1;
		}
		if(PlayerPrefs.GetInt("Brick",0)==1)
		{
			itemsUnlocked += 1;
		}
		if(PlayerPrefs.GetInt("Dart",0)==1)
		{
			itemsUnlocked += 1;
		}
		if(PlayerPrefs.GetInt("FrenchBread",0)==1)
		{
			itemsUnlocked += 1;
		}
		if(PlayerPrefs.GetInt("GreenLantern",0)==1)
		{
			itemsUnlocked += 1;
		}
		if(PlayerPrefs.GetInt("Shuriken",0)==1)
		{
			itemsUnlocked += 1;
		}
		if(PlayerPrefs.GetInt("Trophy",0)==1)
		{
			itemsUnlocked += 1;
		}
		if(PlayerPrefs.GetInt("BlueScroll",0)==1)
		{
			itemsUnlocked += 1;
		}
		if(PlayerPrefs.GetInt("FirstAidKit",0)==1)
		{
			itemsUnlocked += 1;
		}
		if(PlayerPrefs.GetInt("RedScroll",0)==1)
		{
			itemsUnlocked += 1;
		}
		// This key begins with a digit; PlayerPrefs keys are plain strings, so it is read exactly
		// like the named keys.
		if(PlayerPrefs.GetInt("2x",0)==1)
		{
			itemsUnlocked += 1;
		}
		
		// The total overwrites itemsUnlocked rather than adding to it. With none of the 103 keys
		// set it is 0, and with all of them at 1 it is 103.
		PlayerPrefs.SetInt("itemsUnlocked",itemsUnlocked);
	}
}
