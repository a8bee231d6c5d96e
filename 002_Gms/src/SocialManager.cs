using UnityEngine;

public class SocialManager : Singleton<SocialManager> {

	#region Achievements

        #region Logintude
        public double perc_50 = 0;
        public double perc_100 = 0;
        public double perc_500 = 0;
        public double perc_1000 = 0;
        #endregion

        #endregion


        #region Leaderboar Ids
        string leaderboardID = "LEADERBOARD_ID";
	#endregion

	#region Achievements Ids
	string ach_rings_50				    = "ACHIEVEMENT_RINGS_50_ID";
	string ach_rings_100		        = "ACHIEVEMENT_RINGS_100_ID";
	string ach_rings_500				= "ACHIEVEMENT_RINGS_500_ID";
	string ach_rings_1000               = "ACHIEVEMENT_RINGS_1000_ID";

    string ach_score_50					= "ACHIEVEMENT_SCORE_50_ID";
	string ach_score_100				= "ACHIEVEMENT_SCORE_100_ID";
    string ach_score_250                = "ACHIEVEMENT_SCORE_250_ID";
    string ach_score_500				= "ACHIEVEMENT_SCORE_500_ID";
	string ach_score_1000				= "ACHIEVEMENT_SCORE_1000_ID";
	#endregion

	#region Monobehavior methods
	void Start () {

        perc_50 = 0;
        perc_100 = 0;
        perc_500 = 0;
        perc_1000 = 0;

        GooglePlayGames.PlayGamesPlatform.Activate();
		// logear al usuario SocialManager
        Authenticate();

	}

    public void Initialize() { }

    #endregion

    #region Autentication Methods

    // the method Social.localUser will return the local user. Until you call Authenticate, the local user will be a dummy user account so you can always refer to it, but the properties will not be set in any meaningful way. For example, localUser.id will be set to the string "0" and name will be set to an empty string.
    public void Authenticate()
	{
		if (Social.localUser.authenticated)
			return;
		
		// Authenticate and register a ProcessAuthentication callback
		// This call needs to be made before we can proceed to other calls in the Social API$
		Social.localUser.Authenticate (ProcessAuthentication);
	}

	// This function gets called when Authenticate completes
	// Note that if the operation is successful, Social.localUser will contain data from the server. 
	void ProcessAuthentication (bool success) {
		if (success) {
			Debug.Log ("Authenticated, checking achievements");
		} else {
			Debug.Log ("Failed to authenticate");
		}
	}

	#endregion

	#region Show UI Methods
	public void ShowLeaderBoard() {

			// Show leaderboard UI
			if (Social.localUser.authenticated) {
				Social.ShowLeaderboardUI();
			} else {
				Authenticate();
			}

	}

	public void ShowAchievement() {

			// Show achievements UI
			if (Social.localUser.authenticated) {
				Social.ShowAchievementsUI();
			} else {
				Authenticate();
			}

	}
	#endregion

	#region Accumulates & Leaderboard Path
	void RecordAScore(int result) {

		if (Social.localUser.authenticated) {
			Social.ReportScore (result, leaderboardID, (bool success) => {
				// handle success or failure
				if (success) { Debug.Log("Recorded score to leaderboard"); } else { Debug.Log("Error: not recorded score to leaderboard"); }
				;
			});
		}

	}

    /**
        Method: UpgradeAchievement
        Description: Upgrade incrementally the achievement
    **/

    void UpgradeAchievement(){
		if (Social.localUser.authenticated) {
			// increment achievements
			GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement (ach_rings_50, 1, (bool success) => {
				// handle success or failure
			});
			GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement (ach_rings_100, 1, (bool success) => {
				// handle success or failure
			});
			GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement (ach_rings_500, 1, (bool success) => {
				// handle success or failure
			});
			GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement (ach_rings_1000, 1, (bool success) => {
				// handle success or failure
			});
        }
	}

    /**
        Method: UnlockAchievement_Score
        Description: this will unlock an achievement if and only if the user
                        succeed in matching a certain amount of points
    **/
     void UnlockAchievement_Score(int score)
    {

        if (Social.localUser.authenticated)
        {

            if(score >= 50)
            {
                Social.ReportProgress( ach_score_50 , 100, (bool success) => {
                    // handle success or failure
                });
            }
            if(score >= 100)
            {
                Social.ReportProgress( ach_score_100 , 100, (bool success) => {
                    // handle success or failure
                });
            }
            if (score >= 250)
            {
                Social.ReportProgress( ach_score_250 , 100, (bool success) => {
                    // handle success or failure
                });
            }
            if (score >= 500)
            {
                Social.ReportProgress( ach_score_500 , 100, (bool success) => {
                    // handle success or failure
                });
            }
            if (score >= 1000)
            {
                Social.ReportProgress( ach_score_1000 , 100, (bool success) => {
                    // handle success or failure
                });
            }
        }

    }


	#endregion

}
