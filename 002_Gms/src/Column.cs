/*
 * Tracks a column's slots and how many of them are filled. The sixth fill resets the count and
 * empties every slot in the column. RemoveFromColumn lowers the count but never below zero.
 */
using System.Collections.Generic;
using UnityEngine;

public class Column : MonoBehaviour
{

	public int colNumber;
	public List<GameObject> column;
	public int filledInCol;
	// Use this for initialization
	private void Start () 
	{
		column = new List<GameObject>();
	}
	
	public void AddSlotToColumn(GameObject slot)
	{
		column.Add(slot);
		// The slot is told which column it belongs to.
		column[column.Count -1].GetComponent<Slot>().SetCoulumn(this.gameObject);
	}
	
	public void FillInColumn()
	{
		filledInCol++;
		if(filledInCol==6)//normal value 6 - max number of slot in column
		{
			filledInCol=0;
			for (int i = 0 ; i < column.Count  ; i++)
			{
				column[i].GetComponent<Slot>().EmptyIt();
			}
		}
	}
	
	public void RemoveFromColumn()
	{
		filledInCol--;
		if(filledInCol<0)filledInCol=0;
	}
}
