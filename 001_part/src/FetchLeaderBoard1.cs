/*
 * Fetches a leader board once, shows it, and then removes itself. Start builds a status text and a
 * grid of 10 rows by 3 columns, serializes a GetLeaderBoard request to XML and posts it.
 * WaitForRequest waits for the reply and passes one that parsed with ResultCode 0 to
 * PopulateLeaderBoard. Whether rows are drawn or an error is shown, the reply path sets
 * LeaderBoardPopulated. Update then counts a little over four seconds, destroys the text objects,
 * sets Features.LeaderBoardisDestroyed and destroys this component's own game object.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

using MayanTreasures.Paytable;

public class FetchLeaderBoard1 : MonoBehaviour
{
	private GetLeaderBoard _getLeaderBoard;
    private LeaderBoardResponse _leaderBoardResponse;

    private GameObject[,] LeaderBoardText;
    private GameObject FetchingLeaderBoard;

    /// <summary>
    /// Set on the success path and on every error path, so the board closes itself either way.
    /// </summary>
    private bool LeaderBoardPopulated;
    /// <summary>
    /// Seconds since LeaderBoardPopulated was set, summed from Time.deltaTime.
    /// </summary>
    private float LeaderBoardShowTime;

	// Use this for initialization
	void Start ()
    {
        LeaderBoardShowTime = 0;
        LeaderBoardPopulated = false;
        // The status text shows the fetching message, then either an error or nothing.
        FetchingLeaderBoard = (GameObject)Instantiate(Resources.Load("LeaderBoardText"), new Vector3(-282, 80, -10), Quaternion.identity);        
       
        LeaderBoardText = new GameObject[10, 3];

        // Columns sit at x -675, -300 and 75. Rows step down 30 units from y 155, so row 9 is at y
        // -115.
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

		
		// The request is sent straight from Start, which Unity runs once per component, so each
		// instance makes one request.
		_getLeaderBoard = new GetLeaderBoard();

        string challengeServiceUrlString;

		using(AndroidJavaClass activityinfo = new AndroidJavaClass("com.syviro.core.GameScreenActivity"))
        {
            int challengeTemplateID;
            int challengeInstanceID;

            // A missing or non-numeric ID leaves the value at 0, because TryParse writes 0 when it
            // fails.
            int.TryParse(activityinfo.GetStatic<string>("ChallengeTemplateID"), out challengeTemplateID);
            int.TryParse(activityinfo.GetStatic<string>("ChallengeInstanceID"), out challengeInstanceID);
            _getLeaderBoard.casinoCode = activityinfo.GetStatic<string>("CasinoCode");
            _getLeaderBoard.challengeId = challengeTemplateID;
            _getLeaderBoard.instanceId = challengeInstanceID;
            // The endpoint name is added straight to the configured base URL, with no separator
            // added.
            challengeServiceUrlString = activityinfo.GetStatic<string>("ChallengeServiceUrl") + "GetLeaderBoard";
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

        // Giving WWW a body makes it send a POST. The XML is encoded as UTF-8 bytes to match the
        // header.
        var www = new WWW(challengeServiceUrlString, utf8Encoding.GetBytes(stringWriter.ToString().ToCharArray()), dict);
        StartCoroutine(WaitForRequest(www));

        FetchingLeaderBoard.GetComponent<SpriteText>().characterSize = 50;
        FetchingLeaderBoard.GetComponent<SpriteText>().Text = "Fetching Leader Board  !!! ";
		
	}

    private IEnumerator WaitForRequest(WWW www)
    {
        // Yielding the WWW suspends the coroutine until the download finishes, whether or not it
        // fails.
        yield return www;

        // check for errors
        if (string.IsNullOrEmpty(www.error))
        {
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
                // On this instance's only request the field is still null here, so the check below
                // takes the else branch as well.
                FetchingLeaderBoard.GetComponent<SpriteText>().Text = " Sorry couldn't fetch LeaderBoard : Network Issue ";
                LeaderBoardPopulated = true;
            }

            // This still runs when deserialization threw. Only a reply that parsed and has
            // ResultCode 0 is drawn; any other reply starts the same timed close.
            if(_leaderBoardResponse != null && _leaderBoardResponse.ResultCode == 0)
            {
                PopulateLeaderBoard();
            }
            else
            {
                LeaderBoardPopulated = true;
            }
        }
        else
        {
            // The error text stays on screen through the countdown, until Update destroys
            // everything.
            FetchingLeaderBoard.GetComponent<SpriteText>().Text = " Network Error";
            LeaderBoardPopulated = true;
            Debug.Log("WWW Error: " + www.error);
        }    
    }

	/// <summary>
	/// Fills the grid from _leaderBoardResponse, which must not be null. Up to 10 leaders get their
	/// rank, nickname and score. When fewer than 10 exist, the rows after them are padded with
	/// placeholder ranks up to MaxLeaderCount.
	/// </summary>
	void PopulateLeaderBoard()
    {
        int leaderCount = 10;
        int a, b;
        int remainingRank = 0;
        FetchingLeaderBoard.GetComponent<SpriteText>().Text = string.Empty;
        // The status text is destroyed before drawing, which is why Update checks it for null
        // before destroying it.
        Destroy(FetchingLeaderBoard.gameObject);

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

        if (leaderCount == 0)
        {
            remainingRank = 0;
        }
        else
        {
            // After the loop a equals leaderCount, so a - 1 is the last drawn leader, whose rank
            // becomes the starting point.
            remainingRank = _leaderBoardResponse.LeaderBoard.IndividualLeaders[a - 1].Rank;
        }

        // Padding happens only below MaxLeaderCount and with fewer than 10 leaders. Example: 3
        // leaders, last rank 3 and MaxLeaderCount 5 give remainingRank 2, so rows 3 and 4 show 4
        // and 5 with dashes.
        if (remainingRank < _leaderBoardResponse.LeaderBoard.Challenge.MaxLeaderCount && _leaderBoardResponse.LeaderBoard.Challenge.ActualLeaderCount < 10)
        {
            remainingRank = _leaderBoardResponse.LeaderBoard.Challenge.MaxLeaderCount - remainingRank;

            // The cap keeps the padding inside the 10-row grid. Example: no leaders and
            // MaxLeaderCount 15 give 15, cut to 10, so rows 0 to 9 show ranks 1 to 10.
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
        // Set once the rows are drawn, which starts the countdown in Update.
        LeaderBoardPopulated = true;
	}

    void Update()
    {
        if (LeaderBoardPopulated)
        {
            // Time is added while the total is at most 4. Example: at 0.5 s per frame, the total
            // reaches 4.0 after eight frames, still adds to 4.5, and the next frame tears the
            // board down.
            if (LeaderBoardShowTime <= 4)
            {
                LeaderBoardShowTime += Time.deltaTime;
            }
            else
            {
                StopCoroutine("WaitForRequest");
                // Unity treats the status text already destroyed in PopulateLeaderBoard as null,
                // so it is destroyed here only after an error.
                if (FetchingLeaderBoard != null && FetchingLeaderBoard.gameObject != null)
                {
                    Destroy(FetchingLeaderBoard.gameObject);
                }
                for (int a = 0; a < 10; a++)
                {
                    for (int b = 0; b < 3; b++)
                    {
                        // Text is emptied before Destroy, which only takes effect at the end of
                        // the frame, so the rows disappear from view at once.
                        LeaderBoardText[a, b].GetComponent<SpriteText>().Text = string.Empty;
                        Destroy(LeaderBoardText[a, b].gameObject);
                    }
                }
                // The shared Features flag is set before this component's game object is destroyed
                // at the end of the frame.
                Features.LeaderBoardisDestroyed = true;
                Destroy(gameObject);
            }
        }
    }
}
