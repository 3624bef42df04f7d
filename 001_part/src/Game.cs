using System.Collections.Generic;
using UnityEngine;
using MayanTreasures.Paytable;

/// <summary>
/// The base game. A spin takes the bet, draws its result from paytable85, lands the five reels on
/// it one by one, pays the line wins into the credits and starts the feature a scatter triggers:
/// BonusID 1 the U-Shoot bonus (BONUS), BonusID 2 the free spins (FREESPINS). The reels send the
/// scatter anticipation messages below as they stop.
/// </summary>
public class Game : MonoBehaviour
{
    private static GameState state = GameState.IDEAL;
    public static GameState State
    {
        get { return state; }
        set { state = value; }
    }

    /// <summary>
    /// The base reels' parent, which Features and FreeSpins slide away.
    /// </summary>
    public static GameObject BaseGameBG;
    public static GameObject FreeSpinReelBkg;

    /// <summary>
    /// Set at each spin from the symbols reels 1 and 3 will land on.
    /// </summary>
    public static bool BonusPresentOnFirstReel;
    public static bool Bonus1PresentOnFirstReel;
    public static bool Bonus1PresentOnThirdReel;

    GameData gameData;
    Reel[] reels;
    iDeck iDeck;
    BigWin bigWin;
    SlotResult result;
    int currentStopReelCounter = 1;

    GUIText txtCredits;
    GUIText txtWinCredits;
    GUIText txtGamePays;
    GUIText txtLinePays;

    GameObject firstReelHilite;
    List<GameObject> hilites = new List<GameObject>();

    void Start()
    {
        State = GameState.IDEAL;
        AudioManager.Init();
        BaseGameBG = GameObject.Find("BaseGameBG");
        FreeSpinReelBkg = GameObject.Find("FreeSpinReelBkg");
        gameData = GetComponent<GameData>();
        iDeck = (iDeck)FindObjectOfType(typeof(iDeck));
        bigWin = (BigWin)FindObjectOfType(typeof(BigWin));
        reels = new Reel[5];
        foreach (Reel reel in FindObjectsOfType(typeof(Reel)))
            reels[reel.ReelNumber - 1] = reel;

        txtCredits = GameObject.Find("txtCredits").GetComponent<GUIText>();
        txtWinCredits = GameObject.Find("txtWinCredits").GetComponent<GUIText>();
        txtGamePays = GameObject.Find("GamePaysText").GetComponent<GUIText>();
        txtLinePays = GameObject.Find("LinePaysText").GetComponent<GUIText>();

        // A challenge runs when the activity names a template and an instance.
        using (AndroidJavaClass gameScreenActivity = new AndroidJavaClass("com.syviro.core.GameScreenActivity"))
        {
            int challengeTemplateId;
            int challengeInstanceId;
            int.TryParse(gameScreenActivity.GetStatic<string>("ChallengeTemplateID"), out challengeTemplateId);
            int.TryParse(gameScreenActivity.GetStatic<string>("ChallengeInstanceID"), out challengeInstanceId);
            GameConstants.IsChallengeAvailable = challengeTemplateId != 0 && challengeInstanceId != 0;
        }
        txtCredits.text = gameData.Credits.ToString();
    }

    /// <summary>
    /// Starts a spin in IDEAL when the credits cover the bet; otherwise nothing happens.
    /// </summary>
    public void Spin()
    {
        int bet = gameData.BetPerLine * gameData.NoOfLines;
        if (State != GameState.IDEAL || gameData.Credits < bet)
            return;

        ClearHilites();
        gameData.Credits -= bet;
        txtCredits.text = gameData.Credits.ToString();
        txtWinCredits.text = string.Empty;
        txtGamePays.text = string.Empty;
        txtLinePays.text = string.Empty;
        State = GameState.SPIN;
        AudioManager.PlaySpinClickSound();
        AudioManager.PlayReelSpinSound();

        result = PaytableManager.GetResult(new GameParameters()
                                {
                                    LinesBet = gameData.NoOfLines,
                                    BetPerLine = gameData.BetPerLine,
                                    GaffStops = GaffMenu.GetGaffStops()
                                });
        GaffMenu.ClearGaffStops();

        // Rows 1..4 of VisualStops are the four rows each reel lands on, as in FreeSpins.
        for (int reelIndex = 0; reelIndex < 5; reelIndex++)
        {
            string[] reelstops = new string[4];
            for (int ctr = 0; ctr < 4; ctr++)
            {
                reelstops[ctr] = result.VisualStops[reelIndex, ctr + 1];
            }
            reels[reelIndex].StopSymbols = reelstops;
        }
        BonusPresentOnFirstReel = System.Array.IndexOf(reels[0].StopSymbols, "Bonus") >= 0;
        Bonus1PresentOnFirstReel = System.Array.IndexOf(reels[0].StopSymbols, "Bonus1") >= 0;
        Bonus1PresentOnThirdReel = System.Array.IndexOf(reels[2].StopSymbols, "Bonus1") >= 0;

        foreach (Reel reel in reels)
        {
            reel.Spin();
        }
        InvokeRepeating("StopReels", 1.5f, 0.32f);
    }

