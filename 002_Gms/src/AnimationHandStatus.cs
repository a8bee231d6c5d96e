/*
 * Restarts the tutorial hand whenever the game manager's tutorial step and the tutorial the hand
 * is playing disagree. It does this by setting the hand inactive and then active in the same
 * frame, so the hand's enable-time logic runs again. The check runs every frame, and only while
 * the hand is active.
 */
using UnityEngine;

public class AnimationHandStatus : MonoBehaviour {

	public GameObject hand;

	void Start()
	{
		
	}

	void Update()
	{
		if (hand.activeSelf)
		{
			if (Singleton<GameManager>.Instance.tutorial_step == 0 && hand.GetComponent<HandOut_Handler>().currentPlaying_tut != 0)
			{
				hand.SetActive(false);
				hand.SetActive(true);
			}
			else if (Singleton<GameManager>.Instance.tutorial_step == 1 && hand.GetComponent<HandOut_Handler>().currentPlaying_tut != 1)
			{
				hand.SetActive(false);
				hand.SetActive(true);
			}
			else if (Singleton<GameManager>.Instance.tutorial_step == 2 && hand.GetComponent<HandOut_Handler>().currentPlaying_tut != 2)
			{
				hand.SetActive(false);
				hand.SetActive(true);
			}
			else if (Singleton<GameManager>.Instance.tutorial_step == 3 && hand.GetComponent<HandOut_Handler>().currentPlaying_tut != 1)
			{
				hand.SetActive(false);
				hand.SetActive(true);
			}
			else if (Singleton<GameManager>.Instance.tutorial_step == 4 && hand.GetComponent<HandOut_Handler>().currentPlaying_tut != 4)
			{
				hand.SetActive(false);
				hand.SetActive(true);
			}
		}
	}
}
