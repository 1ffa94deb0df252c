using UnityEngine;

/// <summary>The game's leaderboard on the platform's game services.</summary>
public static class GameServicesController
{
    const string LeaderboardId = "leaderboard_high_score";

    public static void PostScoreToLeaderboard(int score)
    {
        Social.ReportScore(score, LeaderboardId, success =>
        {
            if (!success) Debug.Log("Score " + score + " not posted");
        });
    }
}
