/*
 * Runs the settings screen. On start it hides the restore button and its label by turning off
 * their components one by one. The Escape key and the back button both disable the listed buttons
 * and return to the main scene. Restore is passed to IAPManager, and the sound cloud button opens
 * a link that LinksManager holds.
 */
using UnityEngine;
using UnityEngine.UI;

public class Buttons_Handler_settings : MonoBehaviour
{
	public Button[] buttons;
    public GameObject restoreBT;
    public GameObject restorTXT;
	
	// Use this for initialization
	private void Start () 
	{
        // The components are disabled rather than the objects, so both objects stay active in the
        // scene while they can't be seen or clicked.
        restoreBT.GetComponent<Button>().enabled = false;
        restoreBT.GetComponent<Image>().enabled = false;
        restoreBT.GetComponent<Animator>().enabled = false;
        restoreBT.GetComponent<Fade>().enabled = false;
        restoreBT.GetComponent<ClickSound>().enabled = false;

        restorTXT.GetComponent<Fade>().enabled = false;
        restorTXT.GetComponent<Text>().enabled = false;
	}
	
	// Update is called once per frame
	private void Update ()
    {
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Click_Back();
		}
	}
	
	private void DeactiveAllButtons()
	{
		foreach(Button bt in buttons)
        {
			bt.enabled = false;
		}
	}
	
	//___________________________________________________________________________________
	public void Click_Back()
	{
		// The buttons are disabled before the scene load starts, so no further click fires while
		// it runs.
		DeactiveAllButtons();
		Singleton<SceneLoader>.Instance.Load_Scene_Main();
	}
	
	public void Click_Restore()
	{
		Singleton<IAPManager>.Instance.ClickRestore();
	}
	
	public void Click_SoundTrack()
	{
	}
	
	private void VelviroSoundCloud()
	{	
		Singleton<LinksManager>.Instance.OpenURL(Singleton<LinksManager>.Instance.Link_soundCloudVelviro);
	}
	
	public void Click_SoundCloud ()
	{
		VelviroSoundCloud();
	}
}
