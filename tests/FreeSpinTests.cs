/*
 * Exercises the free-spin feature. The gaff triggers it, the banner is clicked, and each result is
 * collected from the FreeSpins script's private field while frames run. Other tests call its
 * private GenerateWild and the free-spin paytable directly. They also check when the spin button
 * is ignored and when it stops the reels.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MayanTreasures.Paytable;
using UnityEngine;
using Xunit;

public class FreeSpinTests
{
    static object Field(object owner, string name)
    {
        // Looks up the private instance field by name on the owner's runtime type.
        return owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
    }

    static FreeSpins FreeSpinsScript()
    {
        return (FreeSpins)Object.FindObjectOfType(typeof(FreeSpins));
    }

    /// <summary>
    /// Triggers free spins, clicks the start banner, and plays them out; the results drawn.
    /// </summary>
    static List<SlotResult> PlayFreeSpins(out int before)
    {
        Play.Gaff("Free Spins");
        Program.Click("SpinButton");
        Play.Until(() => Game.State == GameState.FREESPINS, 5);
        // Credits are taken as free spins begin, before the opening award is paid.
        before = Play.Data.Credits;
        // The banner only takes a press after some time; three seconds is enough, while one second
        // is not.
        Host.Run(3);
        Program.Click("SpinButton");
        List<SlotResult> results = new List<SlotResult>();
        bool completed = false;
        Play.Until(() =>
        {
            SlotResult result = (SlotResult)Field(FreeSpinsScript(), "result");
            // The same result object is seen over many frames, so it is added once per spin.
            if (result != null && !results.Contains(result))
                results.Add(result);
            // COMPLETED is latched because the loop only stops at IDEAL, when the state may have
            // moved on.
            completed |= FreeSpins.State == FreeSpinState.COMPLETED;
            return Game.State == GameState.IDEAL;
        }, 120);
        Assert.True(completed);
        return results;
    }

    [Fact]
    public void ForcedFreeSpinsPayTheOpeningAwardAndFiveSpinsThenReturnToTheBaseGame()
    {
        Play.Start();
        // Two triggers in a row show the second works after the first has reset.
        for (int trigger = 0; trigger < 2; trigger++)
        {
            int before;
            List<SlotResult> results = PlayFreeSpins(out before);
            Assert.Equal(5, results.Count);
            // The award of 80 is paid on top of the five spins' own wins.
            Assert.Equal(before + 80 + results.Sum(r => r.TotalWin), Play.Data.Credits);
            Assert.Equal(GameState.IDEAL, Game.State);
            Assert.Empty(Host.Errors);
        }
        Program.Click("SpinButton");
        Assert.Equal(GameState.SPIN, Game.State);
    }

    [Fact]
    public void EachSpinMakesOneMoreCrystalWild()
    {
        Play.Start();
        FreeSpins freeSpins = FreeSpinsScript();
        List<string> nonWild = (List<string>)Field(freeSpins, "NonWild");
        List<string> wild = (List<string>)Field(freeSpins, "Wild");
        // Each GenerateWild call makes one more of these four names wild: counts run 1 to 4 and
        // then stay at 4 once none are left.
        nonWild.AddRange(new[] { "a", "b", "c", "d" });
        MethodInfo generateWild = typeof(FreeSpins).GetMethod("GenerateWild", BindingFlags.NonPublic | BindingFlags.Instance);
        List<int> counts = new List<int>();
        for (int spin = 0; spin < 5; spin++)
        {
            generateWild.Invoke(freeSpins, null);
            counts.Add(wild.Count);
        }
        Assert.Equal(new[] { 1, 2, 3, 4, 4 }, counts);
        Assert.Equal(new[] { "a", "b", "c", "d" }, wild.OrderBy(w => w));
    }

    [Fact]
    public void WildCrystalsStandInForTheLineSymbol()
    {
        PaytableManager.GetFSInstance();
        string[,] stops = new string[4, 5];
        string[] rows = { "B1 B1 Ace Ace Ace", "B2 King B3 Queen Jack", "Jack B4 King B1 Queen", "Queen Jack B2 King Saturn" };
        for (int row = 0; row < 4; row++)
            for (int reel = 0; reel < 5; reel++)
                stops[row, reel] = rows[row].Split(' ')[reel];
        GameParameters bet = new GameParameters { LinesBet = 4, BetPerLine = 1 };
        int totalWin;

        Assert.Empty(PaytableManager.GenerateFSWinRecord(bet, stops, null, out totalWin));
        Assert.Empty(PaytableManager.GenerateFSWinRecord(bet, stops, new List<string> { "b" }, out totalWin));
        WinRecord win = Assert.Single(PaytableManager.GenerateFSWinRecord(bet, stops, new List<string> { "a" }, out totalWin));
        Assert.Equal(1, win.LineNo);
        Assert.Equal(5, win.HiliteLength);
        Assert.Equal(150, totalWin);
    }

    [Fact]
    public void SpinPressedBeforeTheBannerIsReadyDoesNothingAndWhileTheReelsTurnStopsThemEvenAfterAPressReleasedOffIt()
    {
        Play.Start();
        Play.Gaff("Free Spins");
        Program.Click("SpinButton");
        Play.Until(() => Game.State == GameState.FREESPINS, 5);
        Host.Run(1);
        // One second after the trigger, the banner still ignores the press and the state stays
        // NONE.
        Program.Click("SpinButton");
        Host.Run(2);
        Assert.Equal(FreeSpinState.NONE, FreeSpins.State);

        Program.Click("SpinButton");
        Assert.Equal(FreeSpinState.SPINNING, FreeSpins.State);
        Host.Run(0.3f);
        // Even this off-centre press, with its second point, stops the spin, and every reel
        // returns to IDEAL.
        Host.Click(Camera.main.WorldToScreenPoint(GameObject.Find("SpinButton").transform.position + new Vector3(50, 30, 0)), new Vector2(512, 384));
        Host.Run(0.3f);
        Assert.NotEqual(FreeSpinState.SPINNING, FreeSpins.State);
        Assert.All(Object.FindObjectsOfType(typeof(FSReel)), reel => Assert.Equal(ReelState.IDEAL, ((FSReel)reel).State));

        // The next free spin starts by itself, and a press 0.3 s in stops it too.
        Play.Until(() => FreeSpins.State == FreeSpinState.SPINNING, 20);
        Host.Run(0.3f);
        Program.Click("SpinButton");
        Host.Run(0.2f);
        Assert.NotEqual(FreeSpinState.SPINNING, FreeSpins.State);
        Assert.Empty(Host.Errors);
    }
}
