/*
 * Shows a leader board while the game is in its help state. Update notices that state, rebuilds
 * the text objects through Start if they are gone, and sends one XML request per visit. The
 * WaitForRequest coroutine waits for the reply, turns it into a LeaderBoardResponse and hands it
 * to PopulateLeaderBoard, which fills a grid of 10 rows by 3 columns. LeaderBoardRequestSent stops
 * Update from sending again until ClearLeaderBoard resets it and destroys the grid and the status
 * text; the next visit to help then builds them again.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

using MayanTreasures.Paytable;

public class FetchLeaderBoard : MonoBehaviour
{
    private GetLeaderBoard _getLeaderBoard;
    /// <summary>
    /// Last parsed reply. The catch in WaitForRequest sets it to null after a failed parse, so a
    /// board from an earlier reply is never redrawn.
    /// </summary>
    private LeaderBoardResponse _leaderBoardResponse;

    /// <summary>
    /// Set when a request goes out and cleared only by ClearLeaderBoard, so Update sends one
    /// request per visit to the help state.
    /// </summary>
    private bool LeaderBoardRequestSent;
    /// <summary>
    /// Indexed [row, column]: 10 rows, and 3 columns holding rank, nickname and score.
    /// </summary>
    private GameObject[,] LeaderBoardText;

    private int tryCount;

    /// <summary>
    /// Status text that shows the fetching message or an error, and is emptied once rows are drawn.
    /// </summary>
    private GameObject FetchingLeaderBoard;

    private bool leaderBoardCleared = true;

	// Use this for initialization
	void Start ()
    {
        // Update also calls Start after ClearLeaderBoard has destroyed the status text, so each
        // call builds a fresh status text and a fresh grid.
        FetchingLeaderBoard = (GameObject)Instantiate(Resources.Load("LeaderBoardText"), new Vector3(-282, 80, -10), Quaternion.identity);
        tryCount = 0;
       
        LeaderBoardText = new GameObject[10, 3];

        // Columns sit at x -675, -300 and 75, and each row is 30 units below the one before it, so
        // row 0 is at y 155 and row 9 at y -115.
        for (int a = 0; a < 10; ++a)
        {
            for (int b = 0; b < 3; ++b)
            {
                if (b == 0)
                {
                    LeaderBoardText[a, b] = (GameObject)Instantiate(Resources.Load("LeaderBoardText"), new Vector3(-675, 155 - a * 30, -5), Quaternion.identity);
                    LeaderBoardText[a, b].GetComponent<SpriteText>().Text = string.Empty;
                }
                else if (b == 1)
                {
                    LeaderBoardText[a, b] = (GameObject)Instantiate(Resources.Load("LeaderBoardText"), new Vector3(-300, 155 - a * 30, -5), Quaternion.identity);
                    LeaderBoardText[a, b].GetComponent<SpriteText>().Text = string.Empty;
                }
                else if (b == 2)
                {
                    LeaderBoardText[a, b] = (GameObject)Instantiate(Resources.Load("LeaderBoardText"), new Vector3(75, 155 - a * 30, -5), Quaternion.identity);
                    LeaderBoardText[a, b].GetComponent<SpriteText>().Text = string.Empty;
                }
            }
        }

		
	}

    private IEnumerator WaitForRequest(WWW www)
    {
        // Yielding the WWW suspends the coroutine until the download finishes, whether or not it
        // fails.
        yield return www;

        // check for errors
        if (string.IsNullOrEmpty(www.error))
        {
            // An empty error string means the transfer succeeded, so the body is parsed as XML.
            var leaderBoard = www.text;

            try
            {
                using (TextReader reader = new StringReader(leaderBoard))
                {
                   XmlSerializer serializer = new XmlSerializer(typeof(LeaderBoardResponse));

                   _leaderBoardResponse = serializer.Deserialize(reader) as LeaderBoardResponse;
                }
            }
            catch
            {
                // Any exception from parsing lands here. Clearing the field keeps the check below
                // from drawing an older reply.
                _leaderBoardResponse = null;
                FetchingLeaderBoard.GetComponent<SpriteText>().Text = " Sorry Couldn't Fetch Leader Board : Network Issue";
            }

            // This also runs after a parse failure, when no reply is kept, so nothing is drawn.
            if(_leaderBoardResponse != null && _leaderBoardResponse.ResultCode == 0)
            {
                PopulateLeaderBoard();
            }
        }
        else
        {
            // A transfer error only changes the status text, and the grid stays empty.
            FetchingLeaderBoard.GetComponent<SpriteText>().Text = " Network Error"; 
        }    
    }

	/// <summary>
	/// Fills the grid from _leaderBoardResponse, which must not be null. The first
	/// min(ActualLeaderCount, 10) rows get each leader's rank, nickname and score. When fewer than
	/// 10 leaders exist, the rows after them are padded with placeholder ranks up to
	/// MaxLeaderCount.
	/// </summary>
	void PopulateLeaderBoard()
    {
        int leaderCount = 10;
        int a, b;
        int remainingRank = 0;
        

        // The status text is emptied before the state check. A reply that arrives after help has
        // been left clears the message but draws no rows.
        FetchingLeaderBoard.GetComponent<SpriteText>().Text = string.Empty;

        if (Game.State != GameState.HELP)
        {
            return;
        }

        // leaderCount is capped at 10 to match the grid, and IndividualLeaders must hold at least
        // that many entries.
        if (_leaderBoardResponse.LeaderBoard.Challenge.ActualLeaderCount < 10)
        {
            leaderCount = _leaderBoardResponse.LeaderBoard.Challenge.ActualLeaderCount;
        }

        for (a = 0; a < leaderCount; a++)
        {
            Color col = Color.white;
            // The player's EmailID from the Android class is compared with each leader's
            // CardNumber. A match turns the whole row red and adds " (You)" to the nickname.
            using (AndroidJavaClass playerClass = new AndroidJavaClass("com.syviro.core.GameScreenActivity"))
            {
                if (_leaderBoardResponse.LeaderBoard.IndividualLeaders[a].Player.CardNumber == playerClass.GetStatic<string>("EmailID"))
                {
                    col = Color.red;
                }

                for (b = 0; b < 3; b++)
                {
                    if (b == 0)
                    {
                        LeaderBoardText[a, b].GetComponent<SpriteText>().color = col;
                        LeaderBoardText[a, b].GetComponent<SpriteText>().Text = _leaderBoardResponse.LeaderBoard.IndividualLeaders[a].Rank.ToString();
                    }
                    else if (b == 1)
                    {
                        LeaderBoardText[a, b].GetComponent<SpriteText>().color = col;
                        if (_leaderBoardResponse.LeaderBoard.IndividualLeaders[a].Player.CardNumber == playerClass.GetStatic<string>("EmailID"))
                        {
                            LeaderBoardText[a, b].GetComponent<SpriteText>().Text = _leaderBoardResponse.LeaderBoard.IndividualLeaders[a].Player.NickName.ToString() + " (You)";
                        }
                        else
                        {
                            LeaderBoardText[a, b].GetComponent<SpriteText>().Text = _leaderBoardResponse.LeaderBoard.IndividualLeaders[a].Player.NickName.ToString();
                        }
                    }
                    else if (b == 2)
                    {
                        LeaderBoardText[a, b].GetComponent<SpriteText>().color = col;
                        LeaderBoardText[a, b].GetComponent<SpriteText>().Text = _leaderBoardResponse.LeaderBoard.IndividualLeaders[a].Score.ToString();
                    }
                }
            }
        }

        // After the loop a equals leaderCount, so a - 1 is the last drawn leader, and
        // remainingRank starts as that leader's rank.
        if (leaderCount == 0)
        {
            remainingRank = 0;
        }
        else
        {
            remainingRank = _leaderBoardResponse.LeaderBoard.IndividualLeaders[a - 1].Rank;
        }


        // Padding happens only when the last shown rank is below MaxLeaderCount and there are
        // fewer than 10 leaders. Example: ActualLeaderCount 3, last rank 3 and MaxLeaderCount 5
        // give remainingRank 2, so rows 3 and 4 show 4 and 5 with dashes.
        if (remainingRank < _leaderBoardResponse.LeaderBoard.Challenge.MaxLeaderCount && _leaderBoardResponse.LeaderBoard.Challenge.ActualLeaderCount < 10)
        {
            remainingRank = _leaderBoardResponse.LeaderBoard.Challenge.MaxLeaderCount - remainingRank;

            // The cap keeps the padding inside the 10-row grid. Example: no leaders and
            // MaxLeaderCount 15 give 15, which is cut to 10, so every row shows ranks 1 to 10 with
            // dashes.
            if (remainingRank + _leaderBoardResponse.LeaderBoard.Challenge.ActualLeaderCount > 10)
            {
                remainingRank = 10 - _leaderBoardResponse.LeaderBoard.Challenge.ActualLeaderCount;
            }
			
			if(leaderCount == 0)
			{
				a = 0;
			}
            for (int c = a; c < _leaderBoardResponse.LeaderBoard.Challenge.ActualLeaderCount + remainingRank; c++)
            {
                for (int d = 0; d < 3; d++ )
                {
                    if (d == 0)
                    {
                        // The rank column shows c + 1, the row's position, not a rank taken from
                        // the reply.
                        LeaderBoardText[c, d].GetComponent<SpriteText>().Text = (c + 1).ToString();
                    }
                    else if (d == 1)
                    {
                        LeaderBoardText[c, d].GetComponent<SpriteText>().Text = "--";
                    }
                    else if (d == 2)
                    {
                        LeaderBoardText[c, d].GetComponent<SpriteText>().Text = "--";
                    }
                }
            }
        }
	}

    /// <summary>
    /// Resets the request flag so that Update sends a new request the next time it sees the help
    /// state. It also destroys the status text and all 30 grid objects.
    /// </summary>
    public void ClearLeaderBoard()
    {
        leaderBoardCleared = true;
        LeaderBoardRequestSent = false;
        // The request's coroutine is started by name, so this stops a reply still in flight from
        // reaching the text objects destroyed below.
        StopCoroutine("WaitForRequest");
        // This destroys the status text and rows; the next visit to help builds them again.
        DestroyImmediate(FetchingLeaderBoard.gameObject);
        for (int a = 0; a < 10; a++)
        {
            for (int b = 0; b < 3; b++)
            {
                // Text is emptied before Destroy, which only takes effect at the end of the frame,
                // so the rows disappear from view at once.
                LeaderBoardText[a, b].GetComponent<SpriteText>().Text = string.Empty;
                Destroy(LeaderBoardText[a, b]);
            }
        }
    }

	// Update is called once per frame
	void Update ()
    {
        // Runs every frame, but the flag lets this block run only once per visit to help.
        if (Game.State == GameState.HELP && !LeaderBoardRequestSent)
        {
            // A destroyed Unity object compares equal to null, so this rebuilds everything after
            // ClearLeaderBoard.
            if (FetchingLeaderBoard == null)
                Start();
            LeaderBoardRequestSent = true;
            leaderBoardCleared = false;
            _getLeaderBoard = new GetLeaderBoard();

            string challengeServiceUrlString;
            using (AndroidJavaClass player = new AndroidJavaClass("com.syviro.core.GameScreenActivity"))
            {
                int challengeTemplateID;
                int challengeInstanceID;

                // A missing or non-numeric ID leaves the value at 0, because TryParse writes 0
                // when it fails.
                int.TryParse(player.GetStatic<string>("ChallengeTemplateID"), out challengeTemplateID);
                int.TryParse(player.GetStatic<string>("ChallengeInstanceID"), out challengeInstanceID);
                _getLeaderBoard.casinoCode = player.GetStatic<string>("CasinoCode");
                _getLeaderBoard.challengeId = challengeTemplateID;
                _getLeaderBoard.instanceId = challengeInstanceID;
                // The endpoint name is added straight to the configured base URL, with no
                // separator added.
                challengeServiceUrlString = player.GetStatic<string>("ChallengeServiceUrl") + "GetLeaderBoard";
            }

            StringWriter stringWriter = new StringWriter();
            UTF8Encoding utf8Encoding = new UTF8Encoding();

            var dict = new Hashtable();

            // An empty namespace list stops the serializer from adding the xsi and xsd namespace
            // attributes to the root element.
            var ns = new XmlSerializerNamespaces(new[] { XmlQualifiedName.Empty });
            var settings = new XmlWriterSettings
            {
                Indent = true,                              // \r\n requires this.
                OmitXmlDeclaration = true,                  // Just another way to remove the <?xml version="1.0" encoding="utf-8"?> line from the written data
            };

            using (XmlWriter writer = XmlWriter.Create(stringWriter, settings))
            {
                XmlSerializer xmlSerializer = new XmlSerializer(_getLeaderBoard.GetType());
                xmlSerializer.Serialize(writer, _getLeaderBoard, ns);
            }

            dict.Add("Content-Type", "text/xml;charset=\"utf-8\"");

            // Giving WWW a body makes it send a POST. The XML is encoded as UTF-8 bytes to match
            // the header.
            var www = new WWW(challengeServiceUrlString, utf8Encoding.GetBytes(stringWriter.ToString().ToCharArray()), dict);
            // Starting the coroutine by name is what lets ClearLeaderBoard stop it by the same
            // name.
            StartCoroutine("WaitForRequest", www);

            FetchingLeaderBoard.GetComponent<SpriteText>().characterSize = 50;
            FetchingLeaderBoard.GetComponent<SpriteText>().Text = "Fetching Leader Board  !!! ";
			
			
		}
		
	}
}
