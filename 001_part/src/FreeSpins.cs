/*
 * Runs the free-spin bonus round as a state machine that Update advances only while Game.State is
 * FREESPINS. In NONE it slides the base game away, credits an opening award and shows a start
 * banner, and a click then moves to STARTSPIN. STARTSPIN spins the five cached reels, gets the
 * spin result from PaytableManager using the current wild list, gives each reel its stop symbols
 * and schedules staggered stops. StopReels then moves to CELEBRATION, which animates winning lines
 * and racks credits, and SEARCHING adds one more wild symbol and spawns a searching box. After the
 * last spin, STOP slides the base game back, ResetBG restores the scene, and COMPLETED returns the
 * game to IDEAL. The static State and TotalFreeSpinBonusWon can be read and set from outside this
 * component.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using MayanTreasures.Paytable;

public class FreeSpins : MonoBehaviour
{
    /// <summary>
    /// Running bonus total for the round. MoveBaseGameDown seeds it with 80 × BetPerLine, and each
    /// spin's TotalWin is added in SEARCHING. CELEBRATION passes it to the credits rack as the
    /// starting amount.
    /// </summary>
    public static int TotalFreeSpinBonusWon;
    /// <summary>
    /// One-based index of the next reel for StopReels to stop. Values 1–5 stop reels[value-1], and
    /// 6 means every reel has stopped. It is reset to 1 once the spin resolves.
    /// </summary>
    int currentStopReelCounter = 1;
    /// <summary>
    /// Decremented at the start of each spin, so the displayed count already excludes the spin in
    /// progress. ResetBG restores it to 5.
    /// </summary>
    int TotalFreeSpinsRemaining = 5;
    /// <summary>
    /// Lets CELEBRATION run its entry work only once per spin. SEARCHING sets it back so the next
    /// spin's celebration fires again.
    /// </summary>
    FreeSpinState previousState = FreeSpinState.NONE;
    /// <summary>
    /// Makes the SEARCHING work run once per spin even though Update calls that case every frame.
    /// STARTSPIN clears it.
    /// </summary>
    bool searchingcalled = false;

    /// <summary>
    /// The base-game background position captured before sliding it down (with z forced to 0).
    /// MoveBaseGameUP tweens back to these x and y values.
    /// </summary>
    Vector3 BaseGameReelInitPos;

    /// <summary>
    /// Keeps the NONE case from restarting the slide-down every frame. ResetBG clears it for the
    /// next bonus.
    /// </summary>
    bool moveDownCalled;

    GameObject FreeSpinsIdeck;

    GameObject PaysBtn;
    GameObject CloseButton;

    GameObject FSReel1;
    GameObject FSReel2;
    GameObject FSReel3;
    GameObject FSReel4;
    GameObject FSReel5;

    GameObject B1Crystal;
    GameObject B2Crystal;
    GameObject B3Crystal;
    GameObject B4Crystal;

    /// <summary>
    /// Pool of symbol names not yet turned wild. MoveBaseGameDown refills it with four entries, and
    /// GenerateWild moves one at a time into Wild.
    /// </summary>
    List<string> NonWild = new List<string>();

    /// <summary>
    /// Symbols that are currently wild. This list is passed to the paytable for each result and to
    /// every reel after it stops. It grows by one per SEARCHING until the pool is empty, and is
    /// cleared on entry and in ResetBG.
    /// </summary>
    List<string> Wild = new List<string>();

    /// <summary>
    /// Filled by CacheReels from the objects FSReel1..FSReel5 into indices 0..4. Every spin, stop
    /// and wild step addresses reels through this array.
    /// </summary>
    FSReel[] reels;
    /// <summary>
    /// Scratch references that StartPayLineAnimation reuses while walking each winning line.
    /// </summary>
    FSReel reel;
    List<FSSymbol> symbols;

    /// <summary>
    /// The current spin's outcome, read by StopReels, CELEBRATION, SEARCHING and the line
    /// animation.
    /// </summary>
    private SlotResult result;

    GameData gameData;

    /// <summary>
    /// Backing field for State. CELEBRATION writes it directly, which has the same effect as going
    /// through the property.
    /// </summary>
    private static FreeSpinState state = FreeSpinState.NONE;
    public static FreeSpinState State
    {
        get { return state; }
        set { state = value; }
    }

    #region PayLine Animate Class
    /// <summary>
    /// Pairs one winning symbol with the highlight clone placed over it and the "Line N Pays W"
    /// text for its line.
    /// </summary>
    private class SymbolWithHilite
    {
        public GameObject winSymbol;
        public GameObject winHilite;
        public string LinePays;

        public SymbolWithHilite(GameObject symbol, GameObject hilite, string PaysAmount)
        {
            winSymbol = symbol;
            winHilite = hilite;
            LinePays = PaysAmount;
        }

    }
    #endregion

    #region Start(), Update()

    /// <summary>
    /// Resolves scene objects by name once, so everything here expects those objects to exist
    /// before Update needs them.
    /// </summary>
    void Start()
    {
        State = FreeSpinState.NONE;
        FreeSpinsIdeck = GameObject.Find("iDeckFreeSpin");
        PaysBtn = GameObject.Find("PaysBtn");
        CloseButton = GameObject.Find("CloseButton");

        txtFreeSpinRemeining = GameObject.Find("txtFreeSpinsRemaining").GetComponent<GUIText>();

        SpinButton = GameObject.Find("SpinButton");
        // Remembered so ResetBG can return the spin button to its original depth after
        // MoveBaseGameDown moves it to z -6.
        InitSpinZPos = SpinButton.transform.position.z;
        PrView = GameObject.Find("SymbolAnimator").GetComponent<ProView>();

        gameData = GameObject.Find("Game").GetComponent<GameData>();

        txtGamePays = GameObject.Find("GamePaysText").GetComponent<GUIText>();
        txtLinepays = GameObject.Find("LinePaysText").GetComponent<GUIText>();
        txtGameText = GameObject.Find("GameText").GetComponent<GUIText>();
        iDeck = (iDeck)FindObjectOfType(typeof(iDeck));
        CacheReels();

    }

    /// <summary>
    /// Builds the names "FSReel1" to "FSReel5" from i+1 and stores each FSReel component at index
    /// i.
    /// </summary>
    void CacheReels()
    {
        reels = new FSReel[5];
        GameObject fsReelObj = null;
        FSReel reel = null;
        for (int i = 0; i < 5; i++)
        {
            fsReelObj = GameObject.Find("FSReel" + (i + 1).ToString());
            reel = fsReelObj.GetComponent<FSReel>();
            reels[i] = reel;
        }
    }

    /// <summary>
    /// Caches the GUIText on the object named txtWinCredits into txtWinCredits.
    /// </summary>
    void GetGUITextObjects()
    {
        GameObject gameobj = GameObject.Find("txtWinCredits");
        txtWinCredits = gameobj.GetComponent<GUIText>();
    }


    void Update()
    {
        GameState gameState = Game.State;

        // Outside the free-spin game state this component does nothing each frame.
        if (gameState != GameState.FREESPINS)
        {
        }
        else
        {
            switch (State)
            {

                case FreeSpinState.NONE:

                    // Runs once per bonus, because MoveBaseGameDown sets moveDownCalled.
                    if (!moveDownCalled)
                    {
                        MoveBaseGameDown();
                    }


                    // StartGamePlay ignores this click until AllowStart has fired, 0.6 s after the
                    // banner appears.
                    if (Input.GetMouseButtonDown(0))
                    {
                        StartGamePlay();
                    }

                    break;

                case FreeSpinState.STARTSPIN:

                    // Runs within a single frame and ends by switching to SPINNING, so the setup
                    // below happens once per spin.
                    AudioManager.PlayReelSpinSound();
                    // Removes highlights and stops the credit roll left from the previous spin. It
                    // also calls StopAnimate, which sets SEARCHING, but the SPINNING assignment
                    // below overrides that.
                    StopPayLineAnimation();

                    searchingcalled = false;
                    txtGameText.text = string.Empty;
                    txtGamePays.text = string.Empty;
                    txtLinepays.text = string.Empty;

                    #region Initial Set Up Of Reels State And Result
                    // Wilds placed on the reels by the previous spin are cleared before the reels
                    // spin again.
                    for (int counter = 0; counter < 5; counter++)
                    {
                        reels[counter].ClearWildSymbols();
                    }

                    reels[0].Spin();
                    reels[1].Spin();
                    reels[2].Spin();
                    reels[3].Spin();
                    reels[4].Spin();

                    TotalFreeSpinsRemaining -= 1;
                    txtFreeSpinRemeining.text = TotalFreeSpinsRemaining.ToString();

                    // The result is requested while the reels are already spinning. Passing Wild
                    // lets the paytable take into account the symbols turned wild so far.
                    result = PaytableManager.GetFSResult(new GameParameters()
                                            {
                                                BetPerLine = gameData.BetPerLine,
                                                LinesBet = gameData.NoOfLines
                                            },
                                             Wild);

                    // VisualStops is indexed [reel, row]. Only rows 1–4 are copied, so reel 2, for
                    // example, gets stops[2,1] through stops[2,4] as its four StopSymbols.
                    var stops = result.VisualStops;

                    for (int reelIndex = 0; reelIndex < 5; reelIndex++)
                    {
                        var reelstops = new string[4];
                        for (int ctr = 0; ctr < 4; ctr++)
                        {
                            reelstops[ctr] = stops[reelIndex, ctr + 1];
                        }
                        reels[reelIndex].StopSymbols = reelstops;
                    }
                    #endregion

                    // The first StopReels call comes after 1.5 s and then every 0.32 s. Reels stop
                    // at 1.5, 1.82, 2.14, 2.46 and 2.78 s, and the sixth tick at 3.10 s resolves
                    // the spin.
                    InvokeRepeating("StopReels", 1.5f, 0.32f);

                    State = FreeSpinState.SPINNING;

                    break;

                // Idle. StopReels or StopGamePlay moves the state on.
                case FreeSpinState.SPINNING:

                    break;

                case FreeSpinState.STOP:

                    // MoveUpCalled keeps the slide-up and sound changes from repeating every frame
                    // while ResetBG's 2 s delay runs.
                    if (!MoveUpCalled)
                    {
                        txtGamePays.text = string.Empty;
                        txtLinepays.text = "Free Spin Bonus";
                        txtGameText.text = string.Empty;

                        MoveUpCalled = true;
                        AudioManager.StopFSFreeMusicSound();
                        AudioManager.playFSMovedownSound();
                        MoveBaseGameUP();
                    }

                    break;


                case FreeSpinState.CELEBRATION:

                    // Entry actions run only on the first frame of CELEBRATION. StopAnimate or
                    // StopGamePlay later moves the state to SEARCHING.
                    if (previousState != FreeSpinState.CELEBRATION)
                    {
                        previousState = FreeSpinState.CELEBRATION;
                        if (result.Wins.Count > 0)
                        {
                            Animate();
                            AudioManager.PlayWinCelebrationSound();
                            // Racks from the total before this spin's win. That win is added to
                            // TotalFreeSpinBonusWon in SEARCHING.
                            PrView.StartFSCreditsRack(TotalFreeSpinBonusWon, result.TotalWin);
                        }
                        else
                        {
                            // With no winning lines there is nothing to animate, so the state goes
                            // straight to wild selection.
                            state = FreeSpinState.SEARCHING;
                        }
                    }
                    break;

                case FreeSpinState.SEARCHING:

                    // Setting this re-arms CELEBRATION for the next spin.
                    previousState = FreeSpinState.SEARCHING;

                    if (!searchingcalled)
                    {
                        searchingcalled = true;
                        TotalFreeSpinBonusWon += result.TotalWin;

                        GenerateWild();

                        // Shows the newest wild. On the fifth spin the pool of four is already
                        // empty, so GenerateWild adds nothing and Wild[Count-1] is still the
                        // fourth wild.
                        SearchingBox.CrystalFoundString = Wild[(Wild.Count - 1)];
                        Searchcrystal();

                        // After the final spin the searching box just created is destroyed at once
                        // and the round ends through STOP.
                        if (TotalFreeSpinsRemaining <= 0)
                        {
                            Destroy(SearchingBoxobj.gameObject);
                            State = FreeSpinState.STOP;
                        }

                    }
                    break;

                // ResetBG sets this state. The case hands control back to the base game and resets
                // to NONE for the next bonus.
                case FreeSpinState.COMPLETED:
                    Game.State = GameState.IDEAL;
                    iDeck.EnableDisableButtons();
                    Resources.UnloadUnusedAssets();
                    State = FreeSpinState.NONE;
                    break;

            }
        }
    }

    #endregion

    /// <summary>
    /// Moves to STARTSPIN, so the next Update in free-spin state runs the spin setup.
    /// </summary>
    private void changeToSpinState()
    {
        State = FreeSpinState.STARTSPIN;
    }

    #region Move BaseGame Reel Up Or Down SetUp

    /// <summary>
    /// Parks the free-spin background at y -700 and tweens it into place over 2 s while the base
    /// game slides down to y -800. It also adjusts button depths, credits 80 × BetPerLine (for
    /// example 160 at BetPerLine 2), refills the wild pool and shows the start banner after the 2 s
    /// tweens finish.
    /// </summary>
    public void MoveBaseGameDown()
    {
        moveDownCalled = true;

        Game.FreeSpinReelBkg.transform.position = new Vector3(Game.FreeSpinReelBkg.transform.position.x,
                                                            -700f,
                                                            -1f);

        BaseGameReelInitPos = new Vector3(Game.BaseGameBG.transform.position.x,
                                                            Game.BaseGameBG.transform.position.y,
                                                            0f);


        Hashtable itweenTable = new Hashtable();
        itweenTable.Clear();
        itweenTable.Add("x", BaseGameReelInitPos.x);
        itweenTable.Add("y", -800f);
        itweenTable.Add("time", 2f);
        itweenTable.Add("easeType", iTween.EaseType.linear);
        iTween.MoveTo(Game.BaseGameBG, itweenTable);


        Hashtable itweenTable2 = new Hashtable();
        itweenTable2.Clear();
        itweenTable2.Add("x", GameConstants.FS_REEL_BKG_XPOS);
        itweenTable2.Add("y", GameConstants.FS_REEL_BKG_YPOS);
        itweenTable2.Add("time", 2f);
        itweenTable2.Add("easeType", iTween.EaseType.linear);
        iTween.MoveTo(Game.FreeSpinReelBkg, itweenTable2);

        FreeSpinsIdeck.transform.position = new Vector3(FreeSpinsIdeck.transform.position.x,
                                                         FreeSpinsIdeck.transform.position.y,
                                                         -4f);

        B1Crystal = (GameObject)Instantiate(Resources.Load("B1Crystal"));
        B2Crystal = (GameObject)Instantiate(Resources.Load("B2Crystal"));
        B3Crystal = (GameObject)Instantiate(Resources.Load("B3Crystal"));
        B4Crystal = (GameObject)Instantiate(Resources.Load("B4Crystal"));

        PaysBtn.transform.position = new Vector3(PaysBtn.transform.position.x,
                                         PaysBtn.transform.position.y, 4f);

        CloseButton.transform.position = new Vector3(CloseButton.transform.position.x,
                                 CloseButton.transform.position.y, 4f);

        SpinButton.transform.position = new Vector3(SpinButton.transform.position.x,
                                 SpinButton.transform.position.y, -6f);

        // Matches the five spins TotalFreeSpinsRemaining starts with.
        txtFreeSpinRemeining.text = "5";

        TotalFreeSpinBonusWon = 80 * gameData.BetPerLine;
        GameObject.Find("txtWinCredits").GetComponent<GUIText>().text = "    " + TotalFreeSpinBonusWon.ToString();
        //Added the initial bonus to credits or adding Free Spins won x betAmount
        gameData.Credits += TotalFreeSpinBonusWon;
        GameObject.Find("txtCredits").GetComponent<GUIText>().text = gameData.Credits.ToString();

        NonWild.Clear();
        NonWild.Add("a");
        NonWild.Add("b");
        NonWild.Add("c");
        NonWild.Add("d");

        Wild.Clear();
        Invoke("DisplayFreeSpinStart", 2f);
    }

    /// <summary>
    /// Deactivates the now off-screen base game, then scales the start banner from 0.1 to 1 over
    /// 0.6 s. Clicks are enabled when the scale-up ends, and the music starts at 1.5 s.
    /// </summary>
    void DisplayFreeSpinStart()
    {
        Game.BaseGameBG.SetActiveRecursively(false);

        TBFreeGameStart = (GameObject)Instantiate(Resources.Load("TBFreeGameStart"));
        TBFreeGameStart.gameObject.transform.localScale = new Vector2(0.1f, 0.1f);
        Hashtable itweenHash= new Hashtable();
        itweenHash.Add("x", 1.0f);
        itweenHash.Add("y", 1.0f);
        itweenHash.Add("time", 0.6f);
        itweenHash.Add("easeType", iTween.EaseType.easeInCubic);
        iTween.ScaleTo(TBFreeGameStart.gameObject, itweenHash);
        Invoke("AllowStart", 0.6f);
        Invoke("playFreeMusic", 1.5f);
    }

    private void playFreeMusic()
    {
        AudioManager.playFSFreeMusicSound();
    }

    /// <summary>
    /// Blocks StartGamePlay until the banner has finished scaling. ResetBG clears it for the next
    /// bonus.
    /// </summary>
    bool AllowToStart = false;

    void AllowStart()
    {
        AllowToStart = true;
    }

    public void StartGamePlay()
    {
        if (AllowToStart)
        {
            Destroy(TBFreeGameStart.gameObject);
            State = FreeSpinState.STARTSPIN;
        }
    }

    #endregion

    /// <summary>
    /// In SPINNING this calls Stop on the reels and resolves the spin on the next 0.1 s ticks. In
    /// CELEBRATION it cuts the line animation short.
    /// </summary>
    public void StopGamePlay()
    {
        if (State == FreeSpinState.SPINNING)
        {
            CancelInvoke("StopReels");
            reels[0].Stop();
            reels[1].Stop();
            reels[2].Stop();
            reels[3].Stop();
            reels[4].Stop();
            // The first 0.1 s tick therefore takes StopReels' finishing branch, which applies
            // wilds and enters CELEBRATION.
            currentStopReelCounter = 6;
            InvokeRepeating("StopReels", 0.1f, 0.1f);
        }
        else
        {
            if (State == FreeSpinState.CELEBRATION)
            {
                StopAnimate();
            }
        }
    }

    /// <summary>
    /// Each scheduled tick either stops the next reel in order or, once the counter reaches 6,
    /// cancels the schedule and resolves the spin.
    /// </summary>
    void StopReels()
    {
        if (currentStopReelCounter >= 6)
        {
            currentStopReelCounter = 1;
            CancelInvoke("StopReels");
            // Wilds are applied only after every reel has come to rest.
            reels[0].InitializeWildStops(Wild);
            reels[1].InitializeWildStops(Wild);
            reels[2].InitializeWildStops(Wild);
            reels[3].InitializeWildStops(Wild);
            reels[4].InitializeWildStops(Wild);
            State = FreeSpinState.CELEBRATION;
            AudioManager.StopReelSpinSound();
            if (result.TotalWin > 0)
            {
                txtGamePays.text = "Game Pays " + result.TotalWin.ToString();
            }
        }
        else
        {
            // Stops the reel through Unity's message system on that reel's GameObject.
            reels[currentStopReelCounter - 1].SendMessage("Stop");
            AudioManager.PlayReelStopSound();
            currentStopReelCounter++;
        }
    }


    #region PayLine Animation
    /// <summary>
    /// Keeps Animate from building highlights twice for the same spin. StopPayLineAnimation clears
    /// it.
    /// </summary>
    bool IsAnimationRoutineRunning = false;
    List<SymbolWithHilite[]> lstPaylinesyms;
    private void Animate()
    {
        if (!IsAnimationRoutineRunning)
        {
            StartPayLineAnimation();
            IsAnimationRoutineRunning = true;
        }
    }

    /// <summary>
    /// Builds one highlight array per win. Entry k uses reel k and the row in SymbolRowIndex[k], so
    /// a win with HiliteLength 3 highlights reels 0, 1 and 2.
    /// </summary>
    private void StartPayLineAnimation()
    {
        lstPaylinesyms = new List<SymbolWithHilite[]>();

        // The scene's reference highlight provides the size and parent given to each clone.
        var winHiliteRef = GameObject.Find("FSWinhilte").GetComponent<PackedSprite>();

        foreach (var winRecord in result.Wins)
        {
            var symbolsWithHilite = new SymbolWithHilite[winRecord.HiliteLength];
            int counter;
            for (counter = 0; counter < winRecord.HiliteLength; counter++)
            {
                reel = reels[counter];
                symbols = reel.Symbols;
                var symbol = symbols[winRecord.SymbolRowIndex[counter]].SymbolObject;

                var hilite = GetWinhiliteObject(winHiliteRef, symbol.GetComponent<PackedSprite>());

                var LinePays = "Line " + winRecord.LineNo + " Pays " + winRecord.Win;

                symbolsWithHilite[counter] = new SymbolWithHilite(symbol, hilite, LinePays);

            }
            lstPaylinesyms.Add(symbolsWithHilite);
        }


        _animateLines = true;
        StartCoroutine("AnimateLines");
    }

    /// <summary>
    /// Places the clone 55 left, 26 down and 2 units lower in z than the symbol. It stays inactive
    /// until its line's turn in AnimateLines.
    /// </summary>
    private static GameObject GetWinhiliteObject(PackedSprite refWinHiliteObj, PackedSprite winSymbolObj)
    {
        var pos = new Vector3(winSymbolObj.transform.position.x - 55f,
                              winSymbolObj.transform.position.y - 26f,
                              winSymbolObj.transform.position.z - 2f);

        var hilite = (GameObject)Instantiate(Resources.Load("Winhilite"), pos, winSymbolObj.transform.rotation);

        var pack = hilite.GetComponent<PackedSprite>();
        pack.width = refWinHiliteObj.width;
        pack.height = refWinHiliteObj.height;
        pack.transform.parent = refWinHiliteObj.transform.parent;
        hilite.active = false;
        return hilite;
    }

    /// <summary>
    /// Loop flag for AnimateLines. StopAnimate and StopPayLineAnimation clear it.
    /// </summary>
    volatile bool _animateLines;

    /// <summary>
    /// Shows each winning line for 1 s, hiding the previous line's highlights first. With 2 lines,
    /// count reaches 4 on the second pass's last line, so StopAnimate ends the loop after that
    /// line's 1 s wait.
    /// </summary>
    public IEnumerator AnimateLines()
    {
        SymbolWithHilite[] prev = null;
        int count = 0;
        while (_animateLines)
        {
            for (int i = 0; i < lstPaylinesyms.Count; i++)
            {
                count++;
                if (count == 2 * lstPaylinesyms.Count)
                {
                    StopAnimate();
                }
                SymbolWithHilite[] arrWinSymbolswithHilite = lstPaylinesyms[i];
                if (prev != null)
                {
                    foreach (SymbolWithHilite symbolWithHilite in prev)
                    {
                        symbolWithHilite.winHilite.GetComponent<PackedSprite>().StopAnim();
                        symbolWithHilite.winHilite.active = false;
                    }
                }

                for (int j = 0; j < arrWinSymbolswithHilite.Length; j++)
                {
                    SymbolWithHilite symbolWithHilite = arrWinSymbolswithHilite[j];
                    symbolWithHilite.winHilite.active = true;
                    symbolWithHilite.winHilite.GetComponent<PackedSprite>().PlayAnim(0);
                    // The line-pays text is the same for every entry of the array, so the text
                    // shows that line's pays.
                    txtLinepays.text = arrWinSymbolswithHilite[j].LinePays;

                }

                prev = arrWinSymbolswithHilite;
                yield return new WaitForSeconds(1f);
            }
        }

        StopCoroutine("AnimateLines");
    }

    public ProView PrView;

    /// <summary>
    /// Resets the credit display, ends the line loop and hands over to wild selection.
    /// </summary>
    private void StopAnimate()
    {
        PrView.prReset();
        _animateLines = false;
        State = FreeSpinState.SEARCHING;
    }
    #endregion

    bool MoveUpCalled = false;

    /// <summary>
    /// Clears highlights and wilds, reactivates the base game and tweens it back to
    /// BaseGameReelInitPos while the free-spin background returns to y -700. ResetBG then runs when
    /// the 2 s tweens end.
    /// </summary>
    void MoveBaseGameUP()
    {
        StopPayLineAnimation();

        for (int counter = 0; counter < 5; counter++)
        {
            reels[counter].ClearWildSymbols();
        }

        Game.BaseGameBG.SetActiveRecursively(true);

        Hashtable itweenTable = new Hashtable();
        itweenTable.Clear();
        itweenTable.Add("x", BaseGameReelInitPos.x);
        itweenTable.Add("y", BaseGameReelInitPos.y);
        itweenTable.Add("time", 2f);
        itweenTable.Add("easeType", iTween.EaseType.linear);
        iTween.MoveTo(Game.BaseGameBG, itweenTable);

        Hashtable itweenTable2 = new Hashtable();
        itweenTable2.Clear();
        itweenTable2.Add("x", GameConstants.FS_REEL_BKG_XPOS);
        itweenTable2.Add("y", -700f);
        itweenTable2.Add("time", 2f);
        itweenTable2.Add("easeType", iTween.EaseType.linear);
        iTween.MoveTo(Game.FreeSpinReelBkg, itweenTable2);

        Invoke("ResetBG", 2f);
    }

    /// <summary>
    /// Restores depths, counters and flags, re-enables the objects SearchingBox recorded, destroys
    /// the crystal clones by name and finally sets COMPLETED. Each Find expects its "(Clone)"
    /// object to exist.
    /// </summary>
    void ResetBG()
    {
        FreeSpinsIdeck.transform.position = new Vector3(FreeSpinsIdeck.transform.position.x,
                                                         FreeSpinsIdeck.transform.position.y,
                                                         4f);

        PaysBtn.transform.position = new Vector3(PaysBtn.transform.position.x,
                  PaysBtn.transform.position.y, -2f);

        CloseButton.transform.position = new Vector3(CloseButton.transform.position.x,
                                 CloseButton.transform.position.y, 5f);

        SpinButton.transform.position = new Vector3(SpinButton.transform.position.x,
                                 SpinButton.transform.position.y, InitSpinZPos);

        txtFreeSpinRemeining.text = string.Empty;

        MoveUpCalled = false;
        moveDownCalled = false;

        TotalFreeSpinsRemaining = 5;

        Wild.Clear();


        foreach (GameObject gameobj in SearchingBox.CrystalFoundobj)
        {
            gameobj.gameObject.active = true;
        }

        SearchingBox.CrystalFoundobj.Clear();

        Destroy(GameObject.Find("B1CrystalFound(Clone)").gameObject);
        Destroy(GameObject.Find("B2CrystalFound(Clone)").gameObject);
        Destroy(GameObject.Find("B3CrystalFound(Clone)").gameObject);
        Destroy(GameObject.Find("B4CrystalFound(Clone)").gameObject);

        Destroy(B1Crystal.gameObject);
        Destroy(B2Crystal.gameObject);
        Destroy(B3Crystal.gameObject);
        Destroy(B4Crystal.gameObject);

        Destroy(GameObject.Find("B1CrystalHilite(Clone)").gameObject);
        Destroy(GameObject.Find("B2CrystalHilite(Clone)").gameObject);
        Destroy(GameObject.Find("B3CrystalHilite(Clone)").gameObject);
        Destroy(GameObject.Find("B4CrystalHilite(Clone)").gameObject);

        AllowToStart = false;

        Game.FreeSpinReelBkg.SetActiveRecursively(false);
        State = FreeSpinState.COMPLETED;
    }

    /// <summary>
    /// UnityEngine.Random.Range with int arguments excludes the maximum, so with 3 names left rand
    /// is 0, 1 or 2. The chosen name moves from NonWild to Wild, and an empty pool leaves both
    /// lists unchanged.
    /// </summary>
    private void GenerateWild()
    {
        if (NonWild == null || NonWild.Count == 0)
            return;
        var rand = UnityEngine.Random.Range(0, NonWild.Count);
        Wild.Add(NonWild[rand]);
        NonWild.RemoveAt(rand);
    }

    /// <summary>
    /// Hides and destroys every highlight clone. The StopAnimate call sets SEARCHING, so each
    /// caller sets its own state afterwards. The credit roll is stopped even when no animation was
    /// running.
    /// </summary>
    private void StopPayLineAnimation()
    {
        if (IsAnimationRoutineRunning)
        {
            _animateLines = false;
            IsAnimationRoutineRunning = false;
            for (int i = 0; i < lstPaylinesyms.Count; i++)
            {
                SymbolWithHilite[] arrWinSymbolswithHilite = lstPaylinesyms[i];

                for (int j = 0; j < arrWinSymbolswithHilite.Length; j++)
                {
                    SymbolWithHilite symbolWithHilite = arrWinSymbolswithHilite[j];
                    symbolWithHilite.winHilite.GetComponent<PackedSprite>().StopAnim();
                    symbolWithHilite.winHilite.active = false;
                    Destroy(symbolWithHilite.winHilite.gameObject);
                }
            }
            lstPaylinesyms.Clear();
            StopAnimate();
            StopCoroutine("AnimateLines");
        }
        PrView.StopCreditsRollUp();
    }


    #region Search Wild
    /// <summary>
    /// Keeps a reference to the box so SEARCHING can destroy it on the final spin.
    /// </summary>
    void Searchcrystal()
    {

        SearchingBoxobj = (GameObject)Instantiate(Resources.Load("SearchingBox"),
                    new Vector3(-282f,
                                0f,
                                -5f),
                    Quaternion.identity);
    }

    #endregion

    #region SpinButton

    GameObject SearchingBoxobj;
    GameObject Denom;
    GameObject TBFreeGameStart;
    GUIText txtLinepays;
    GUIText txtGamePays;
    GUIText txtGameText;

    GUIText txtWinCredits;
    GUIText txtFreeSpinRemeining;
    GameObject SpinButton;
    iDeck iDeck;
    float InitSpinZPos;
    #endregion
}
