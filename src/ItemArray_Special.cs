/*
 * Collects four special prefabs into itemArray. ItemSpawn picks each one by a fixed index, 0 to 3,
 * so the order sets each prefab's odds.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class ItemArray_Special : MonoBehaviour
{

    public GameObject item1, item2, item3, item4;
    public Array itemArray;

    public void Awake()
    {
        itemArray = new Array();

		itemArray.Push(item1);
		itemArray.Push(item2);
		itemArray.Push(item3);
		itemArray.Push(item4);
    }

}
