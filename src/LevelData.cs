/*
 * Serializable per-level difficulty counts, a coin bonus and spinner placements.
 */
using UnityEngine;

[System.Serializable]
public class LevelData
{
    public int superEasy;
    public int easy;
    public int medium;
    public int hard;
    public int coinBonus = 10;
    public SpinnerData[] spinnerDatas;

    public override string ToString()
    {
        // Joins the four counts with colons: 1, 2, 3, 4 gives 1:2:3:4.
        return superEasy + ":" + easy + ":" + medium + ":" + hard;
    }
}

[System.Serializable]
public class SpinnerData
{
    public float posY;
    public float rotationZ;
}
