/*
 * Designer-editable asset holding character skins with prices and trail colors, per-difficulty
 * movement speeds, lateral speed settings and scoring values; instances are created from the
 * GameData asset menu.
 */
using UnityEngine;

[System.Serializable]
public class CharacterSkin
{
    public Sprite spritePreview;
    public Sprite spriteBorder;
    public Sprite spriteColor;
    public Color trailColor;
    public int price;
}

[CreateAssetMenu(fileName = "GameVariables", menuName = "GameData/GameVariables", order = 1)]
public class GameVariables : ScriptableObject
{
    [Header("Character skins")]
    public CharacterSkin[] skins;
    /// <summary>
    /// Counts the skins array, so adding a skin in the Inspector changes it without code edits.
    /// </summary>
    public int NumSkin { get { return skins.Length; } }

    [Header("Player configs")]
    public float characterEasySpeed = 7f;
    public float characterMediumSpeed = 7.5f;
    public float characterHardSpeed = 8f;
    public float characterSuperHardSpeed = 9f;
    public FloatRange characterLateralSpeedRange = new FloatRange(6f, 10f);
    public float charcterLateralFactor = 6f;

    [Header("Score configs")]
    public int scorePerCoin = 5;
    public int scorePerDistance = 10;
    [Tooltip("Free coin after watched video")]
    public int freeCoinBonus = 100;
}
