/*
 * Destroys the object of any collider that enters this trigger, whatever its tag.
 */
using UnityEngine;

[System.Serializable]
public class DestroyItem : MonoBehaviour
{
	public virtual void OnTriggerEnter (Collider col) 
	{
		Destroy(col.gameObject);
	}
}
