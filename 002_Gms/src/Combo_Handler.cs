/*
 * Finds the combo and super-combo texts by name at start and hides them. Combo and SuperCombo
 * reset the row counter, show their text and play their sound. The counter can only be read from
 * outside.
 */
using UnityEngine;

public class Combo_Handler : MonoBehaviour
{
	private GameObject comboGO;
	private GameObject superComboGO;
	private int counter_RowsFilled;

    public int Counter_RowsFilled
    {
        get { return counter_RowsFilled; }
    }

    // Use this for initialization
	private void Start ()
	{
		counter_RowsFilled =0;
        // GameObject.Find returns only active objects, so both texts must be active when Start
        // runs.
        comboGO = GameObject.Find("Text_combo");
        superComboGO = GameObject.Find("Text_superCombo");
		comboGO.SetActive(false);
		superComboGO.SetActive(false);
		comboGO.GetComponent<Anim_Combo>().enabled= true;
		superComboGO.GetComponent<Anim_Combo>().enabled= true;
	}
	
	void OnEnable()
	{
	}
	
	
	
	private void AddToCounter()
	{
		counter_RowsFilled++;
	}
	
	private void ResetCounter()
	{
		counter_RowsFilled = 0;
    }

    private void Combo()
    {
        ResetCounter();
        comboGO.SetActive(true);
        Singleton<SoundsManager>.Instance.PLAY_sound(Singleton<SoundsManager>.Instance.sfx_combo);
    }

	private void SuperCombo()
	{
		ResetCounter();
		superComboGO.SetActive(true);
		Singleton<SoundsManager>.Instance.PLAY_sound(Singleton<SoundsManager>.Instance.sfx_supercombo);
	}
}
