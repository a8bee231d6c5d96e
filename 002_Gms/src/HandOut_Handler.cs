/*
 * When enabled during the tutorial, maps tutorial_step to an Animator trigger and records it in
 * currentPlaying_tut. Step 0 uses tut_2, steps 1 and 3 use tut_0, step 2 uses tut_1 and step 4
 * uses tut_4. Any other step, or play outside the tutorial, fires nothing.
 */
using UnityEngine;

public class HandOut_Handler : MonoBehaviour
{

	public int currentPlaying_tut;

	void Start()
	{
	}

    void Update()
    {
    }
	
	void OnEnable()
	{
		//Start animation
		if (GameManager.Instance.isTutorial)
		{			
			if (GameManager.Instance.tutorial_step == 0)
			{
				//STEP 0
				currentPlaying_tut = 0;
				GetComponent<Animator>().SetTrigger("tut_2");
			}
			else if (GameManager.Instance.tutorial_step == 1 || GameManager.Instance.tutorial_step == 3)
			{
				// The recorded number is not the trigger's suffix: here 1 goes with tut_0.
				currentPlaying_tut = 1;
				
				GetComponent<Animator>().SetTrigger("tut_0");
				
			}
			else if (GameManager.Instance.tutorial_step == 2)
			{
				currentPlaying_tut = 2;				
				GetComponent<Animator>().SetTrigger("tut_1");
				
			}
		        else if (GameManager.Instance.tutorial_step == 4)
			    {
			        currentPlaying_tut = 4;
			        GetComponent<Animator>().SetTrigger("tut_4");
			    }
		}
	}
}
