/*
 * Rebuilds a top-ten leaderboard text once per second during play. It copies each player's name
 * and total experience into reusable PlayerLeader entries, sorts them by score, and shows the
 * local player's name in a different color.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class LeaderboardPanel : MonoBehaviour
{
    public Text leaderList;
    StringBuilder sb;

    private List<PlayerLeader> playerList;

    private float updateTime = 1.0f;


    void Start()
    {
        playerList = new List<PlayerLeader>();

        // One slot per enemy plus the local player. The slots are filled in place on each refresh
        // instead of being reallocated.
        for (int i = 0; i < GameManager.enemyCount + 1; i++) playerList.Add(new PlayerLeader());

        sb = new StringBuilder();
    }

    public void MyUpdate()
    {
        if (GameManager.instance.gameState != GameState.InGame) return;

        // A countdown throttles refreshes to roughly once per second, however often MyUpdate is
        // called.
        updateTime -= Time.deltaTime;
        if (updateTime <= 0)
        {
            updateTime = 1;
            List<Player> pList = GameManager.instance.allPlayers;

            sb.Remove(0, sb.Length);

            for (int i = 0; i < pList.Count; i++)
            {
                playerList[i].name = pList[i].Name;
                playerList[i].score = pList[i].myStats.totalExp;
                if (pList[i].IsPlayer()) { playerList[i].isPlayer = true; }
                else { playerList[i].isPlayer = false; }
            }

            playerList.Sort();

            // Only the first ten sorted entries are listed.
            for (int i = 0; i < 10; i++)
            {
                if (playerList[i].isPlayer) sb.AppendLine("<color=#DE4D4EFF>" + playerList[i].name + "</color>");
                else sb.AppendLine(playerList[i].name);
            }

            leaderList.text = sb.ToString();
        }
    }
}
