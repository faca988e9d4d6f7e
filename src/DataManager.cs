/*
 * Looks up skins and level data from the configured assets, falling back to a valid entry when the
 * index is out of range.
 */
using UnityEngine;

public class DataManager : Singleton<DataManager>
{
    public GameVariables gameVariables;
    public LevelConfigs levelConfigs;

    public CharacterSkin GetCharacterSkin(int index)
    {
        // Any index outside 0 to NumSkin-1 returns skin 0.
        if (index < 0 || index >= gameVariables.NumSkin)
        {
            return gameVariables.skins[0];
        }

        return gameVariables.skins[index];
    }

    public CharacterSkin GetCurrentCharacterSkin()
    {
        return GetCharacterSkin(Singleton<Profile>.Instance.CurrentSkin);
    }

    public LevelData GetLevelData(int level)
    {
        // Levels are 1-based and clamped: level 0 maps to entry 0, and level 50 with 20 configured
        // levels reuses the last entry, index 19.
        int levelIndex = level;

        if (levelIndex < 1)
        {
            levelIndex = 1;
        }

        if (levelIndex > levelConfigs.levels.Length)
        {
            levelIndex = levelConfigs.levels.Length;
        }

        return levelConfigs.levels[levelIndex - 1];
    }

    public LevelData GetCurrentLevelData()
    {
        return GetLevelData(Singleton<Profile>.Instance.Level);
    }
}
