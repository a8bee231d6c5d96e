using UnityEngine;
using UnityEngine.UI;

public class Loading : MonoBehaviour
{
	bool toCheck;
	
	Text loadingTXT;
	public Image[] dots;
	
	// Use this for initialization
	void Start ()
	{
		toCheck = true;
		loadingTXT = GetComponentInParent<Text>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (toCheck)
		{
			//Se la scritta e' completamente visibile, OK, procedo
			if (loadingTXT.color.a == 1)
			{
				toCheck = false;
				PulseDot();
			}
		}
	}
	
	void PulseDot()
	{
		for(int i = 0 ; i < dots.Length ; i++)
		{
			dots[i].enabled = true;
		}
		
		GetComponent<Animator>().enabled = true;
	}
}
