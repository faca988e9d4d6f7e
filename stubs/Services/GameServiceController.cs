// Stand-in for the game's wrapper of the platform's game services: logs the score it would post.
using UnityEngine;

public class GameServiceController : Singleton<GameServiceController>
{
    public void ReportScore(long score)
    {
        Debug.Log("Leaderboard: report score " + score);
    }
}
