/*
 * Shows the Image and enables any Button outside the tutorial, and hides both during it. This is
 * decided once in Start, so a later change to isTutorial is not reflected.
 */
using UnityEngine;
using UnityEngine.UI;

public class HideHandler : MonoBehaviour {
	
	Image im;
	
	// Use this for initialization
	void Start () {		
		im = GetComponent<Image>();
		
		if (!GameManager.Instance.isTutorial)
		{
			im.enabled = true;
			if (gameObject.GetComponent<Button>())
			{
				gameObject.GetComponent<Button>().enabled = true;
			}
		}
		else
		{
			im.enabled = false;
			if (gameObject.GetComponent<Button>())
			{
				gameObject.GetComponent<Button>().enabled = false;
			}
		}
	}
	
	
	// Update is called once per frame
	void Update () {
	}
}
