/*
 * Stores a leaderboard entry whose ordering puts higher scores first.
 */
using System;

public class PlayerLeader : IComparable<PlayerLeader>
{
    public string name;
    public int score;
    public bool isPlayer;

    public PlayerLeader()
    {
        name = string.Empty;
        score = 0;
        isPlayer = false;
    }

    public int CompareTo(PlayerLeader other)
    {
        // The comparison is reversed, so with scores 9 and 5 the 9 sorts first.
        return other.score.CompareTo(score);
    }
}
