/// <summary>
/// Holds Google Play Games identifier strings: one achievement per score threshold and ring count,
/// plus the best-score leaderboard. As const fields, their values are compiled into every call
/// site, so changing one requires recompiling the callers.
/// </summary>
public static class GPGSIds {
    public const string achievement_500_rings = "YOUR_ACHIEVEMENT_500_RINGS_ID"; // <GPGSID>
    public const string achievement_score_1000_points = "YOUR_ACHIEVEMENT_SCORE_1000_POINTS_ID"; // <GPGSID>
    public const string achievement_1000_rings = "YOUR_ACHIEVEMENT_1000_RINGS_ID"; // <GPGSID>
    public const string achievement_score_250_points = "YOUR_ACHIEVEMENT_SCORE_250_POINTS_ID"; // <GPGSID>
    public const string achievement_score_100_points = "YOUR_ACHIEVEMENT_SCORE_100_POINTS_ID"; // <GPGSID>
    public const string achievement_50_rings = "YOUR_ACHIEVEMENT_50_RINGS_ID"; // <GPGSID>
    public const string achievement_score_500_points = "YOUR_ACHIEVEMENT_SCORE_500_POINTS_ID"; // <GPGSID>
    public const string achievement_100_rings = "YOUR_ACHIEVEMENT_100_RINGS_ID"; // <GPGSID>
    public const string achievement_score_50_points = "YOUR_ACHIEVEMENT_SCORE_50_POINTS_ID"; // <GPGSID>
    public const string leaderboard_best_score = "YOUR_LEADERBOARD_BEST_SCORE_ID"; // <GPGSID>
}
