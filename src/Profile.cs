/*
 * Stores player progress and settings in PlayerPrefs under the names in Key. Most properties read
 * PlayerPrefs on every get, and on every set they write the value and call PlayerPrefs.Save. Coin
 * and Gem instead keep cached fields: LoadCurrencies fills them on Start, and each set updates
 * both the field and the saved value. On first launch, InitFirstLaunched unlocks skin 0 and
 * records the join time, which JoinTime and DayFromInstall need before they can parse it. Skin
 * ownership is stored as one integer key per skin id.
 */
using System;
using UnityEngine;

/// <summary>
/// PlayerPrefs key names used by Profile. Changing a value here leaves data saved under the old
/// name unread.
/// </summary>
public class Key
{
    public const string FIRST_LAUNCHED = "FirstLaunchedGame";
    public const string COIN = "Coin";
    public const string GEM = "Gem";
    public const string ENERGY = "Energy";
    public const string BUY_STARTER_PACK = "BuyStarterPack";
    public const string REMOVE_ADS = "RemoveAds";
    public const string HIGHSCORE = "HighScore";
    public const string PLAYER_EXP = "PlayerExp";
    public const string VIBRATION = "Vibration";
    public const string SOUND_SETTING = "SoundSetting";
    public const string MUSIC_SETTING = "MusicSetting";
    public const string KEY_SENSIVITY = "Sensivity";
    public const string TUTORIAL_STEP = "TutorialStep";
    public const string TUTORIAL_FINISH = "TutorialFinish";
    public const string RATE_US = "RateUs";
    public const string GAMEPLAY_COUNT = "GamePlay";
    public const string KEY_JOINTIME = "JoinTime";
    public const string USERNAME = "Username";
    public const string CURRENT_SKIN = "CurrentSkin";
    /// <summary>
    /// Joined with a skin id; for example, id 3 gives "Skin_3".
    /// </summary>
    public const string PREFIX_SKIN = "Skin_";
    public const string RANKING = "Ranking";
    public const string LEVEL = "Level";
}

public class Profile : Singleton<Profile>
{
    /// <summary>
    /// LoadCurrencies loads this with a default of 10.
    /// </summary>
    private int m_Energy = 0;
    private int m_Coin  = 0;
    private int m_Gem = 0;

    #region Player Currency

    public int Coin
    {
        // Returns the cached value, which stays 0 until Load runs.
        get => m_Coin;
        set
        {
            m_Coin = value;
            PlayerPrefs.SetInt(Key.COIN, value);
            PlayerPrefs.Save();
        }
    }

    public int Gem
    {
        get => m_Gem;
        set
        {
            m_Gem = value;
            PlayerPrefs.SetInt(Key.GEM, value);
            PlayerPrefs.Save();
        }
    }

    #endregion

    #region Character Skin

    /// <summary>
    /// Id of the selected skin. It reads 0 when nothing is saved, which matches the skin unlocked
    /// on first launch.
    /// </summary>
    public int CurrentSkin
    {
        get => PlayerPrefs.GetInt(Key.CURRENT_SKIN);
        set
        {
            PlayerPrefs.SetInt(Key.CURRENT_SKIN, value);
            PlayerPrefs.Save();
        }
    }

    #endregion

    #region Player Info

    public int HighScore
    {
        get => PlayerPrefs.GetInt(Key.HIGHSCORE);
        set
        {
            PlayerPrefs.SetInt(Key.HIGHSCORE, value);
            PlayerPrefs.Save();
        }
    }
    
    public string UserName
    {
        // Falls back to "Player" when no name is saved.
        get => PlayerPrefs.GetString(Key.USERNAME, "Player");
        set
        {
            PlayerPrefs.SetString(Key.USERNAME, value);
            PlayerPrefs.Save();
        }
    }

    #endregion

    #region Player Setting

    public bool MusicOn
    {
        // Bool settings go through PlayerPrefsX with the defaults shown. Music, sound and
        // vibration default to on; the tutorial, rating, ad-removal and starter-pack flags default
        // to off.
        get => PlayerPrefsX.GetBool(Key.MUSIC_SETTING, true);
        set
        {
            PlayerPrefsX.SetBool(Key.MUSIC_SETTING, value);
            PlayerPrefs.Save();
        }
    }

    public bool SoundOn
    {
        get => PlayerPrefsX.GetBool(Key.SOUND_SETTING, true);
        set
        {
            PlayerPrefsX.SetBool(Key.SOUND_SETTING, value);
            PlayerPrefs.Save();
        }
    }

    public bool Vibration
    {
        get => PlayerPrefsX.GetBool(Key.VIBRATION, true);
        set
        {
            PlayerPrefsX.SetBool(Key.VIBRATION, value);
            PlayerPrefs.Save();
        }
    }

    public int TutorialStep
    {
        get => PlayerPrefs.GetInt(Key.TUTORIAL_STEP, 0);
        set
        {
            PlayerPrefs.SetInt(Key.TUTORIAL_STEP, value);
            PlayerPrefs.Save();
        }
    }

