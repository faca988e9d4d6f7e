/*
 * Asset holding the list of level definitions, created from the GameData menu.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "LevelConfigs", menuName = "GameData/LevelConfigs", order = 2)]
public class LevelConfigs : ScriptableObject
{
    public LevelData[] levels;
}
