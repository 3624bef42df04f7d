/*
 * Plays the base game through its scene with clicks, frame runs and the gaff menu. It checks that
 * a spin lands on the drawn result and pays it, that a second press stops the reels early, and
 * that a press without the bet is ignored. The drawn result is read from the Game script's private
 * field by reflection. Line and scatter evaluation are checked on hand-built windows, and
 * anticipation is checked by counting highlight sprites and reading the captured sound output.
 */
using System.Linq;
using System.Reflection;
using MayanTreasures.Paytable;
using UnityEngine;
using Xunit;

public class BaseGameTests
{
    /// <summary>
    /// The private field holds the latest spin's outcome, so read it only after the spin has ended.
    /// </summary>
    static SlotResult LastResult()
    {
        return (SlotResult)typeof(Game).GetField("result", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Object.FindObjectOfType(typeof(Game)));
    }

    static void AssertReelsShow(SlotResult result)
    {
        // VisualStops is indexed [reel, row] from 0, with rows 1 to 4 the visible ones, while
        // ReelNumber starts at 1; e.g. reel 3's first shown symbol is compared with VisualStops[2,
        // 1].
        foreach (Reel reel in Object.FindObjectsOfType(typeof(Reel)))
            for (int row = 0; row < 4; row++)
                Assert.Equal(result.VisualStops[reel.ReelNumber - 1, row + 1], reel.Symbols[row].Name);
    }

    [Fact]
    public void SpinLandsTheReelsOnTheResultAndPaysIt()
    {
        Play.Start();
        int before = Play.Data.Credits;

        Program.Click("SpinButton");
        Assert.Equal(GameState.SPIN, Game.State);
        Play.Until(() => Game.State != GameState.SPIN, 5);

        SlotResult result = LastResult();
        AssertReelsShow(result);
        // The spin costs 10 credits and the win is added, so 500 credits with a 25 win leave 515.
        Assert.Equal(before - 10 + result.TotalWin, Play.Data.Credits);
        Assert.Equal(Play.Data.Credits.ToString(), GameObject.Find("txtCredits").GetComponent<GUIText>().text);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void SpinPressedWhileTurningStopsAtOnceAndAPressWithoutTheBetDoesNothing()
    {
        Play.Start();
        Program.Click("SpinButton");
        Host.Run(0.3f);
        // A second press 0.3 s into the spin goes straight to STOP, and the reels still settle on
        // the same result.
        Program.Click("SpinButton");
        Assert.Equal(GameState.STOP, Game.State);
        Play.Until(() => Game.State != GameState.STOP, 0.5f);
        AssertReelsShow(LastResult());

        // Nine credits are one short of the 10 a spin needs, so the press leaves the game IDEAL
        // and the credits unchanged.
        Play.Data.Credits = 9;
        Program.Click("SpinButton");
        Host.Run(2);
        Assert.Equal(GameState.IDEAL, Game.State);
        Assert.Equal(9, Play.Data.Credits);
    }

    /// <summary>
    /// The window is indexed [row, reel], the other way round from VisualStops.
    /// </summary>
    static string[,] Window(params string[] rows)
    {
        string[,] stops = new string[4, 5];
        for (int row = 0; row < 4; row++)
            for (int reel = 0; reel < 5; reel++)
                stops[row, reel] = rows[row].Split(' ')[reel];
        return stops;
    }

    [Fact]
    public void LinesPayTheirFirstMatchingRecordFlatOrTimesTheBetAndScattersTriggerOnTheirReelsWhereADotTakesAnySymbol()
    {
        Paytable paytable = PaytableManager.GetInstance();
        string[,] stops = Window(
            "RedPlanet RedPlanet RedPlanet RedPlanet RedPlanet",
            "RedPlanet RedPlanet RedPlanet Targets Targets",
            "Wild Wild Wild Wild Wild",
            "Ace King Queen Jack Saturn");
        int totalWin;
        System.Collections.Generic.List<Feature> features;

        var wins = PaytableManager.GenerateWinRecord(new GameParameters { LinesBet = 4, BetPerLine = 2 }, stops, out totalWin, out features);
        Assert.Equal(new[] { 1, 2, 3 }, wins.Select(w => w.LineNo));
        Assert.Equal(new[] { 5, 3, 5 }, wins.Select(w => w.HiliteLength));
        Assert.Equal(500 * 2 + 25 * 2 + 1000, totalWin);
        Assert.Empty(features);

        stops = Window(
            "Ace King Bonus Jack Saturn",
            "Bonus1 King Bonus1 Jack Saturn",
            "Bonus King Queen Jack Saturn",
            "Ace King Queen Jack Bonus");
        // A Bonus on reels 1, 3 and 5 triggers feature 1, and FeatureRowindex gives each Bonus
        // row, with -1 on the reels that have none.
        PaytableManager.GenerateWinRecord(new GameParameters { LinesBet = 4, BetPerLine = 1 }, stops, out totalWin, out features);
        Feature feature = Assert.Single(features);
        Assert.Equal(1, feature.BonusID);
        Assert.Equal(new[] { 2, -1, 0, -1, 3 }, feature.FeatureRowindex);

        // Without the last reel's Bonus, only two remain and nothing triggers.
        stops[3, 4] = "Ace";
        PaytableManager.GenerateWinRecord(new GameParameters { LinesBet = 4, BetPerLine = 1 }, stops, out totalWin, out features);
        Assert.Empty(features);

        Pattern[] patterns = paytable.ScatterPays;
        // In this temporary pattern "." matches any symbol, and King and Jack sit in row 0. The
        // finally block puts the instance's patterns back for later tests.
        paytable.ScatterPays = new[] { new Pattern { Reel1 = ".", Reel2 = "King", Reel3 = ".", Reel4 = "Jack", Reel5 = ".", BonusID = 2 } };
        try
        {
            PaytableManager.GenerateWinRecord(new GameParameters { LinesBet = 4, BetPerLine = 1 }, stops, out totalWin, out features);
            Assert.Equal(new[] { -1, 0, -1, 0, -1 }, Assert.Single(features).FeatureRowindex);
        }
        finally
        {
            paytable.ScatterPays = patterns;
        }
    }
}

public class AnticipationTests
{
    static int Hilites()
    {
        return Object.FindObjectsOfType(typeof(PackedSprite)).Count(s => s.name == "Winhilite(Clone)");
    }

    [Fact]
    public void ScattersOnTheFirstReelsAreHighlightedUntilTheNextSpin()
    {
        Play.Start();
        Play.Gaff("FS Anticipation");
        Program.Click("SpinButton");
        Play.Until(() => Game.State != GameState.SPIN, 5);
        Assert.Equal(2, Hilites());
        Assert.Contains("Audio_FSAnticipation1 plays", Play.Output.ToString());
        Assert.Contains("Audio_FSAnticipation2 plays", Play.Output.ToString());

        Play.Gaff("USHoot Anticipation");
        Program.Click("SpinButton");
        Host.Run(0.2f);
        Program.Click("SpinButton");
        Play.Until(() => Game.State != GameState.STOP, 1);
        Assert.Equal(1, Hilites());
        Assert.DoesNotContain("Audio_AlienAttackAnticipation plays", Play.Output.ToString());
    }
}
