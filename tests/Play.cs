using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The scripts share the engine stand-in's one scene and their own statics, so tests run one by one.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game as the example does: its scene, its clicks and its menu.
/// </summary>
static class Play
{
    public static StringWriter Output;
    static Dictionary<string, string> deviceSettings;

    /// <summary>
    /// Loads the scene afresh, with device.settings as written but for the Key=Value given.
    /// </summary>
    public static void Start(params string[] settings)
    {
        if (deviceSettings == null)
            deviceSettings = new Dictionary<string, string>(Host.Settings);
        Host.Settings.Clear();
        foreach (KeyValuePair<string, string> setting in deviceSettings)
            Host.Settings[setting.Key] = setting.Value;
        foreach (string setting in settings)
            Host.Settings[setting.Split('=')[0]] = setting.Substring(setting.IndexOf('=') + 1);
        // Only a bonus played to its end clears its static counters; some tests leave one midway.
        Features.ShipsDestroyed = Features.ShipsReleased = Features.PhotonHit = Features.PhotonsReleased = 0;
        Features.TotalBonusSkillScore = 0;
        Output = new StringWriter();
        Host.Out = Output;
        Host.Errors.Clear();
        Program.Start();
    }

    public static GameData Data
    {
        get { return GameObject.Find("Game").GetComponent<GameData>(); }
    }

    public static void Gaff(string label)
    {
        Program.Click("GaffMenu");
        Assert.True(GUI.Press(label));
    }

    /// <summary>
    /// Runs frames until the condition holds, failing after the given game time.
    /// </summary>
    public static void Until(Func<bool> condition, float seconds)
    {
        for (int frame = 0; frame < seconds * 30 && !condition(); frame++)
            Host.Frame();
        Assert.True(condition(), "not reached within " + seconds + " s; errors: " + string.Join("\n", Host.Errors));
    }
}