    public int GamePlayCount
    {
        get => PlayerPrefs.GetInt(Key.GAMEPLAY_COUNT, 0);
        set
        {
            PlayerPrefs.SetInt(Key.GAMEPLAY_COUNT, value);
            PlayerPrefs.Save();
        }
    }

    public int Level
    {
        // Defaults to 1, which Player.Speed treats as the easiest tier.
        get => PlayerPrefs.GetInt(Key.LEVEL, 1); 
        set
        {
            PlayerPrefs.SetInt(Key.LEVEL,value);
            PlayerPrefs.Save();
        } 
    }

    public bool TutorialFinish
    {
        get => PlayerPrefsX.GetBool(Key.TUTORIAL_FINISH, false);
        set
        {
            PlayerPrefsX.SetBool(Key.TUTORIAL_FINISH, value);
            PlayerPrefs.Save();
        }
    }

    public bool RateUs
    {
        get => PlayerPrefsX.GetBool(Key.RATE_US, false);
        set
        {
            PlayerPrefsX.SetBool(Key.RATE_US, value);
            PlayerPrefs.Save();
        }
    }
    
    public bool RemoveAds
    {
        get => PlayerPrefsX.GetBool(Key.REMOVE_ADS, false);
        set
        {
            PlayerPrefsX.SetBool(Key.REMOVE_ADS, value);
            PlayerPrefs.Save();
        }
    }
    
    public bool BuyStarterPack
    {
        get => PlayerPrefsX.GetBool(Key.BUY_STARTER_PACK, false);
        set
        {
            PlayerPrefsX.SetBool(Key.BUY_STARTER_PACK, value);
            PlayerPrefs.Save();
        }
    }
    
    public float Sensivity
    {
        // Defaults to 0.5 when unset.
        get => PlayerPrefs.GetFloat(Key.KEY_SENSIVITY, 0.5f);
        set
        {
            PlayerPrefs.SetFloat(Key.KEY_SENSIVITY, value);
            PlayerPrefs.Save();
        }
    }
    #endregion

    #region Datetime

    public DateTime JoinTime 
    { 
        // Stored as DateTime text and parsed back, so reading needs a saved value;
        // InitFirstLaunched writes one on first launch.
        get => GetDataTime(Key.KEY_JOINTIME); 
        set => SaveDataTime(Key.KEY_JOINTIME, value); 
    }

    public bool FirstLaunched
    {
        get => PlayerPrefsX.GetBool(Key.FIRST_LAUNCHED);
        set
        {
            PlayerPrefsX.SetBool(Key.FIRST_LAUNCHED, value);
            PlayerPrefs.Save();
        }
    }
    
    /// <summary>
    /// Counts whole days since the join time, dropping any part day; for example, 3 days and 20
    /// hours ago gives 3.
    /// </summary>
    public int DayFromInstall => DateTime.Now.Subtract(DateTime.Parse(PlayerPrefs.GetString(Key.KEY_JOINTIME))).Days;
    
    public void SaveDataTime(string key, DateTime timeCurrent)
    {
        // ToString here and Parse in GetDataTime both use the current culture, so the pair
        // round-trips while that culture stays the same.
        PlayerPrefs.SetString(key, timeCurrent.ToString());
        PlayerPrefs.Save();
    }
    public DateTime GetDataTime(string key)
    {
        return DateTime.Parse(PlayerPrefs.GetString(key));
    }
    #endregion

    void Start()
    {
        Load();
    }

    public void Load()
    {
        InitFirstLaunched();

        LoadCurrencies();
    }
    
    void InitFirstLaunched()
    {
        // The flag is saved, so this setup runs once and later launches return here.
        if (FirstLaunched)
        {
            return;
        }
        UnlockSkin(0);  // Unlock default skin

        FirstLaunched = true;
        JoinTime = DateTime.Now;
    }
    
    void LoadCurrencies()
    {
        m_Energy = PlayerPrefs.GetInt(Key.ENERGY, 10);
        m_Coin = PlayerPrefs.GetInt(Key.COIN, 0);
        m_Gem = PlayerPrefs.GetInt(Key.GEM, 0);
    }

    /// <summary>
    /// Static helpers that write one key and save immediately.
    /// </summary>
    public static void Save(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
        PlayerPrefs.Save();
    }

    public static void Save(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
        PlayerPrefs.Save();
    }

    #region Inventory/Skin

    public void UnlockSkin(int id)
    {
        Save(Key.PREFIX_SKIN + id, 1);
    }

    public bool IsUnlockedSkin(int id)
    {
        // Any positive stored value counts as unlocked; a missing key reads as 0, which means
        // locked.
        return PlayerPrefs.GetInt(Key.PREFIX_SKIN + id) > 0;
    }

    #endregion

    [ContextMenu("ClearAll")]
    void ClearAll()
    {
        // Deletes every saved key, but the cached Coin, Gem and energy fields keep their values
        // until Load runs again.
        PlayerPrefs.DeleteAll();
    }
}
