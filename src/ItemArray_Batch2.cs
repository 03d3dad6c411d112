/*
 * Sorts the second batch's eighteen slots into size pools in Awake: item1–item6 are small,
 * item7–item14 medium and item15–item18 big. ItemSpawn adds these to its pools only when
 * playerLevel is at least 2.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class ItemArray_Batch2 : MonoBehaviour
{

    public GameObject item1, item2, item3, item4, item5, item6, item7, item8, item9; 
	public GameObject item10, item11, item12, item13, item14, item15, item16, item17, item18;
	public Array itemArray_Small;
	public Array itemArray_Medium;
	public Array itemArray_Big;
	
    public void Awake()
    {
		itemArray_Small = new Array();
		itemArray_Medium = new Array();
		itemArray_Big = new Array();
		
		// Pool order follows slot order, so the slots are read by index.
		itemArray_Small.Push(item1);
		itemArray_Small.Push(item2);
		itemArray_Small.Push(item3);
		itemArray_Small.Push(item4);
		itemArray_Small.Push(item5);
		itemArray_Small.Push(item6);
		
		itemArray_Medium.Push(item7);
		itemArray_Medium.Push(item8);
		itemArray_Medium.Push(item9);
		itemArray_Medium.Push(item10);
		itemArray_Medium.Push(item11);
		itemArray_Medium.Push(item12);
		itemArray_Medium.Push(item13);
		itemArray_Medium.Push(item14);
		
		itemArray_Big.Push(item15);
		itemArray_Big.Push(item16);
		itemArray_Big.Push(item17);
		itemArray_Big.Push(item18);
	}
}
