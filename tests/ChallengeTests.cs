/*
 * Plays the U-Shoot bonus against a local challenge server and checks the leaderboard. A submitted
 * score shows as the player's red row, and the help screen lists ten ranked rows with dashes for
 * empty ranks. A failed submit shows its error, and after it pickem follows. Each server binds to
 * a port found free just before.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using UnityEngine;
using Xunit;

public class ChallengeTests
{
    static int FreePort()
    {
        // Port 0 lets the OS choose a free port; the probe is stopped so the server can bind it.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    static SpriteText[] Texts()
    {
        // Board rows are clones of one text prefab, so they are picked out by that clone name.
        return UnityEngine.Object.FindObjectsOfType(typeof(SpriteText)).Cast<SpriteText>().Where(t => t.name == "LeaderBoardText(Clone)").ToArray();
    }

    static bool Showing(string text)
    {
        return Texts().Any(t => t.Text == text);
    }

    /// <summary>
    /// A forced U-Shoot bonus played to its score board, then on until the condition holds.
    /// </summary>
    static void BonusUntil(Func<bool> condition)
    {
        Play.Gaff("U-Shoot Bonus");
        Program.Click("SpinButton");
        // The bonus gets up to 80 s of game time to reach its score board, and the condition gets
        // 25 s more.
        Play.Until(() => Features.State == Features.TotalBlastBonusState.LEADERBOARDDISPLAY_A, 80);
        Play.Until(condition, 25);
    }

    [Fact]
    public void TheBonusScoreIsSubmittedAndShownOnTheBoardAsYoursBeforePickem()
    {
        string url = "http://127.0.0.1:" + FreePort() + "/";
        using (new ChallengeServer(url, "7", "3"))
        {
            Play.Start("ChallengeServiceUrl=" + url);
            BonusUntil(() => Showing("Ace1 (You)"));
            // The player's row is red; sorted by x it reads rank, name with "(You)", and the bonus
            // skill score.
            SpriteText[] row = Texts().Where(t => t.color == Color.red).OrderBy(t => t.transform.position.x).ToArray();
            Assert.Equal(new[] { "1", "Ace1 (You)", Features.TotalBonusSkillScore.ToString() }, row.Select(t => t.Text));
            Play.Until(() => Features.State == Features.TotalBlastBonusState.PICKEM, 10);
            // Reaching pickem destroys the board along with all its texts.
            Assert.True(Features.LeaderBoardisDestroyed);
            Assert.Empty(Texts());
        }
    }

    static void Submit(string url, string card, string nickName, int score)
    {
        // The ids 7 and 3 match the server's challenge; any non-success status throws.
        string request = "<SubmitScoreRequest><ChallengeTemplateId>7</ChallengeTemplateId><ChallengeInstanceId>3</ChallengeInstanceId>"
                         + "<Player><CardNumber>" + card + "</CardNumber><NickName>" + nickName + "</NickName></Player>"
                         + "<Score>" + score + "</Score><TransactionId>t</TransactionId></SubmitScoreRequest>";
        using (HttpClient client = new HttpClient())
            client.PostAsync(url + "SubmitGameScore", new StringContent(request, Encoding.UTF8, "text/xml")).Result.EnsureSuccessStatusCode();
    }

    [Fact]
    public void TheHelpScreenFillsTheBoardWithPlaceholderRowsAndClearsItEachVisit()
    {
        string url = "http://127.0.0.1:" + FreePort() + "/";
        using (new ChallengeServer(url, "7", "3"))
        {
            Submit(url, "player1@example.com", "Ace1", 300);
            Submit(url, "other@example.com", "Rival", 900);
            Play.Start("ChallengeServiceUrl=" + url);
            for (int visit = 0; visit < 2; visit++)
            {
                Program.Click("PaysBtn");
                Assert.Equal(GameState.HELP, Game.State);
                Host.Run(1);
                // Sorting top to bottom, then left to right, gives triples of rank, name and
                // score. The first nine entries are two seeded rows and an empty third, and rank
                // 10 starts at index 27.
                string[] rows = Texts().Where(t => t.Text.Length > 0).OrderByDescending(t => t.transform.position.y).ThenBy(t => t.transform.position.x).Select(t => t.Text).ToArray();
                Assert.Equal(new[] { "1", "Rival", "900", "2", "Ace1 (You)", "300", "3", "--", "--" }, rows.Take(9));
                Assert.Equal(new[] { "10", "--", "--" }, rows.Skip(27));

                Program.Click("CloseButton");
                Host.Frame();
                // The second visit shows the board is rebuilt rather than added to.
                Assert.Equal(GameState.IDEAL, Game.State);
                Assert.Empty(Texts());
            }
        }
    }

    [Fact]
    public void WithTheServiceDownOrTheChallengeNotRunningTheErrorShowsAndPickemFollows()
    {
        // No server listens on this port, so the submit fails as a network issue.
        Play.Start("ChallengeServiceUrl=http://127.0.0.1:" + FreePort() + "/");
        BonusUntil(() => Showing(" Sorry your score cannot be submitted : Network Issue "));
        Play.Until(() => Showing(" Network Error"), 15);
        Play.Until(() => Features.State == Features.TotalBlastBonusState.PICKEM, 10);

        string url = "http://127.0.0.1:" + FreePort() + "/";
        using (new ChallengeServer(url, "7", "3"))
        {
            // Instance 99 differs from the server's 3, so the challenge is reported as not
            // running.
            Play.Start("ChallengeServiceUrl=" + url, "ChallengeInstanceID=99");
            BonusUntil(() => Showing(" Sorry your score cannot be submitted : The Challenge is not running at present "));
            Play.Until(() => Features.State == Features.TotalBlastBonusState.PICKEM, 20);
        }
    }
}
