/*
 * Collects seven explosive prefabs into itemArray in Awake. ItemSpawn picks from the first 3, 5 or
 * 7 entries, so their order matters.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class ItemArray_Explosive : MonoBehaviour
{

    public GameObject item1, item2, item3, item4, item5, item6, item7;
    public Array itemArray;

    public void Awake()
    {
        itemArray = new Array();
		
        itemArray.Push(item1);
        itemArray.Push(item2);
        itemArray.Push(item3);
        itemArray.Push(item4);
        itemArray.Push(item5);
        itemArray.Push(item6);
        itemArray.Push(item7);
    }

}
