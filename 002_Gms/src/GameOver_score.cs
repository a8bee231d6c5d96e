/*
 * Shows the localized score label and, each frame, copies Points_current from the "Points" object
 * into txt_value, rewriting the text only when it differs.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOver_score : MonoBehaviour
{
	
	public Text label, txt_value;
	int value;
	
	GameObject reference;
	
	void Start()
	{
		
		value = 0;
		label.text = LocalizationManager.Instance.score;
		
		reference = GameObject.Find("Points");
	}

    void Update()
    {
		if (value != reference.GetComponent<Points>().Points_current)
		{
			value = reference.GetComponent<Points>().Points_current;
		}
		if (txt_value.text != value.ToString())
			txt_value.text = value.ToString();
    }
	
}
