/*
 * Builds one ring of 12 slots around the grid centre, with the ring's radius chosen by rowNumber,
 * and counts how many of its slots are filled. FillInRow and RemoveFromRow keep that count and
 * turn on or off the segments joining each slot to its neighbours, wrapping from slot 11 back to
 * 0. When all 12 slots are filled, the row empties every slot, plays a sound and sends points and
 * a ring. AddSlotsToColumn and AddRowToGrid hand the built slots to the columns and to the parent
 * Grid, so they rely on Start having filled list_row first.
 */
using UnityEngine;
using System.Collections.Generic;

public class Row : MonoBehaviour {
	public int rowNumber;
	private float radius;

	//Slots of this row
	public List<GameObject> list_row = null;
	//number of slots filled
	private int filledSlots;

		void Start () {
			filledSlots = 0;	
			list_row = new List<GameObject>();

			// The radius grows by 20 per row, from 50 for row 0 up to 150 for row 5; any other
			// number falls back to 50.
			switch (rowNumber)
			{
 				case 0: radius = 50;
				break;
				case 1:radius = 70;
				break;
				case 2: radius = 90;
				break;
				case 3: radius = 110;
				break;
				case 4: radius = 130;
				break;
				case 5:radius = 150;
				break;
				default: radius = 50;
				break;
			}

			this.name = "row"+ rowNumber.ToString();
			CreateRow();

		}
			//GETTs and Set
			public float Radius {          // property
				get { return radius; }   // get method
				set { radius = value; }  // set method
			}
			public List<GameObject> Get_list_Row{
				get { return list_row; }
			}
			public GameObject GameObjectInROW(int index){
				return list_row[index];
			}

				//THIS METHODS CREATE A CIRCLE THATS MADE OF 12 (12x30=360 degrees) UNITS AND PUT THEM IN A ARRAY
					void CreateRow(){
						// n counts up with i, so slot i sits at i*30 degrees.
						int n = -1;
						float offset = 30;
            				   
						for (int i = 0; i < 12; i++){
							   n = n+1;
							   float angle = n*offset;

							   list_row.Add(UnityEngine.Object.Instantiate(Resources.Load("Prefabs/GO_slot",typeof(GameObject))) as GameObject);
							   // The name joins the two numbers with no separator, e.g. row 1 slot
							   // 3 becomes "13".
							   list_row[i].name = rowNumber.ToString() + i.ToString();
							   list_row[i].transform.parent = gameObject.transform;
            				   
							   // sin(90-a) equals cos(a), so angle 0 points straight up and angles
							   // grow clockwise: in row 1 (radius 70), slot 3 at 90 degrees lands
							   // at x 70, y 0.
							   float y = radius * Mathf.Sin((90 - angle) * Mathf.PI / 180);
							   float x = radius * Mathf.Sin((angle) * Mathf.PI / 180);
            				   
							   list_row[i].GetComponent<Slot>().InitializeSlot(new Vector2(x,y),false);
								list_row[i].GetComponent<Slot>().integer_col = i;
								list_row[i].GetComponent<Slot>().integer_row = rowNumber;
            				  
            			}
            	} // end of the method
            

		public void AddSlotsToColumn(){ //CALL METHODS from Column to put Slots
			for (int i = 0; i<12; i++){
				// Finds each column by name, e.g. index 3 looks for "col_ (3)", and gives it this
				// row's slot at the same index.
				string colNum = " ("+ i.ToString() +")";
				string colName = "col_" + colNum;
				GameObject.Find(colName).GetComponent<Column>().AddSlotToColumn(list_row[i]);
			}
        }

	

		public void AddRowToGrid(){
			for (int i = 0; i<12; i++){
				gameObject.GetComponentInParent<Grid>().AddSlotToGrid(list_row[i]);
			}

		}
		public void FillInRow(GameObject slot){
			filledSlots++;
			CheckifIsSegmentToActive(slot);

			// The row clears only when the count is exactly 12, and then every slot in list_row is
			// emptied.
			if (filledSlots == 12){ // if the row is complete
				for(int i = 0; i<list_row.Count; i++)
				{
					list_row[i].GetComponent<Slot>().EmptyIt();
				}
				Play_Sound_ClearRow();
				AddPTs();
			}

		}
		public void RemoveFromRow(GameObject slot){
			filledSlots--;
			CheckifIsSegmentToRemove(slot);
			// The count is clamped at zero, so extra removals cannot leave it negative.
			if(filledSlots<0){
				filledSlots=0;
			}
		}


		/// <summary>
		/// Segment 0 of a slot pairs with segment 1 of its right neighbour. A filled neighbour on
		/// either side lights both halves of that link; e.g. filling slot 0 checks slots 1 and 11.
		/// </summary>
		void CheckifIsSegmentToActive(GameObject slot){
			int pos= slot.GetComponent<Slot>().integer_col;
			int leftNeighbour = 0;
			int rightNeighbour=0;

			if(pos==0){
				leftNeighbour = 11;
				rightNeighbour=1;
			}else if(pos==11){
				leftNeighbour = 10;
				rightNeighbour=0;
			}else{
				leftNeighbour = pos-1;
				rightNeighbour=pos+1;
			}

			if(list_row[rightNeighbour].GetComponent<Slot>().IsFilled){
				list_row[rightNeighbour].GetComponent<Slot>().ActiveSegment(1);
				list_row[pos].GetComponent<Slot>().ActiveSegment(0);
			}
			if(list_row[leftNeighbour].GetComponent<Slot>().IsFilled){
				list_row[leftNeighbour].GetComponent<Slot>().ActiveSegment(0);
				list_row[pos].GetComponent<Slot>().ActiveSegment(1);
				
			}
			
		}

	/// <summary>
	/// Mirrors the activation check: on each side whose neighbour is not filled, both halves of the
	/// link are switched off.
	/// </summary>
	void CheckifIsSegmentToRemove(GameObject slot){
		int pos= slot.GetComponent<Slot>().integer_col;
		int leftNeighbour = 0;
		int rightNeighbour=0;

		if(pos==0){
			leftNeighbour = 11;
			rightNeighbour=1;
		}else if(pos==11){
			leftNeighbour = 10;
			rightNeighbour=0;
		}else{
			leftNeighbour = pos-1;
			rightNeighbour=pos+1;
		}
		
		if(!list_row[rightNeighbour].GetComponent<Slot>().IsFilled){
			list_row[rightNeighbour].GetComponent<Slot>().DeActiveSegment(1);
			list_row[pos].GetComponent<Slot>().DeActiveSegment(0);
		}
		if(!list_row[leftNeighbour].GetComponent<Slot>().IsFilled){
			list_row[leftNeighbour].GetComponent<Slot>().DeActiveSegment(0);
			list_row[pos].GetComponent<Slot>().DeActiveSegment(1);

		}
		
	}

	void AddPTs(){
		ObjectsHandler.objects.Points.SendMessage("AddPoints");	//Send the message to the Score/Points
		ObjectsHandler.objects.Rings.SendMessage("AddRings");	//Send the message to the Rings GO   				
	}

	void Play_Sound_ClearRow(){
		SoundsManager.Instance.PLAY_sound(SoundsManager.Instance.sfx_ringCleared);
	}

}
