/*
 * Spawns items during a round. Start builds the explosive, special, small, medium and big pools
 * from the ItemArray components, adding one batch for each level up to 5. Update waits out
 * spawnInterval, draws the next interval from a cycling slow, normal and fast schedule, and calls
 * spawnItem unless a combo is active. spawnItem rolls side, kind and size, then launches the
 * prefab from a spawn point.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class ItemSpawn : MonoBehaviour
{

    public Transform spawnL, spawnR;

    public bool insaneMode = false;
    
    public GameObject arrayExplosive, arraySpecial;
    public GameObject arrayBatch1, arrayBatch2, arrayBatch3, arrayBatch4, arrayBatch5;
    private ItemArray_Explosive explosive;
    private ItemArray_Special special;
    private ItemArray_Batch1 batch1;
    private ItemArray_Batch2 batch2;
    private ItemArray_Batch3 batch3;
    private ItemArray_Batch4 batch4;
    private ItemArray_Batch5 batch5;
    public Array itemExplosive;
    public Array itemSpecial;
    public Array itemSmall;
    public Array itemMedium;
    public Array itemBig;
   
    public int playerLevel = 1;
    public bool useSavedPlayerLevel = true;
    private float itemMoveSpeedMin = 750;
    private float itemMoveSpeedMax = 950;
    private int startMedium = 15;
    private int startBig = 30;
    private float spawnIntervalFastMin = 0.2f;
    private float spawnIntervalFastMax = 1.2f;
    private float spawnIntervalNormalMin = 0.8f;
    private float spawnIntervalNormalMax = 2.0f;
    private float spawnIntervalSlowMin = 2.0f;
    private float spawnIntervalSlowMax = 2.5f;
    private float itemMoveSpeed, lastSpawnTime, spawnInterval;
    /// <summary>
    /// Position in the interval schedule: 0–4 is slow, 5–20 normal and 21–29 fast.
    /// </summary>
    private int spawnIntervalCount = 0;
    private int side, type, size, id;
    private float rotation;
    /// <summary>
    /// Both counters rise once per spawnItem call. spawnItemCount unlocks larger sizes, and
    /// totalItemCount sets where the schedule restarts.
    /// </summary>
    private int spawnItemCount = 0;
	private int totalItemCount = 0;
    private GameObject spawnPrefab;
    private Vector3 spawnPosition;
    private GameObject currentSpawn;
    private Item currentItem;
    private Player myPlayer;
	
    public AudioClip spawnSound;
	
	public void Start(){
        itemExplosive = new Array();
        itemSpecial = new Array();
        itemSmall = new Array();
        itemMedium = new Array();
        itemBig = new Array();
		
		// With useSavedPlayerLevel set, the saved "level" key replaces the Inspector value and
		// defaults to 1.
		if(useSavedPlayerLevel==true)playerLevel = PlayerPrefs.GetInt("level", 1);
		
		// The pools are cumulative. At level 3, batches 1–3 are copied, so the small pool holds
		// 7+6+5 = 18 entries. A level below 1 leaves every pool empty.
		if(playerLevel>=1){
			explosive=(ItemArray_Explosive)arrayExplosive.GetComponent("ItemArray_Explosive");
			for(var o=0; o<explosive.itemArray.length; o++)itemExplosive.Push(explosive.itemArray[o]);
			
			special=(ItemArray_Special)arraySpecial.GetComponent("ItemArray_Special");
			for(var j=0; j<special.itemArray.length; j++)itemSpecial.Push(special.itemArray[j]);
		
	        batch1=(ItemArray_Batch1)arrayBatch1.GetComponent("ItemArray_Batch1");
			for(var a=0; a<batch1.itemArray_Small.length; a++)itemSmall.Push(batch1.itemArray_Small[a]);
			for(var b=0; b<batch1.itemArray_Medium.length; b++)itemMedium.Push(batch1.itemArray_Medium[b]);
			for(var c=0; c<batch1.itemArray_Big.length; c++)itemBig.Push(batch1.itemArray_Big[c]);
		}
		if(playerLevel>=2){
			batch2=(ItemArray_Batch2)arrayBatch2.GetComponent("ItemArray_Batch2");
			for(var d=0; d<batch2.itemArray_Small.length; d++)itemSmall.Push(batch2.itemArray_Small[d]);
			for(var e=0; e<batch2.itemArray_Medium.length; e++)itemMedium.Push(batch2.itemArray_Medium[e]);
			for(var f=0; f<batch2.itemArray_Big.length; f++)itemBig.Push(batch2.itemArray_Big[f]);
		}
		if(playerLevel>=3){
			batch3=(ItemArray_Batch3)arrayBatch3.GetComponent("ItemArray_Batch3");
			for(var g=0; g<batch3.itemArray_Small.length; g++)itemSmall.Push(batch3.itemArray_Small[g]);
			for(var h=0; h<batch3.itemArray_Medium.length; h++)itemMedium.Push(batch3.itemArray_Medium[h]);
			for(var i=0; i<batch3.itemArray_Big.length; i++)itemBig.Push(batch3.itemArray_Big[i]);
		}
		if(playerLevel>=4){
			batch4=(ItemArray_Batch4)arrayBatch4.GetComponent("ItemArray_Batch4");
			for(var k=0; k<batch4.itemArray_Small.length; k++)itemSmall.Push(batch4.itemArray_Small[k]);
			for(var l=0; l<batch4.itemArray_Medium.length; l++)itemMedium.Push(batch4.itemArray_Medium[l]);
			for(var m=0; m<batch4.itemArray_Big.length; m++)itemBig.Push(batch4.itemArray_Big[m]);
		}
		if(playerLevel>=5){
			batch5=(ItemArray_Batch5)arrayBatch5.GetComponent("ItemArray_Batch5");
			for(var n=0; n<batch5.itemArray_Small.length; n++)itemSmall.Push(batch5.itemArray_Small[n]);
			for(var p=0; p<batch5.itemArray_Medium.length; p++)itemMedium.Push(batch5.itemArray_Medium[p]);
			for(var q=0; q<batch5.itemArray_Big.length; q++)itemBig.Push(batch5.itemArray_Big[q]);
		}
		
		// Needs an object tagged Player that has a Player component. Both Update and spawnItem
		// read its flags.
		myPlayer=(Player)GameObject.FindWithTag("Player").GetComponent("Player");
	}
	
   	public void Update(){
		
		if(myPlayer.started==true){
		
			// lastSpawnTime and spawnInterval both start at 0, so the first tick after the player
			// starts passes at once.
			if(Time.time-lastSpawnTime<spawnInterval)return;
	        
			// Each tick draws an interval from the current phase and advances the count: slow
			// ticks take 2.0–2.5 s, normal ticks 0.8–2.0 s and fast ticks 0.2–1.2 s.
			if(spawnIntervalCount>=0 && spawnIntervalCount<=4){
				spawnInterval=Random.Range(spawnIntervalSlowMin, spawnIntervalSlowMax);
				spawnIntervalCount++;
			}else if(spawnIntervalCount>=5 && spawnIntervalCount<=20){
				spawnInterval=Random.Range(spawnIntervalNormalMin, spawnIntervalNormalMax);
				spawnIntervalCount++;
			}else if(spawnIntervalCount>=21 && spawnIntervalCount<=29){
				spawnInterval=Random.Range(spawnIntervalFastMin, spawnIntervalFastMax);
				spawnIntervalCount++;
			}else if(spawnIntervalCount>=30){
                
				// At 30 the count is rewound and the previous interval is reused. With fewer than
				// 60 spawns the cycle restarts at slow, with 60–119 at normal and with 120 or more
				// at fast. For example, 75 spawns sets the count to 5.
				if(totalItemCount < 60){
					spawnIntervalCount=0;
				}else if(totalItemCount >= 60 && totalItemCount < 120){
					spawnIntervalCount=5; 
				}else if(totalItemCount >= 120){
					spawnIntervalCount=21; 
				}
			}
			
			// During a combo the tick still resets lastSpawnTime, but no item spawns.
			if(myPlayer.isCombo==false && myPlayer.isComboSuper==false)spawnItem();
			
			lastSpawnTime=Time.time;
		}
	}
		
	public void spawnItem(){
		side = Random.Range(0, 2);
		// The integer Range excludes its max, so type runs from 0 to 109, and rotation is always
		// 5.
		type = Random.Range(0, 110);
		rotation = Random.Range(5, 6);
		itemMoveSpeed = Random.Range(itemMoveSpeedMin, itemMoveSpeedMax);
		
		// Spawns 0–15 are small only, 16–30 are small or medium, and later spawns can be any size.
		if(spawnItemCount<=startMedium){
			size=0;
		}else if(spawnItemCount>startMedium && spawnItemCount<=startBig){
			size = Random.Range(0, 2);
		}else if(spawnItemCount>startBig) {
			size = Random.Range(0, 3);
		}
		
		// Values 0–80 take an item of the rolled size from its pool. In insaneMode an explosive is
		// taken instead, from the first 3, 5 or 7 entries, depending on size.
		if(type>=0 && type<=80){
			if(insaneMode==false){
				if(size==0){
					id=Random.Range(0, itemSmall.length);
					spawnPrefab=(GameObject)itemSmall[id];
				}else if(size==1){
					id=Random.Range(0, itemMedium.length);
					spawnPrefab=(GameObject)itemMedium[id];
				}else if(size==2){
					id=Random.Range(0, itemBig.length);
					spawnPrefab=(GameObject)itemBig[id];
				}
				
			}else{
				if(size==0)id=Random.Range(0, 3);
				else if(size==1)id=Random.Range(0, 5);
				else if(size==2)id=Random.Range(0, 7);
				spawnPrefab=(GameObject)itemExplosive[id];
			}
		}else if(type>=81 && type<=90){
			if(playerLevel==1){
				id= Random.Range(0, 3);
			}else if(playerLevel==2){
				id= Random.Range(0, 5);
			}else if(playerLevel>=3){
				id= Random.Range(0, 7);
			}
			spawnPrefab=(GameObject)itemExplosive[id];
		}else if(type>=91 && type<=95){
			id=0;
			spawnPrefab=(GameObject)itemSpecial[id];
		}else if(type>=96 && type<=102){
			id=1;
			spawnPrefab=(GameObject)itemSpecial[id];
		}else if(type>=103 && type<=107){
			id=2;
			spawnPrefab=(GameObject)itemSpecial[id];
		}else if(type>=108 && type<=110){
			id=3;
			spawnPrefab=(GameObject)itemSpecial[id];
		}

		// Side 0 launches from spawnL toward +x with negative spin. Side 1 launches from spawnR
		// toward -x. Both add their point's exSprite offset.
		if(side==0){
			spawnPosition = spawnL.position;
			spawnPosition.x = spawnPosition.x + (spawnL.GetComponent("exSprite") as exSprite).offset.x;
			spawnPosition.y = spawnPosition.y + (spawnL.GetComponent("exSprite") as exSprite).offset.y;
        	
			currentSpawn = (GameObject)Instantiate(spawnPrefab, spawnPosition, Quaternion.identity);
			currentItem = (Item)currentSpawn.GetComponent("Item");
        	
			currentSpawn.rigidbody.velocity=new Vector3(itemMoveSpeed, 0, 0);
			currentItem.rotationSpeed=-1*rotation;
			currentItem.side=side;
		}else if(side==1){
			spawnPosition = spawnR.position;
			spawnPosition.x = spawnPosition.x + (spawnR.GetComponent("exSprite") as exSprite).offset.x;
			spawnPosition.y = spawnPosition.y + (spawnR.GetComponent("exSprite") as exSprite).offset.y;
        	
			currentSpawn = (GameObject)Instantiate(spawnPrefab, spawnPosition, Quaternion.identity);
			currentItem = (Item)currentSpawn.GetComponent("Item");
			
			currentSpawn.rigidbody.velocity=new Vector3(-itemMoveSpeed, 0, 0);
			currentItem.rotationSpeed=rotation;
			currentItem.side=side;
		}
        
		// A spawn made during a combo is slowed, with velocity and spin cut to a tenth, so 800
		// becomes 80.
		if(myPlayer){
			if(myPlayer.isCombo==true || myPlayer.isComboSuper==true){
				currentSpawn.rigidbody.velocity=currentSpawn.rigidbody.velocity / 10;
				currentItem.rotationSpeed=currentItem.rotationSpeed / 10;
			}
		}
		
		// The sound plays only when the saved soundOnOff key is 1, which is its default.
		if(PlayerPrefs.GetInt("soundOnOff", 1) == 1)this.audio.PlayOneShot(spawnSound);
		
		// The counters rise after the spawn, so the first call sees spawnItemCount as 0.
		spawnItemCount++;
		totalItemCount++;
		
	}
}
