/*
 * Shows the best score, read once at Start through SecurePlayerPrefs, in the child Text. Update
 * rewrites the text only when it differs from topScore, which nothing here changes after Start.
 */
using UnityEngine;

public class BestScore : MonoBehaviour {

	private int topScore;
	private UnityEngine.UI.Text text;

	public int TopScore
	{
		get {return topScore;}
	}

	void Start()
	{
		topScore = SecurePlayerPrefs.GetInt("topScore","TOP_SCORE_KEY_PLACEHOLDER");
		text = GetComponentInChildren<UnityEngine.UI.Text>();
		text.color = Constants.colors_texts[2];
	}

	void Update()
	{
		UpdateTextUI();
	}

	private void UpdateTextUI()
	{
		if (text.text != topScore.ToString()) {
			text.text = topScore.ToString();
		}
	}

}
