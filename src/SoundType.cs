public enum SoundType
{
    CollectCoin,
    GotSpinner,
    Revive,
    UIClick,
    UIFail,
    UIReward,
    UIGameOver,
    UILevelCompleted,
    UIFadeIn
}

public enum MusicType
{
    Music
}

[System.Serializable]
public class Sound
{
    public SoundType type;
    public UnityEngine.AudioClip clip;
}

[System.Serializable]
public class Music
{
    public MusicType type;
    public UnityEngine.AudioClip clip;
}
