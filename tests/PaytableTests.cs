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
}
