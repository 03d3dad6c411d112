/*
 * Once the tagged Player has started, spawns a giant from giantPrefab at a randomly chosen left or
 * right spawn point, then hands its WoodenGiant to the Player. Each spawn needs 10 seconds counted
 * only while no giant exists.
 */
using UnityEngine;

[System.Serializable]
public class GiantSpawn : MonoBehaviour
{
	public Transform spawnL;
	public Transform spawnR;
	public GameObject giantPrefab;
	
	private Player myPlayer;
	
	private float timeCount = 0;
	
	private GameObject giant;
	
	// Use this for initialization
	public virtual void Start ()
	{
		myPlayer = (Player)GameObject.FindWithTag("Player").GetComponent("Player");
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
		if(myPlayer.started)
		{
			// Time is added only while no giant exists. A destroyed giant compares equal to null,
			// which restarts the count.
			if(timeCount < 10)
			{
				if(giant == null)
					timeCount += Time.deltaTime;
			}
			else
			{	
				if(giant == null)
				{
					// The int overload of Random.Range excludes its maximum, so this is 0 or 1: an
					// even chance of side 0 at spawnL or side 1 at spawnR.
					if (Random.Range(0,2)==0)
					{
						giant = (GameObject)Instantiate(giantPrefab,spawnL.position,Quaternion.identity);
						WoodenGiant giantScript = (WoodenGiant)giant.GetComponent("WoodenGiant");
						giantScript.setSide(0);
						
						myPlayer.giant = giantScript;
						giantScript.started = true;
					}
					else
					{					
						giant = (GameObject)Instantiate(giantPrefab,spawnR.position,Quaternion.identity);
						WoodenGiant giantScript = (WoodenGiant)giant.GetComponent("WoodenGiant");
						giantScript.setSide(1);
						
						myPlayer.giant = giantScript;
						giantScript.started = true;
					}
					
				}
				// Reset each time 10 seconds elapse, so the next giant needs another full 10
				// seconds without a live giant.
				timeCount = 0;
			}
		}
	}
}
