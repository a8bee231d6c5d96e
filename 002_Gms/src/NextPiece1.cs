using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class NextPiece1 : MonoBehaviour
{
    public List<GameObject> list_elements;
    public int pieceIndex, pieceType;
    public List<int> list_indexActive;
    bool isRestoredPiece;
    public Image ufoBeam;

    private Color currentColor = Color.clear;

    public Color CurrentColor
    {
        get
        {
            return currentColor;
        }
    }

    public int PieceIndex
    {
        get
        {
            return pieceIndex;
        }

        set
        {
            pieceIndex = value;
        }
    }

    // Use this for initialization
    void Start()
    {
        isRestoredPiece = false;

        GenerateAllElements();
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void GeneratePossibleElement(int type)
    {
        //Imposto colore
        SetElementPossible(type);

        //Disegno la piece
        for (int i = 0; i < 9; i++)
        {
            //Se l'indice appartiene allo schema..
            if (list_indexActive.Contains(i))
            {
                //..disegno l'elemento
                list_elements[i].GetComponent<NewPieceSingleElement>().SetColor(currentColor);
            }
            else
            {
                //..non disegno l'elemento e lo imposto in stato vuoto per evitarne l'animazione a prescindere
                list_elements[i].GetComponent<NewPieceSingleElement>().isEmpty = true;
            }


        }

        //Enable fx end
        ufoBeam.enabled = true;

        //Enable trigger collider
        ObjectsHandler.objects.collider_piece.enabled = true;
    }

    private void SetElement()
    {
        //Se la lista e' null la istanzio
        if (list_indexActive == null)
            list_indexActive = new List<int>();
        else if (list_indexActive.Count > 0)
            list_indexActive.Clear();

        //Se sono in tutorial..
        if (GameManager.Instance.isTutorial)
        {
            if (GameManager.Instance.tutorial_step == 0) //step 0
            {
                pieceType = 0; //Primo disegno
                pieceIndex = 4; //orientamento sotto
            }
            else if (GameManager.Instance.tutorial_step == 1)
            {
                pieceType = 4; //Quadrato 2x2
                pieceIndex = 14; //OC
            }
            else
            {
                pieceType = 6; //Linea 3
                pieceIndex = 19; //Orientamento orizzontale
            }
        }
        else
        {
            //*******************
            //GET A RANDOM INDEX
            //*******************

            //Se sono in una partita restorata
            if (!isRestoredPiece)
            {
                if (GameManager.Instance.Data_type_next == 100)
                {
                    //Generate random type
                    pieceType = Random.Range(0, 11);

                    //Find a good index..per quel type
                    pieceIndex = ReturnIndex(pieceType);

                    GameManager.Instance.SendMessage("Set_Next_type", pieceType);
                    GameManager.Instance.SendMessage("Set_Next_index", pieceIndex);
                }
                else
                {
                    pieceType = GameManager.Instance.Data_type_next;
                    pieceIndex = GameManager.Instance.Data_index_next;
                }

                isRestoredPiece = true;
            }
            else
            {
                //Generate random type
                pieceType = Random.Range(0, 11);

                //Find a good index..per quel type
                pieceIndex = ReturnIndex(pieceType);

                GameManager.Instance.SendMessage("Set_Next_type", pieceType);
                GameManager.Instance.SendMessage("Set_Next_index", pieceIndex);
            }
        }

        list_indexActive = new List<int>(Constants.list_list_indexActive[pieceIndex]);

        currentColor = GetColor(pieceIndex);
    }
	
	private int ReturnIndex(int type)
	{
		if (type == 0)
		{
			//vertical-long
			return Random.Range(0, 4);
		}
		else if (type == 1)
		{
			//horiz-long
			return Random.Range(4, 8);
		}
		else if (type == 2)
		{
			//l_short
			return Random.Range(8, 10);			
		}
		else if (type == 3)
		{
			//l_long
			return Random.Range(10, 14);
		}
		else if (type == 4)
		{
			//OC
			return 14;
		}
		else if (type == 5)
		{
			//debug_O
			return Random.Range(15, 19);
		}
		else if (type == 6)
		{
			//bar3
			return Random.Range(19, 21);
		}
		else if (type == 7)
		{
			//to3
			return Random.Range(21, 23);
		}
		else if (type == 8)
		{
			//ass_T
			return 23;
		}
		else if (type == 9)
		{
			//S / N
			return Random.Range(24, 26);
		}
		else //type == 10
		{
			//debug_Z
			return Random.Range(26, 28);
		}
	}
	
	

    private void GenerateAllElements()
    {
        //Imposto colore
        SetElement();

        //Disegno la piece
        for (int i = 0; i < 9; i++)
        {
            //Se l'indice appartiene allo schema..
            if (list_indexActive.Contains(i))
            {
                //..disegno l'elemento
                list_elements[i].GetComponent<NewPieceSingleElement>().SetColor(currentColor);
            }
            else
            {
                //..non disegno l'elemento e lo imposto in stato vuoto per evitarne l'animazione a prescindere
                list_elements[i].GetComponent<NewPieceSingleElement>().isEmpty = true;
            }
        }

        //Enable fx end
        ufoBeam.enabled = true;

        //Enable trigger collider
        ObjectsHandler.objects.collider_piece.enabled = true;
    }

    // l'indice corrisponde ad un tipo
    private void SetElementPossible(int type)
    {
        //Se la lista e' null la istanzio
        if (list_indexActive == null)
            list_indexActive = new List<int>();
        else if (list_indexActive.Count > 0)
            list_indexActive.Clear();
		
        //Se non sono in tutorial..
        if (!GameManager.Instance.isTutorial)
        {
			pieceType = type;

			pieceIndex = ReturnIndex(pieceType);
			
			GameManager.Instance.SendMessage("Set_Next_type", pieceType);
			GameManager.Instance.SendMessage("Set_Next_index", pieceIndex);
        }

        list_indexActive = new List<int>(Constants.list_list_indexActive[pieceIndex]);

        currentColor = GetColor(pieceIndex);
    }

    public Color GetColor(int indexToGet)
    {
        // Ritorno il colore in base all'index
        if (indexToGet < 4)
            return Constants.colors_piece[0];
		else if (indexToGet >= 4 && indexToGet < 8)
		    return Constants.colors_piece[1];
		else if (indexToGet >= 8 && indexToGet < 10)
		    return Constants.colors_piece[2];
		else if (indexToGet >= 10 && indexToGet < 14)
		    return Constants.colors_piece[3];
		else if (indexToGet == 14)
		    return Constants.colors_piece[4];
		else if (indexToGet >= 15 && indexToGet < 19)
		    return Constants.colors_piece[5];
		else if (indexToGet >= 19 && indexToGet < 21)
		    return Constants.colors_piece[6];
		else if (indexToGet >= 21 && indexToGet < 23)
		    return Constants.colors_piece[7];
		else if (indexToGet == 23)
		    return Constants.colors_piece[8];
		else if (indexToGet >= 24 && indexToGet < 26)
		    return Constants.colors_piece[9];
		
		return Constants.colors_piece[10];
	}

    private void RemoveElements()
    {
        foreach (GameObject g in list_elements)
        {
            g.GetComponent<Image>().color = Color.clear;
        }

        ufoBeam.enabled = false;
    }
}
