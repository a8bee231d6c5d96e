/*
 * Represents one choice in the change dialog. At start, element_index selects which of the nine
 * 3x3 cells to show, the real piece index and its colour, and the list of active cells. SetStatus
 * asks NineXNineGrids whether that shape fits, then tints the cells and enables or disables the
 * collider. With findnext set, it may also add itself to the parent ChangeContainer's candidates.
 * A single tap ends in Clicked, which swaps the Piece and closes the dialog.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ChangePiece : MonoBehaviour
{
	public List <GameObject> elements;
	public int element_index;//replaced number for piece generation
	public int indexToPass;//real element index
	
	private Color color_on;//color active
	private Color color_off;//color not active
	/// <summary>
	/// Alpha used for color_off, the dimmed look of a choice that can't be picked.
	/// </summary>
	private float transparance = 0.15f;
	/// <summary>
	/// Indices 0 to 8 of the visible cells, passed to the grid's fit checks.
	/// </summary>
	private List<int>activeElements;
	
	private Collider2D _collider;
	
	// Use this for initialization
	private void Start ()
	{
		_collider =GetComponent<Collider2D>();
		_collider.enabled =true;
		ActiveElements();
	}
	
	// Update is called once per frame
	private void Update () 
	{
		if(Input.touchCount > 0)
		{
			// Only the first touch is checked.
			Touch touch = Input.GetTouch(0);
			TouchPhase phase = touch.phase;
			Vector3 worldpos = ObjectsHandler.objects.Camera_main.GetComponent<Camera>().ScreenToWorldPoint(touch.position);
			// A raycast with zero direction returns the collider under the touch point.
			RaycastHit2D hit = Physics2D.Raycast(worldpos, Vector2.zero);
			
			// Fires only on a single tap's end phase, and only when the hit collider is this
			// object's CircleCollider2D.
			if(hit.collider != null && hit.collider == this.gameObject.GetComponent<CircleCollider2D>()
			   && phase == TouchPhase.Ended && touch.tapCount==1)
			{
				Clicked();
			}
		}
	}
	
	private void ActiveElements()
	{
		activeElements = new List<int>();
		
		// Each case sets indexToPass and turns on its cells, matching
		// Constants.list_list_indexActive. E.g. case 2 gives indexToPass 8 and cells 3, 4, 5,
		// which is entry 8 there. Cells not listed are left as they are.
		switch (element_index)
		{
		case 0:
			indexToPass=0;
			elements[0].SetActive(true);
			elements[2].SetActive(true);
			elements[4].SetActive(true);
			elements[7].SetActive(true);
			break;
		case 1:
			indexToPass=4;
			elements[0].SetActive(true);
			elements[1].SetActive(true);
			elements[2].SetActive(true);
			elements[3].SetActive(true);
			elements[6].SetActive(true);
			break;
		case 2:
			indexToPass=8;
			elements[3].SetActive(true);
			elements[4].SetActive(true);
			elements[5].SetActive(true);
			break;
		case 3:
			indexToPass=10;
			elements[0].SetActive(true);
			elements[2].SetActive(true);
			elements[3].SetActive(true);
			elements[5].SetActive(true);
			elements[7].SetActive(true);
			break;
        case 4:
				indexToPass=14;
				elements[4].SetActive(true);
				break;
		case 5:
				indexToPass=15;
				elements[1].SetActive(true);
				elements[4].SetActive(true);
				elements[6].SetActive(true);
				elements[7].SetActive(true);
				elements[8].SetActive(true);
				break;
		case 6:
				indexToPass=19;
				elements[0].SetActive(true);
				elements[1].SetActive(true);
				elements[4].SetActive(true);
				elements[7].SetActive(true);
				elements[8].SetActive(true);
				break;
		case 7:
				indexToPass=21;
				elements[1].SetActive(true);
				elements[2].SetActive(true);
				elements[4].SetActive(true);
				elements[6].SetActive(true);
				elements[7].SetActive(true);
				break;
		case 8:
				indexToPass=23;
				elements[1].SetActive(true);
				elements[3].SetActive(true);
				elements[4].SetActive(true);
				elements[5].SetActive(true);
				elements[7].SetActive(true);
				break;
		case 9:
				indexToPass=24;
				elements[0].SetActive(true);
				elements[2].SetActive(true);
				elements[3].SetActive(true);
				elements[4].SetActive(true);
				elements[5].SetActive(true);
				elements[6].SetActive(true);
				elements[8].SetActive(true);
				break;
		case 10:
				indexToPass=27;
				elements[1].SetActive(true);
				elements[7].SetActive(true);
				break;
        // An unknown element_index turns on no cells and leaves indexToPass unchanged.
        default:
            break;
		}

        color_on = this.GetColor(indexToPass);
        // color_off is the same colour with alpha set to transparance, 0.15.
        color_off = color_on;
        color_off.a = transparance;

        // Reads activeSelf after the switch, so activeElements lists every cell that is active at
        // that point; elements needs at least nine entries.
        for (int i = 0; i < 9; i++)
        {
			if(elements[i].activeSelf)
			{
				activeElements.Add(i);
			}
		}
	}
	
	//Ask to the 3x3Grid if the piece is placeable 
	public void SetStatus(bool findnext)
	{
		// The choice is offered only if the grid says the shape fits and its colour differs from
		// the current piece's, so a piece can't be swapped for one of the same colour.
		if(ObjectsHandler.objects.Grid.GetComponentInChildren<NineXNineGrids>().IsPieceChangable(activeElements) && ObjectsHandler.objects.Piece.GetComponent<Piece>().currentColor != color_on)
		{
			foreach(GameObject e in elements)
			{
				e.GetComponent<Image>().color = color_on;
                e.GetComponent<Image>().enabled = true;
                _collider.enabled = true;
			}
		}else
		{
			foreach(GameObject e in elements)
			{
                e.GetComponent<Image>().color = color_off;
                e.GetComponent<Image>().enabled = true;
                _collider.enabled = false;
			}
		}
		// It registers as a candidate only when findnext is set, a solution matrix exists, rings
		// are below NLevelHelps and the grid says this shape is an available next piece.
		if( findnext 
		   && ObjectsHandler.objects.Grid.GetComponent<Grid>().matrixSolution != null
		   && (ObjectsHandler.objects.Rings.GetComponent<Rings>().Rings_current < Singleton<GameManager>.Instance.NLevelHelps)
		   && ObjectsHandler.objects.Grid.GetComponentInChildren<NineXNineGrids>().IsNextPieceAvailable(activeElements,ObjectsHandler.objects.Grid.GetComponent<Grid>().matrixSolution)
		   )
		{
			GetComponentInParent<ChangeContainer>().nexPieces.Add(this.gameObject);
		}
	}
	
	public Color GetColor(int indexToGet)
	{

		// Maps each real index to one of eleven colours by range, e.g. 15 gives colors_piece[5].
		// Values below 4, negatives included, give entry 0, and anything 26 or above gives entry
		// 10.
		if(indexToGet<4)return  Constants.colors_piece[0];//color 0-3 
		else if(indexToGet>=4 && indexToGet <8)return Constants.colors_piece[1];//color 4-7 
		else if(indexToGet>=8 && indexToGet <10)return Constants.colors_piece[2];//color 8-9 
		else if(indexToGet>=10 && indexToGet <14)return Constants.colors_piece[3];//color 10-13 
		else if(indexToGet==14)return Constants.colors_piece[4];//color 14 
		else if(indexToGet>=15 && indexToGet <19)return  Constants.colors_piece[5];//color 15-18 
		else if(indexToGet>=19 && indexToGet <21)return  Constants.colors_piece[6];//color 19-20
		else if(indexToGet>=21 && indexToGet <23)return  Constants.colors_piece[7];//color 21-22
		else if(indexToGet==23) return  Constants.colors_piece[8];//color 23
		else if(indexToGet>=24 && indexToGet <26)return  Constants.colors_piece[9];//color 24-25
		else return  Constants.colors_piece[10];//color 26-27
	}

    private void Clicked()
    {
		// Piece gets both the real index and element_index, and then the container scales out.
		ObjectsHandler.objects.Piece.GetComponent<Piece>().ChangePiece(indexToPass,element_index);
		GetComponentInParent<ChangeContainer>().Animate_Out();
    }
	
	private void Play_Sound_ClickToChange()
	{
		Singleton<SoundsManager>.Instance.PLAY_sound(Singleton<SoundsManager>.Instance.sfx_tool_trash_swapPiece);
	}
}
