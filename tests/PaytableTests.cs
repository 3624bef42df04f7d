/*
 * Compares the paytable's draws with the reel strips in the XML resources. A forced draw must show
 * the strip window around each stop and pay its line. Thousands of random draws must reach every
 * window of every strip, in both the base game and free spins.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using MayanTreasures.Paytable;
using Xunit;

public class PaytableTests
{
    [Fact]
    public void ForcedSpinLandsOnTheDataAndPaysItsLine()
    {
        int[] gaffStops = { 8, 29, 2, 17, 30 };
        SlotResult result = PaytableManager.GetResult(new GameParameters { LinesBet = 10, BetPerLine = 1, GaffStops = gaffStops });

        XElement[] reels = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Resources", "paytable85.xml")).Root.Element("Reels").Elements("Reel").ToArray();
        for (int reel = 0; reel < 5; reel++)
        {
            string[] strip = reels[reel].Elements("Symbol").Select(s => s.Element("Name").Value).ToArray();
            for (int row = 0; row < 6; row++)
                Assert.Equal(strip[(gaffStops[reel] - 2 + row + strip.Length) % strip.Length], result.VisualStops[reel, row]);
        }
        WinRecord win = Assert.Single(result.Wins);
        Assert.Equal(1, win.LineNo);
        Assert.Equal(new[] { "RedPlanet", "RedPlanet", "RedPlanet", "GreenShip", "Targets" }, win.Stops);
        Assert.Equal(25, result.TotalWin);
        Assert.Empty(result.Features);
    }

    /// <summary>
    /// Each draw is told apart by its six visible symbols, the window around the drawn stop.
    /// </summary>
    static string[] Windows(string paytable, int reel)
    {
        XElement strip = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Resources", paytable + ".xml")).Root.Element("Reels").Elements("Reel").ElementAt(reel);
        string[] names = strip.Elements("Symbol").Select(symbol => symbol.Element("Name").Value).ToArray();
        // Adding the length before the modulo keeps stops 0 and 1 off negative indices.
        return names.Select((name, stop) => string.Join(" ", Enumerable.Range(stop - 2, 6).Select(row => names[(row + names.Length) % names.Length]))).ToArray();
    }

    [Fact]
    public void EveryStopOfEachStripIsDrawnInTheBaseGameAndTheFreeSpins()
    {
        GameParameters bet = new GameParameters { LinesBet = 10, BetPerLine = 1 };
        SlotResult[] baseSpins = Enumerable.Range(0, 2000).Select(spin => PaytableManager.GetResult(bet)).ToArray();
        SlotResult[] freeSpins = Enumerable.Range(0, 2000).Select(spin => PaytableManager.GetFSResult(bet, null)).ToArray();
        for (int reel = 0; reel < 5; reel++)
        {
            // Only distinct windows are compared, so repeated windows on a strip still match; the
            // check relies on 2000 draws reaching all of them.
            Assert.Equal(Windows("paytable85", reel).Distinct().OrderBy(w => w), baseSpins.Select(r => string.Join(" ", Enumerable.Range(0, 6).Select(row => r.VisualStops[reel, row]))).Distinct().OrderBy(w => w));
            Assert.Equal(Windows("FSPaytable", reel).Distinct().OrderBy(w => w), freeSpins.Select(r => string.Join(" ", Enumerable.Range(0, 6).Select(row => r.VisualStops[reel, row]))).Distinct().OrderBy(w => w));
        }
    }
}
