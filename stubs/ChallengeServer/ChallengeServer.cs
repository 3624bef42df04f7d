// Stand-in for the challenge service (a game's server, not rebuilt): a plain HTTP listener on
// 127.0.0.1 that answers the game's two XML calls. POST <url>SubmitGameScore keeps the player's
// best score for the challenge it runs and answers SubmitScoreResponse with the player's rank
// (ResultCode 20001 for a challenge it does not run); POST <url>GetLeaderBoard answers
// LeaderBoardResponse with the challenge's players ranked by score (ResultCode 20001 for another
// challenge). Its URL and the challenge it runs come from device.settings (ChallengeServiceUrl,
// ChallengeTemplateID, ChallengeInstanceID); Key=Value arguments override them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;

public class ChallengeServer : IDisposable
{
    private const int MaxLeaderCount = 10;
    private readonly HttpListener listener = new HttpListener();
    private readonly string runningChallenge;
    private readonly Dictionary<string, List<Entry>> boards = new Dictionary<string, List<Entry>>();

    private class Entry
    {
        public XElement Player;
        public int Score;
        public string CasinoCode;
        public string AssetId;
    }

    public static void Main(string[] args)
    {
        Dictionary<string, string> settings = new Dictionary<string, string>();
        foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "device.settings")).Concat(args))
            if (!line.TrimStart().StartsWith("#") && line.Contains("="))
                settings[line.Substring(0, line.IndexOf('=')).Trim()] = line.Substring(line.IndexOf('=') + 1).Trim();
        using (new ChallengeServer(settings["ChallengeServiceUrl"], settings["ChallengeTemplateID"], settings["ChallengeInstanceID"]))
        {
            Console.WriteLine("challenge service stand-in at " + settings["ChallengeServiceUrl"] + ", running challenge "
                              + settings["ChallengeTemplateID"] + "/" + settings["ChallengeInstanceID"]);
            Thread.Sleep(Timeout.Infinite);
        }
    }

    /// <summary>
    /// Listens at url (which ends with /) for the challenge templateId/instanceId.
    /// </summary>
    public ChallengeServer(string url, string templateId, string instanceId)
    {
        runningChallenge = templateId + "/" + instanceId;
        listener.Prefixes.Add(url);
        listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    public void Dispose()
    {
        listener.Close();
    }

    private void Serve()
    {
        while (true)
        {
            HttpListenerContext context;
            try
            {
                context = listener.GetContext();
            }
            catch (Exception)
            {
                return;
            }
            Answer(context);
        }
    }

    private void Answer(HttpListenerContext context)
    {
        XElement reply = null;
        try
        {
            XElement request = XElement.Parse(new StreamReader(context.Request.InputStream).ReadToEnd());
            string operation = context.Request.Url.AbsolutePath;
            lock (boards)
            {
                if (context.Request.HttpMethod == "POST" && operation.EndsWith("/SubmitGameScore"))
                    reply = Submit(request);
                else if (context.Request.HttpMethod == "POST" && operation.EndsWith("/GetLeaderBoard"))
                    reply = LeaderBoard(request);
            }
            context.Response.StatusCode = reply == null ? 404 : 200;
        }
        catch (Exception)
        {
            context.Response.StatusCode = 400;
        }
        byte[] body = Encoding.UTF8.GetBytes(reply == null ? string.Empty : reply.ToString());
        context.Response.ContentType = "text/xml; charset=utf-8";
        context.Response.OutputStream.Write(body, 0, body.Length);
        context.Response.Close();
    }

    private static string Value(XElement element, string name)
    {
        XElement child = element.Element(name);
        return child == null ? string.Empty : child.Value;
    }

    private List<Entry> Board(string challenge)
    {
        List<Entry> board;
        if (!boards.TryGetValue(challenge, out board))
            boards[challenge] = board = new List<Entry>();
        return board;
    }

    private XElement Submit(XElement request)
    {
        string challenge = Value(request, "ChallengeTemplateId") + "/" + Value(request, "ChallengeInstanceId");
        XElement transaction = new XElement("TransactionId", Value(request, "TransactionId"));
        if (challenge != runningChallenge)
            return new XElement("SubmitScoreResponse",
                new XElement("ResultCode", 20001),
                new XElement("ResponseDescription", "The challenge " + challenge + " is not running"),
                transaction);

        XElement player = request.Element("Player");
        string card = Value(player, "CardNumber");
        int score = int.Parse(Value(request, "Score"));
        List<Entry> board = Board(challenge);
        Entry entry = board.FirstOrDefault(e => Value(e.Player, "CardNumber") == card);
        if (entry == null)
            board.Add(entry = new Entry { Score = int.MinValue });
        if (score >= entry.Score)
        {
            entry.Player = new XElement(player);
            entry.Score = score;
            entry.CasinoCode = Value(request, "CasinoCode");
            entry.AssetId = Value(request, "AssetId");
        }
        board.Sort((a, b) => b.Score.CompareTo(a.Score));
        return new XElement("SubmitScoreResponse",
            new XElement("ResultCode", 0),
            new XElement("ResponseDescription", "Score kept"),
            new XElement("CurrentRankInLeaderboard", board.IndexOf(entry) + 1),
            transaction,
            new XElement("Status", "Submitted"));
    }

    private XElement LeaderBoard(XElement request)
    {
        string challenge = Value(request, "challengeId") + "/" + Value(request, "instanceId");
        if (challenge != runningChallenge)
            return new XElement("LeaderBoardResponse",
                new XElement("ResultCode", 20001),
                new XElement("ResponseDescription", "The challenge " + challenge + " is not running"));
        List<Entry> leaders = Board(challenge).Take(MaxLeaderCount).ToList();
        return new XElement("LeaderBoardResponse",
            new XElement("ResultCode", 0),
            new XElement("LeaderBoard",
                new XElement("Challenge",
                    new XElement("MaxLeaderCount", MaxLeaderCount),
                    new XElement("ActualLeaderCount", leaders.Count)),
                new XElement("IndividualLeaders", leaders.Select((leader, index) =>
                    new XElement("IndividualLeader",
                        leader.Player,
                        new XElement("Rank", index + 1),
                        new XElement("Score", leader.Score),
                        new XElement("CasinoCode", leader.CasinoCode),
                        new XElement("AssetId", leader.AssetId))))));
    }
}
