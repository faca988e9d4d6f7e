using System;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: builds the scene, then runs frames of 1/60 s from commands read one a line.
/// </summary>
public static class Program
{
    public const float FrameTime = 1f / 60f;
    public const string Usage = "usage: wait N | hold N | click NAME | show";

    public static void Main()
    {
        Scene.Build();
        Engine.Step(FrameTime);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Run(line, Console.Out);
        }
        Application.Quit();
    }

    public static void Run(string line, TextWriter output)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int frames = 0;
        if (words.Length == 2 && words[0] == "wait" && int.TryParse(words[1], out frames))
        {
            Wait(frames);
        }
        else if (words.Length == 2 && words[0] == "hold" && int.TryParse(words[1], out frames))
        {
            Engine.Touch(true);
            Wait(frames);
            Engine.Touch(false);
        }
        else if (words.Length == 2 && words[0] == "click")
        {
            Click(words[1], output);
        }
        else if (words.Length == 1 && words[0] == "show")
        {
            Show(output);
        }
        else
        {
            output.WriteLine(Usage);
        }
    }

    static void Wait(int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            Engine.Step(FrameTime);
        }
    }

    /// <summary>
    /// Only the shown screen drawn on top, the last in the hierarchy, takes a tap.
    /// </summary>
    static void Click(string name, TextWriter output)
    {
        BaseUI[] shown = Singleton<UIManager>.Instance.GetComponentsInChildren<BaseUI>();
        Button[] buttons = shown.Length > 0 ? shown[shown.Length - 1].GetComponentsInChildren<Button>() : new Button[0];
        foreach (Button button in buttons)
        {
            if (button.name == name)
            {
                button.onClick.Invoke();
                return;
            }
        }
        output.WriteLine("no button " + name + " is shown");
    }

    /// <summary>
    /// Each shown screen with its texts and [buttons], the texts over the track, then the run, the
    /// profile, the camera and the music.
    /// </summary>
    static void Show(TextWriter output)
    {
        foreach (BaseUI screen in UnityEngine.Object.FindObjectsOfType<BaseUI>())
        {
            string line = "screen " + screen.name + ":";
            foreach (Component part in screen.GetComponentsInChildren<Component>())
            {
                if (part is Text)
                {
                    line += " \"" + ((Text)part).text + "\"";
                }
                else if (part is TMP_Text)
                {
                    line += " \"" + ((TMP_Text)part).text + "\"";
                }
                else if (part is Button)
                {
                    line += " [" + part.name + "]";
                }
            }
            output.WriteLine(line.Replace("\n", " "));
        }

        string texts = "";
        foreach (TextMeshPro text in UnityEngine.Object.FindObjectsOfType<TextMeshPro>())
        {
            texts += " \"" + text.text + "\"";
        }
        output.WriteLine("texts over the track:" + texts);

        Player player = Singleton<Player>.Instance;
        PlayerStats stats = Singleton<PlayerStats>.Instance;
        Profile profile = Singleton<Profile>.Instance;
        string state = player.IsDead() ? "dead" : player.IsIdle() ? "idle" : player.IsCompletedLevel() ? "completed" : "alive";
        output.WriteLine("player: " + state + ", height " + player.PositionY.ToString("0.0") + ", " + stats.LevelPercentageCompleted
            + "% done, score " + stats.Score + ", coins this run " + stats.CoinCollected);
        output.WriteLine("profile: coins " + profile.Coin + ", level " + profile.Level + ", best score " + profile.HighScore);
        output.WriteLine("camera roll: " + Camera.main.transform.eulerAngles.z.ToString("0"));
        AudioSource music = Singleton<SoundManager>.Instance.GetComponent<AudioSource>();
        output.WriteLine("music: " + (music.isPlaying ? music.clip.name : "off"));
    }
}
