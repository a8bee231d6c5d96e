/*
 * Tracks and displays the current score. Start seeds it from GameManager's current-game points,
 * and Update rewrites the child Text whenever its parsed value differs. AddPoint (+1), AddPoints
 * (+12) and AddCombo (+pt) are private, so they are reached through Unity messaging; they do
 * nothing during the tutorial and otherwise report the new total to SocialManager and GameManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class Points : MonoBehaviour {

	private int points_current;

	private Text textPoints;

	public int Points_current 
	{
		get 
		{ 
			return points_current; 
		}
		set 
		{ 
			points_current = value; 
		}
	}

	private int point_single;

	private int point_row;

	void Start () 
	{
		points_current = Singleton<GameManager>.Instance.Data_points_currentGame;
		point_single = 1;
		point_row = 12;
		textPoints = GetComponentInChildren<Text>();
		textPoints.color = Constants.colors_texts[0];

	}

	void Update()
	{
		// For example, with a score of 30, AddPoints makes 42; the next frame sees "30" ≠ 42 and
		// writes "42".
		if(points_current != GetPointsFromTextUI())
		{
			UpdatePoints();
		}
	}

	private int GetPointsFromTextUI()
	{
		// int.Parse throws if the Text ever holds a non-integer, so the child label must start
		// with a number.
		return int.Parse(textPoints.text);
	}




	void AddPoint()
	{
		if(!Singleton<GameManager>.Instance.isTutorial)
		{
			points_current += point_single;
            Singleton<SocialManager>.Instance.SendMessage("UnlockAchievement_Score", points_current);
			Singleton<GameManager>.Instance.SendMessage("SetCurrentPoints", points_current);
		}
	}

	void AddPoints()
	{
		if(!Singleton<GameManager>.Instance.isTutorial)
		{
			points_current += point_row;
            Singleton<SocialManager>.Instance.SendMessage("UnlockAchievement_Score", points_current);
			Singleton<GameManager>.Instance.SendMessage("SetCurrentPoints", points_current);
		}
	}

	void AddCombo(int pt)
	{
        if (!Singleton<GameManager>.Instance.isTutorial)
        {
            // pt is added as given, so a negative combo value lowers the score.
            points_current += pt;
            Singleton<SocialManager>.Instance.SendMessage("UnlockAchievement_Score", points_current);
            Singleton<GameManager>.Instance.SendMessage("SetCurrentPoints", points_current);
        }
	}

	void UpdatePoints()
	{
		textPoints.text = points_current.ToString();
	}

}
