/*
 * Shows the localized rings label and, each frame, copies Rings_current from the "Rings" object
 * into txt_value, rewriting the text only when it differs.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOver_rings : MonoBehaviour
{
	
	public Text label, txt_value;
	int value;
	
	GameObject reference;
	
	void Start()
	{
		
		value = 0;
		label.text = LocalizationManager.Instance.rings;
		
		reference = GameObject.Find("Rings");
	}

    void Update()
    {
		if (value != reference.GetComponent<Rings>().Rings_current)
		{
			value = reference.GetComponent<Rings>().Rings_current;
		}
		if (txt_value.text != value.ToString())
			txt_value.text = value.ToString();
    }
	
}
