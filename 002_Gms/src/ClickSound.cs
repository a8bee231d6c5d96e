/*
 * Adds a listener at start to the Button on the same object, so that each click plays the shared
 * button sound through SoundsManager.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class ClickSound : MonoBehaviour
{

    private Button button    {      get { return GetComponent<Button>(); }    }


    // Use this for initialization
    private void Start()
    {
        button.onClick.AddListener(() => { Play_sound_Button(); });
	}

    private void Play_sound_Button()
    {
        Singleton<SoundsManager>.Instance.PLAY_sound(Singleton<SoundsManager>.Instance.sfx_button);
    }
}
