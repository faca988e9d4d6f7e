/*
 * Tests the rules of the data, stats, sound and chunk singletons directly, without running
 * commands: level and skin lookups out of range, percent and best-score arithmetic, the sound and
 * music switches, the choice of a free effect source, the shuffle of hard chunks and the points
 * the chunk manager lays out from the start scene's track.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests : GameScene
{
    DataManager Data => Singleton<DataManager>.Instance;
    SoundManager Sound => Singleton<SoundManager>.Instance;
    ChunkManager Chunks => Singleton<ChunkManager>.Instance;

    [Fact]
    public void DataManager_ClampsLevelsAndFallsBackToTheFirstSkin()
    {
        LevelData[] levels = Data.levelConfigs.levels;
        CharacterSkin[] skins = Data.gameVariables.skins;

        // Level 0 gives entry 0, level 2 entry 1 and level 99 entry 2, so the lookup is offset by
        // one and held within the array.
        Assert.Same(levels[0], Data.GetLevelData(0));
        Assert.Same(levels[1], Data.GetLevelData(2));
        Assert.Same(levels[2], Data.GetLevelData(99));
        Assert.Same(skins[1], Data.GetCharacterSkin(1));
        // -1 and skins.Length, one past the end, both fall back to skin 0.
        Assert.Same(skins[0], Data.GetCharacterSkin(-1));
        Assert.Same(skins[0], Data.GetCharacterSkin(skins.Length));
    }

    [Fact]
    public void PlayerStats_PercentIsClampedAndTruncated_BestScoreMustBeatTheHighScore()
    {
        float start = Player.PositionY;
        float map = Chunks.MapHeight;
        // Climb places the player a distance above the starting y, the height percent is measured
        // from against MapHeight.
        void Climb(float distance) => Player.transform.position = Vector3.up * (start + distance);

        Climb(-5f);
        Assert.Equal(0f, Stats.LevelPercentCompleted);
        // 0.9991 of the map reads 99, so the percentage is truncated, not rounded; -5 clamps to 0
        // and map + 10 to 1.
        Climb(map * 0.9991f);
        Assert.Equal(99, Stats.LevelPercentageCompleted);
        Climb(map + 10f);
        Assert.Equal(1f, Stats.LevelPercentCompleted);

        // With the high score at 100, a climb of 9 and 2 coins score exactly 100, which is not a
        // best; a third coin lifts the score above and is.
        Profile.HighScore = 100;
        Climb(9f);
        Stats.CoinCollected = 2;
        Assert.Equal(100, Stats.Score);
        Assert.False(Stats.HasBestScore);
        Stats.CoinCollected = 3;
        Assert.True(Stats.HasBestScore);
    }

    [Fact]
    public void SoundManager_SoundOffSilencesEffects_MusicNeedsBothSettings()
    {
        AudioSource music = Sound.GetComponent<AudioSource>();
        Sound.StopMusic();

        // Music plays only with both MusicOn and SoundOn; with SoundOn off PlaySfx returns null
        // rather than a source.
        Profile.MusicOn = false;
        Sound.PlayMusic(MusicType.Music);
        Assert.False(music.isPlaying);
        Profile.MusicOn = true;
        Profile.SoundOn = false;
        Sound.PlayMusic(MusicType.Music);
        Assert.False(music.isPlaying);
        Assert.Null(Sound.PlaySfx(SoundType.CollectCoin));
        Profile.SoundOn = true;
        Sound.PlayMusic(MusicType.Music);
        Assert.True(music.isPlaying);
        Assert.True(Sound.PlaySfx(SoundType.CollectCoin).isPlaying);
    }

    [Fact]
    public void SoundManager_TakesAFreeSource_ReusesSourceZeroWhenAllAreBusy()
    {
        Sound.StopAllSounds();
        // Ten CollectCoin calls take the ten child sources in child order; an eleventh with all
        // busy takes source 0 and its clip is replaced, and once source 4 stops it is the one
        // taken.
        AudioSource[] sources = new AudioSource[10];
        for (int i = 0; i < sources.Length; i++)
        {
            sources[i] = Sound.transform.GetChild(i).GetComponent<AudioSource>();
            Assert.Same(sources[i], Sound.PlaySfx(SoundType.CollectCoin));
        }

        Assert.Same(sources[0], Sound.PlaySfx(SoundType.UIClick));
        Assert.Equal(SoundType.UIClick.ToString(), sources[0].clip.name);
        sources[4].Stop();
        Assert.Same(sources[4], Sound.PlaySfx(SoundType.UIClick));
    }

    [Fact]
    public void ChunkManager_ShuffleKeepsEveryChunk()
    {
        // Eight named chunks: after InitLevel the order differs, but sorted by name the list
        // matches the original, so none was lost or repeated.
        List<CustomChunk> hard = Enumerable.Range(0, 8).Select(i => new CustomChunk { name = "Hard_" + i }).ToList();
        Chunks.hardChunks = new List<CustomChunk>(hard);

        Chunks.InitLevel();

        Assert.NotEqual(hard, Chunks.hardChunks);
        Assert.Equal(hard, Chunks.hardChunks.OrderBy(c => c.name));
    }

    [Fact]
    public void ChunkManager_JoinsPointsSkippingRepeats_StackedByHeight()
    {
        Vector3[] points = Chunks.points;
        // The laid-out points run up to the first zero vector: 4 + 3 * 3 = 13 of them, each 4
        // above the one before from y 0, with the gate gateMarginY below y 48.
        int count = System.Array.FindIndex(points, p => p == Vector3.zero);

        Assert.Equal(4 + 3 * 3, count);
        for (int i = 0; i < count; i++)
        {
            Assert.Equal(4f * i, points[i].y, 4);
        }
        Assert.Equal(48f - Chunks.gateMarginY, Chunks.GatePosY, 4);
    }
}
