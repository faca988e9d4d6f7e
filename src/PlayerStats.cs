/*
 * Per-run stats derived from the Player and the level: completion fraction, score and the
 * best-score flag. It also holds the revive flag and coin counter, which Init resets.
 */
using UnityEngine;

public class PlayerStats : Singleton<PlayerStats>
{
    public bool Revived { get; set; }

    public int CoinCollected { get; set; }

    public float LevelPercentCompleted
    {
        get
        {
            float distance = Singleton<Player>.Instance.Distance;
            float wholeDistance = Singleton<ChunkManager>.Instance.MapHeight;

            // Distance divided by map height and clamped to 0 to 1: a distance of 48 on a 96-unit
            // map gives 0.5.
            return Mathf.Clamp01(distance / wholeDistance);
        }
    }

    public int LevelPercentageCompleted
    {
        get
        {
            // Truncates, so 0.999 shows as 99 until the fraction reaches exactly 1.
            return (int)(LevelPercentCompleted * 100f);
        }
    }

    public int Score
    {
        get
        {
            // The distance score is truncated before coins are added: distance 12.7 at 10 per unit
            // plus 3 coins at 5 each gives 127 + 15 = 142.
            return (int)(Singleton<Player>.Instance.Distance * Singleton<DataManager>.Instance.gameVariables.scorePerDistance) 
                + CoinCollected * Singleton<DataManager>.Instance.gameVariables.scorePerCoin;
        }
    }

    public bool HasBestScore
    {
        get
        {
            return Score > Singleton<Profile>.Instance.HighScore;
        }
    }

    public void Init()
    {
        Revived = false;
        CoinCollected = 0;
    }

    public void Tick(float dt)
    {
    }

}
