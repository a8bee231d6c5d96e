/*
 * Slides a dialog in each time it is enabled. In the game scene it first turns off the board
 * colliders and mutes the bounce sound, and it raises the parent canvas order. Buttons are
 * disabled while the tween runs and enabled when it completes. Closing re-enables the colliders
 * and slides the dialog down. ResetPosition then restores the start position, hides the panel,
 * lowers the canvas order and deactivates the object, so the next enable shows it again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Dialog_Animation : MonoBehaviour
{
	public List <Button> buttons;
	private Vector3 startPos;
	public GameObject panel;
	
	// Use this for initialization
	private void Start () 
	{
		// ResetPosition puts the dialog back here after each close.
		startPos = this.gameObject.transform.position;
	}
	
	// Update is called once per frame
	private void Update ()
    {
    }
	
	private void OnEnable()
	{
		Animation_ShowPanel();
		// The level-up sound plays only for the object named exactly dialogLevelup.
		if(this.gameObject.name=="dialogLevelup")
		Singleton<SoundsManager>.Instance.PLAY_sound(Singleton<SoundsManager>.Instance.sfx_levelup);
    }
	
	private void DeactiveAllButtons()
	{
		// A null or empty button list is skipped.
		if(buttons == null)return;
		if(buttons.Count==0)return;
		foreach(Button bt in buttons)
        {
			bt.enabled = false;
		}
	}
	
	private void ActiveAllButtons()
	{
		if(buttons == null)return;
		if(buttons.Count==0)return;
		foreach(Button bt in buttons)
        {
			bt.enabled = true;
		}
		iTween.Stop(this.gameObject);
	}

    private void ResetPosition()
    {
        if (Singleton<SceneLoader>.Instance.GetSceneLoaded() == "scene_game")
    	{
		    ObjectsHandler.objects.Grid.GetComponent<Grid>().Mute_sound_Bounce(false); //for sound
    	}
        this.gameObject.transform.position = startPos;
        panel.SetActive(false);
        this.GetComponentInParent<Canvas>().sortingOrder = 0;
        if (this.gameObject.name == "dialogLevelup")
        {
            // For the level-up dialog, Container_Coins is found by name and told by SendMessage to
            // add the new-level value.
            GameObject.Find("Container_Coins").SendMessage("AddValueNewLevel");
        }
        iTween.Stop(this.gameObject);
        if (Singleton<SceneLoader>.Instance.GetSceneLoaded().Equals("scene_game"))
        {

        }
        // Deactivating here means the next SetActive(true) runs OnEnable again and replays the
        // slide-in.
        this.gameObject.SetActive(false);
    }

	private void Animation_ShowPanel()
	{
		if(Singleton<SceneLoader>.Instance.GetSceneLoaded() == "scene_game")
		{
			ObjectsHandler.objects.collider_grid.enabled = false;
			ObjectsHandler.objects.collider_piece.enabled = false;
			ObjectsHandler.objects.collider_grid_space.enabled = false;
		}
		this.GetComponentInParent<Canvas>().sortingOrder=1;
		panel.SetActive(true);

	    if(Singleton<SceneLoader>.Instance.GetSceneLoaded() == "scene_game")
		{
            ObjectsHandler.objects.Grid.GetComponent<Grid>().Mute_sound_Bounce(true); //for sound
		}
        // Moves to (0, 0, -1) in 0.3 seconds, and the callbacks are called on this object by
        // method name.
        iTween.MoveTo(this.gameObject, iTween.Hash("position", new Vector3(0, 0, -1f),
                         "time", 0.3f,
		                 "easetype",iTween.EaseType.linear,
                         "onstart", "DeactiveAllButtons",
		                 "oncomplete", "ActiveAllButtons"));
	}
	
	private void Animation_RemovePanel()
	{
		if(Singleton<SceneLoader>.Instance.GetSceneLoaded() == "scene_game")
		{
			ObjectsHandler.objects.collider_grid.enabled = true;
			ObjectsHandler.objects.collider_piece.enabled = true;
			ObjectsHandler.objects.collider_grid_space.enabled = true;
		}
        // Slides down to y = -600 before ResetPosition hides it.
        iTween.MoveTo(this.gameObject, iTween.Hash("position", new Vector3(0, -600, -1),
		                                         "time", 0.3f,
		                                          "easetype",iTween.EaseType.linear,
	                                              "onstart", "DeactiveAllButtons",
	                                              "oncomplete", "ResetPosition"));
	}
	
	public void Click_Close()
	{
		DeactiveAllButtons();
		Animation_RemovePanel();
	}
	
	/// <summary>
	/// Leaves for the main scene right away, with no slide-out.
	/// </summary>
	public void CloseTutorial()
	{
		DeactiveAllButtons();
		Singleton<SceneLoader>.Instance.Load_Scene_Main();
	}
}
