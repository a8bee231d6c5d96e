/*
 * Each time the combo text is enabled it adds a combo bonus to the points object and starts its
 * Animator. The bonus is 24 for the object named Text_combo and 72 for any other. Finish stops the
 * Animator and hides the object, so the next enable replays the bonus and the animation.
 */
using UnityEngine;

public class Anim_Combo : MonoBehaviour {

	private int pt;

	void Start()
	{
		if (gameObject.name == "Text_combo") {
			pt = 24;
		}else {
			pt = 72;
		}
	}

	void OnEnable()
	{
		if (gameObject.name == "Text_combo")
		{
			pt = 24;
		}
		else
		{
			pt = 72;
		}
		ObjectsHandler.objects.Points.SendMessage("AddCombo",pt);
		GetComponent<Animator>().enabled = true;
	}

    public void Finish()
    {
        GetComponent<Animator>().enabled = false;
        gameObject.SetActive(false);
    }
}