    /// <summary>
    /// Spin pressed while the reels turn: the ones still turning stop at once.
    /// </summary>
    public void StopSpin()
    {
        if (State != GameState.SPIN)
            return;
        State = GameState.STOP;
        CancelInvoke("StopReels");
        foreach (Reel reel in reels)
        {
            reel.Stop();
        }
        currentStopReelCounter = 6;
        InvokeRepeating("StopReels", 0.1f, 0.1f);
    }

    /// <summary>
    /// Each call stops the next reel, left to right; the call after the fifth pays the spin.
    /// </summary>
    void StopReels()
    {
        if (currentStopReelCounter >= 6)
        {
            currentStopReelCounter = 1;
            CancelInvoke("StopReels");
            AudioManager.StopReelSpinSound();
            PaySpin();
        }
        else
        {
            reels[currentStopReelCounter - 1].Stop();
            AudioManager.PlayReelStopSound();
            currentStopReelCounter++;
        }
    }

    void PaySpin()
    {
        int bet = gameData.BetPerLine * gameData.NoOfLines;
        gameData.Credits += result.TotalWin;
        txtCredits.text = gameData.Credits.ToString();
        if (result.TotalWin > 0)
        {
            txtWinCredits.text = result.TotalWin.ToString();
            txtGamePays.text = "Game Pays " + result.TotalWin;
            List<string> linePays = new List<string>();
            bool fiveOfAKind = false;
            foreach (WinRecord winRecord in result.Wins)
            {
                linePays.Add("Line " + winRecord.LineNo + " Pays " + winRecord.Win);
                fiveOfAKind |= winRecord.HiliteLength == 5;
            }
            txtLinePays.text = string.Join("\n", linePays.ToArray());
            AudioManager.PlayWinCelebrationSound();
            if (fiveOfAKind)
                AudioManager.PlayFiveofaKindSound();
            if (result.TotalWin >= 10 * bet)
            {
                bigWin.gameObject.active = true;
                bigWin.StartGrowth();
                AudioManager.PlayBigWinSound();
            }
        }

        State = GameState.IDEAL;
        foreach (Feature feature in result.Features)
        {
            if (feature.BonusID == 1)
            {
                State = GameState.BONUS;
                AudioManager.PlayBonusBackGroundSound();
            }
            else if (feature.BonusID == 2)
            {
                FreeSpinReelBkg.SetActiveRecursively(true);
                State = GameState.FREESPINS;
                AudioManager.PlayFreeSpinActivatedSound();
            }
        }
        iDeck.EnableDisableButtons();
    }

    #region Scatter anticipation, sent by Reel as each reel stops
    void AnimateBonusWinHilite()
    {
        AnimateBonusWinHiliteStop();
        AudioManager.PlayAlienAttackAnticipation();
    }

    void AnimateBonusWinHilite1()
    {
        AnimateBonusWinHilite1Stop();
        AudioManager.playFSAnticipation1Sound();
    }

    void AnimateBonusWinHilite2()
    {
        AnimateBonusWinHilite2Stop();
        AudioManager.playFSAnticipation2Sound();
    }

    void AnimateBonusWinHiliteStop()
    {
        firstReelHilite = HiliteScatter(0, "Bonus");
    }

    void AnimateBonusWinHilite1Stop()
    {
        firstReelHilite = HiliteScatter(0, "Bonus1");
    }

    void AnimateBonusWinHilite2Stop()
    {
        HiliteScatter(2, "Bonus1");
    }

    void destroyfirstReelAnticipation()
    {
        Destroy(firstReelHilite);
    }

    /// <summary>
    /// Puts a highlight over the scatter symbol on the given reel, in front of it.
    /// </summary>
    GameObject HiliteScatter(int reelIndex, string scatter)
    {
        foreach (Symbol symbol in reels[reelIndex].Symbols)
        {
            if (symbol.Name == scatter)
            {
                Vector3 position = symbol.SymbolObject.transform.position;
                GameObject hilite = (GameObject)Instantiate(Resources.Load("Winhilite"), new Vector3(position.x, position.y, position.z - 2), Quaternion.identity);
                hilite.transform.parent = BaseGameBG.transform;
                hilites.Add(hilite);
                return hilite;
            }
        }
        return null;
    }

    void ClearHilites()
    {
        foreach (GameObject hilite in hilites)
        {
            Destroy(hilite);
        }
        hilites.Clear();
    }
    #endregion
}
