/*
 * Holds the six board rows and builds the grid once every row reports 12 slots (72 in all).
 * AddToSolution stores the slots and matrix of a solution. StartBounce charges the finder cost,
 * makes those slots bounce and loops the AudioSource. ClearSolution stops the bounce and the
 * sound. On game over, the grid's sprite is dimmed to Constants.alphaGameOver.
 */
using UnityEngine;
using System.Collections.Generic;

public class Grid : MonoBehaviour
{
    private List<GameObject> list_grid = new List<GameObject>();
	
	bool isGridFilled;
    public GameObject[] rows;
	
	public Sprite[] sprites_rings;

    public List<GameObject> solution;
    public GameObject matrixSolution;
	
	Color tmpColor;
	SpriteRenderer sr;

    AudioSource ac;

    // Use this for initialization
    void Start()
    {
        ac = GetComponent<AudioSource>();
		sr = GetComponent<SpriteRenderer>();

        solution = new List<GameObject>();
        matrixSolution = null;

		isGridFilled = false;
    }

    // Update is called once per frame
    void Update()
    {
        // IsGridFilled is set before GenerateGrid, so later frames skip this block even though the
        // row counts stay at 12.
        if (!IsGridFilled &&
            rows[0].GetComponent<Row>().Get_list_Row.Count == 12 &&
            rows[1].GetComponent<Row>().Get_list_Row.Count == 12 &&
            rows[2].GetComponent<Row>().Get_list_Row.Count == 12 &&
            rows[3].GetComponent<Row>().Get_list_Row.Count == 12 &&
            rows[4].GetComponent<Row>().Get_list_Row.Count == 12 &&
            rows[5].GetComponent<Row>().Get_list_Row.Count == 12)
        {
            //Solo la prima volta lo eseguo
            IsGridFilled = true;
            GenerateGrid();
        }

		
		if (GameManager.Instance.isGameOver)
		{
			// This only lowers alpha; a sprite already dimmer than the game-over alpha is left
			// alone.
			if (sr.color.a > Constants.alphaGameOver)
			{
				tmpColor = sr.color;
				tmpColor.a = Constants.alphaGameOver;
				sr.color = tmpColor;
			}
		}
    }

    public bool IsGridFilled
    {
        get
        {
            return isGridFilled;
        }

        set
        {
            isGridFilled = value;
        }
    }

    public List<GameObject> List_grid
    {
        get
        {
            return list_grid;
        }
    }

    private void GenerateGrid()
    {
        for (int i = 0; i < 6; i++)
        {
            // For each row, AddRowToGrid runs before AddSlotsToColumn.
            rows[i].GetComponent<Row>().AddRowToGrid();
            rows[i].GetComponent<Row>().AddSlotsToColumn();
        }
    }

    // Aggiungi uno slot alla griglia principale
    public void AddSlotToGrid(GameObject slot)
    {
        list_grid.Add(slot);
    }

    public void AddToSolution(List<GameObject> sol, GameObject matrix)
    {
        if (solution == null)
            solution = new List<GameObject>();

        // An empty sol leaves the solution empty; otherwise it is replaced by a copy, so later
        // edits to the caller's list do not affect it.
        if (solution.Count > 0)
            solution.Clear();

        if (sol.Count > 0)
        {
            solution = new List<GameObject>(sol);
        }

        matrixSolution = matrix;
    }

    public void ClearSolution()
    {
        matrixSolution = null;

        if (solution == null)
            solution = new List<GameObject>();

        // Bounce and sound are stopped only when a solution exists; matrixSolution is cleared
        // either way.
        if (solution.Count > 0)
        {
            foreach (GameObject g in solution)
            {
                g.GetComponent<Slot>().StopBounce();
            }

            solution.Clear();

            Stop_sound_Bounce();
        }
    }

    public void StartBounce()
    {
        // Ignored while the piece or the grid rotation is being touched.
        if (ObjectsHandler.objects.Piece.GetComponent<Piece>().isTouched || ObjectsHandler.objects.Grid.GetComponentInChildren<RotateGrid>().isTouched)
        {
            return;
        }

        if (solution == null)
            solution = new List<GameObject>();

        if (solution.Count > 0)
        {
            //Check if routine is already running
            if (solution[0].GetComponent<Slot>().isBouncing)
            {
                return;
            }
            else if (!GameManager.Instance.isTutorial && ObjectsHandler.objects.Rings.GetComponent<Rings>().Money < ObjectsHandler.objects.Rings.GetComponent<Rings>().Cost_finder)
            {
                if (Singleton<LocalizationManager>.Instance.isStoredPrices)
                    ObjectsHandler.objects.dialogStore.SetActive(true);
            }
            else
            {
                ObjectsHandler.objects.RemoveHandFinder();
                ObjectsHandler.objects.Rings.SendMessage("RemoveCoins", false);

                foreach (GameObject g in solution)
                {
                    g.GetComponent<Slot>().StartBounce();
                }

                Play_sound_Bounce();
            }
        }
    }

    public void Play_sound_Bounce()
    {
        if (!SoundsManager.Instance.IsMute) //Only change the setting if the sound is on
        {
            if (ac.mute)
                ac.mute = false;

            if (!ac.isPlaying)
                ac.Play();
        }
        else
        {
            // With sound muted globally, the source still starts, but muted.
            ac.mute = true;
            ac.Play();
        }
    }

    public void Mute_sound_Bounce(bool isToMute)
    {
        if (!SoundsManager.Instance.IsMute)
        {
            if (ac.isPlaying)
            {
                // Has effect only while sound is on and the clip is playing.
                if (ac.mute != isToMute)
                    ac.mute = isToMute;
            }
        }
    }

    public void Stop_sound_Bounce()
    {
        if (!SoundsManager.Instance.IsMute)
        {
            if (ac.isPlaying)
            {
                ac.Stop();
                // Mute is reset so the next Play_sound_Bounce is audible.
                ac.mute = false;
            }
        }
        else
            ac.Stop();
    }
}
