/*
 * Hides its own object when its UI buttons are pressed. Closing sends SetNoShow to the XPromo
 * component on the object named XPromo, and GO sends SetClicked first, then closes.
 */
using UnityEngine;

public class ButtonsHandlerBRALEFEN : MonoBehaviour
{

	public GameObject popUp;
	GameObject xPromoGO;

	
	private void Start()
	{
		xPromoGO = GameObject.Find("XPromo");
	}

	public void DeactiveGO()
	{
		gameObject.SetActive(false);
	}

	public void GO()
	{
		GoToApp();
	}

	public void CloseADs()
	{
		Close();
	}

	void Close()
	{
            xPromoGO.GetComponent<XPromo>().SendMessage("SetNoShow");
		gameObject.SetActive(false);
	}

	void GoToApp()
	{
            xPromoGO.GetComponent<XPromo>().SendMessage("SetClicked");
		Close();
	}

	
}
