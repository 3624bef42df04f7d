/*
 * Checks the gaff menu. Each choice sets forced reel stops, and GetResult turns them into the
 * outcome the label names. Choosing Free Spins before a real spin starts free spins and uses up
 * the stops.
 */
using System.Linq;
using MayanTreasures.Paytable;
using UnityEngine;
using Xunit;

public class GaffMenuTests
{
    [Fact]
    public void FreeSpinsChosenInTheMenuStartsFreeSpinsOnTheNextSpin()
    {
        Play.Start();
        Play.Gaff("Free Spins");
        Program.Click("SpinButton");
        Play.Until(() => Game.State != GameState.SPIN, 5);
        Assert.Equal(GameState.FREESPINS, Game.State);
        Assert.Null(GaffMenu.GetGaffStops());
    }

    static bool Shows(SlotResult result, int reel, string symbol)
    {
        // Rows 1 to 4 of VisualStops are the visible ones.
        return Enumerable.Range(1, 4).Any(row => result.VisualStops[reel, row] == symbol);
    }

    [Fact]
    public void EveryChoiceLandsOnItsNamedOutcome()
    {
        Play.Start();
        string[] awards = { "Red Planet", "Targets", "Fleet", "Green Ship", "Saturn", "Ace", "King", "Queen", "Jack" };
        foreach (string label in new[] { "Normal Play", "U-Shoot Bonus", "Free Spins", "Stacked Wilds", "USHoot Anticipation", "FS Anticipation" }
                                  .Concat(awards.Select(a => a + " Award")))
        {
            Play.Gaff(label);
            int[] stops = GaffMenu.GetGaffStops();
            // Clearing after each read keeps one choice's stops from reaching the next draw.
            GaffMenu.ClearGaffStops();
            if (label == "Normal Play")
            {
                Assert.Null(stops);
                continue;
            }
            SlotResult result = PaytableManager.GetResult(new GameParameters { LinesBet = 10, BetPerLine = 1, GaffStops = stops });
            // U-Shoot Bonus must trigger BonusID 1 and Free Spins BonusID 2; every other choice
            // triggers no feature.
            int[] features = result.Features.Select(f => f.BonusID).ToArray();
            if (label == "U-Shoot Bonus")
                Assert.Equal(new[] { 1 }, features);
            else if (label == "Free Spins")
                Assert.Equal(new[] { 2 }, features);
            else
                Assert.Empty(features);

            if (label == "Stacked Wilds")
                Assert.Contains(Enumerable.Range(0, 5), reel => Enumerable.Range(1, 4).All(row => result.VisualStops[reel, row] == "Wild"));
            else if (label == "USHoot Anticipation")
                Assert.True(Shows(result, 0, "Bonus"));
            else if (label == "FS Anticipation")
                Assert.True(Shows(result, 0, "Bonus1") && Shows(result, 2, "Bonus1") && !Shows(result, 4, "Bonus1") && !Shows(result, 0, "Bonus"));
            else if (label.EndsWith(" Award"))
            {
                Assert.NotEmpty(result.Wins);
                // Each win of an award starts with its symbol: the label without " Award" and its
                // spaces, e.g. "Red Planet Award" gives RedPlanet.
                Assert.All(result.Wins, win => Assert.Equal(label.Replace(" Award", "").Replace(" ", ""), win.Stops[0]));
            }
        }
    }
}
