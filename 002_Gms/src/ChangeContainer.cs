/*
 * Runs the piece-change dialog. Its button is enabled only while the current Piece allows a
 * change. ClickButton opens the dialog when the tutorial, or enough money, allows it. The iTween
 * scale callbacks switch colliders, canvas order, panel and the bounce mute on and off.
 * CheckAvailablesChangePieces has each ChangePiece refresh itself; ChangePiece fills nexPieces,
 * from which a next-piece element may be requested.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ChangeContainer : MonoBehaviour
{
	public Button bt;
	public List<GameObject>piecesAlternative;
	public List<GameObject>nexPieces;
	bool isVisible;
	public Canvas canvas;
	public GameObject panel;
	public GameObject hand;
	
	/// <summary>
	/// Goes from 0 to 1 on the first CheckAvailablesChangePieces call and then stays at 1.
	/// </summary>
	int count;
	
	// Use this for initialization
	private void Start () 
	{
		count = 0;
		isVisible = false;
        nexPieces = new List<GameObject>();
	}
	
	// Update is called once per frame
	private void Update () 
	{
		if(ObjectsHandler.objects.Piece.GetComponent<Piece>().canChangePiece)
			bt.enabled =true;
		else
			bt.enabled =false;
	}
	
	public void CheckAvailablesChangePieces()
	{
		// Cleared first because SetStatus(true) below lets each ChangePiece add itself to
		// nexPieces.
		if(nexPieces.Count>0)
		    nexPieces.Clear();
		foreach(GameObject ch_p in piecesAlternative)
			ch_p.GetComponent<ChangePiece>().SetStatus(true);
		// The first call only moves count to 1 and skips generation; every later call can reach
		// the help branch.
		if(count==0)
		{
			count++;
		}
		else
		if(Singleton<GameManager>.Instance.NLevelHelps > ObjectsHandler.objects.Rings.GetComponent<Rings>().Rings_current && !Singleton<GameManager>.Instance.isTutorial)
		{
			if(nexPieces.Count>0)
			{
                // The integer Random.Range excludes its upper bound, so i stays within 0 to
                // Count-1.
                int i = UnityEngine.Random.Range(0, nexPieces.Count);
                int j = nexPieces[i].GetComponent<ChangePiece>().element_index;
				// SendMessage calls the method by name on the next-piece object and passes the
				// chosen element_index.
				ObjectsHandler.objects.nextPieceGO.GetComponent<NextPiece1>().SendMessage("GeneratePossibleElement",j);
			}else
			{
				ObjectsHandler.objects.nextPieceGO.GetComponent<NextPiece1>().SendMessage("GenerateAllElements");
			}
		}
		ObjectsHandler.objects.Piece.GetComponent<Piece>().canChangePiece =true;
        // Emptied again after use, so the candidates don't carry over to the next call.
        if(nexPieces.Count>0)
		    nexPieces.Clear();
	}
	
	public void CheckAvailablesAfterClickChange()
	{
		if(nexPieces.Count>0)
		    nexPieces.Clear();
		// With false, SetStatus only refreshes colours and colliders and collects no candidates.
		foreach(GameObject ch_p in piecesAlternative)
			ch_p.GetComponent<ChangePiece>().SetStatus(false);
		ObjectsHandler.objects.Piece.GetComponent<Piece>().canChangePiece =true;
	}
	
	public void Animate_Appear()
	{
		// iTween calls onstart and oncomplete by method name on this object, which is how the
		// private handlers below get run.
		iTween.ScaleTo(this.gameObject,iTween.Hash("scale",Vector3.one,"time",0.3f,
		                                         "easetype",iTween.EaseType.easeOutBounce,
		                                         "onstart","OnAppearStart",
		                                         "oncomplete","OnAppearFinish"));//onupdate,onstart,oncomplete
	}
	
	public void Animate_Out()
	{
		iTween.ScaleTo(this.gameObject,iTween.Hash("scale",Vector3.zero,"time",0.3f,
		                                         "easetype",iTween.EaseType.easeInBack,
		                                         "onstart","OnOutStart",
		                                         "oncomplete","OnOutFinish"));//onupdate,onstart,oncomplete
	}
	
	//DIALOG ANIMATE
	private void OnAppearStart()
	{
		// The grid bounce sound stays muted while the dialog is open; OnOutFinish unmutes it.
		ObjectsHandler.objects.Grid.GetComponent<Grid>().Mute_sound_Bounce(true);//for sound
		Play_sound_Appear();
		isVisible=true;
		canvas.sortingOrder=1;
		panel.SetActive(true);
		// Turning off the piece and grid colliders keeps touches from reaching the board behind
		// the dialog.
		ObjectsHandler.objects.collider_piece.enabled = false;
		ObjectsHandler.objects.collider_grid.enabled = false;
		bt.enabled = false;
		if(!Singleton<GameManager>.Instance.isTutorial)hand.SetActive(false);
	}
	
	private void OnAppearFinish()
	{
		bt.enabled = true;
		// The grid-space collider is turned off only once the dialog is fully shown, and
		// OnOutStart turns it back on.
		ObjectsHandler.objects.collider_grid_space.enabled = false;
		if(Singleton<GameManager>.Instance.isTutorial && Singleton<GameManager>.Instance.tutorial_step ==5)
		{
			hand.SetActive(true);
		}
		iTween.Stop(this.gameObject);
	}

    private void OnOutStart()
    {
		ObjectsHandler.objects.collider_grid_space.enabled = true;
		isVisible =false;
		bt.enabled = false;
    }

    private void OnOutFinish()
    {
		bt.enabled = true;
		panel.SetActive(false);
		canvas.sortingOrder=0;
	    ObjectsHandler.objects.collider_piece.enabled = true;
	    ObjectsHandler.objects.collider_grid.enabled = true;
		// In the tutorial, the step advances only after the dialog has finished closing.
		if(Singleton<GameManager>.Instance.isTutorial)Singleton<GameManager>.Instance.addTutorialStep();
		ObjectsHandler.objects.Grid.GetComponent<Grid>().Mute_sound_Bounce(false);
		iTween.Stop(this.gameObject);
    }

	//___________________________________________

	//BUTTON LISTENERS
	public void ClickButton()
	{
        // Clicks are ignored while the piece or the grid rotation is being dragged.
        if(ObjectsHandler.objects.Piece.GetComponent<Piece>().isTouched || ObjectsHandler.objects.Grid.GetComponentInChildren<RotateGrid>().isTouched)return;

		if(Singleton<GameManager>.Instance.isTutorial)
		{
			// In the tutorial the dialog always opens, whatever the money. Steps 4 and 6 also
			// advance the step, and step 4 also hides the piece's tutorial hand.
			if(Singleton<GameManager>.Instance.tutorial_step == 4 || Singleton<GameManager>.Instance.tutorial_step == 6)
			{
				if(Singleton<GameManager>.Instance.tutorial_step == 4)
				{
					ObjectsHandler.objects.Piece.GetComponent<Piece>().Tutorial_Hand_OUT(false);
				}
				Singleton<GameManager>.Instance.addTutorialStep();
			}
			Animate_Appear();
		}else
		if(ObjectsHandler.objects.Rings.GetComponent<Rings>().Money >= ObjectsHandler.objects.Rings.GetComponent<Rings>().Cost_change)//CAN CHNGE THE PIECE
		{
			Animate_Appear();
		}else
		if(Singleton<LocalizationManager>.Instance.isStoredPrices)
		{
			ObjectsHandler.objects.dialogStore.SetActive(true);
		}
		else return;
	}
	
	public void ClickClose()//called by the BUTTON CLOSE - BACK TO GRID
	{
        // The dialog can't be closed by this button during the tutorial.
        if (Singleton<GameManager>.Instance.isTutorial) return;
		Singleton<SoundsManager>.Instance.PLAY_sound(Singleton<SoundsManager>.Instance.sfx_button);
		Animate_Out();
	}

	private void Play_sound_Appear()
	{
		Singleton<SoundsManager>.Instance.PLAY_sound(Singleton<SoundsManager>.Instance.sfx_tool_trash_dialog);
	}
}
