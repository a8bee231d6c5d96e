using UnityEngine;
using UnityEngine.UI;

public class NewLevelTextHandler : MonoBehaviour
{
    public GameObject level;

    private Text text;

	// Use this for initialization
	void Start () {
        text = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        //Auto update level
        if (text.text != level.GetComponent<Level>().CurrentLevel.ToString())
            text.text = level.GetComponent<Level>().CurrentLevel.ToString();
    }
}
