using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MayanTreasures.Paytable;

/// <summary>
/// This class does the Reel functionality.
/// </summary>
public class Reel : MonoBehaviour
{
    /// <summary>
    /// List of symbols to the reel
    /// </summary>
    private List<Symbol> symbols;
    public int ReelNumber;
    // Variables to store the position of the reel
    private Vector3 reelPosition;

    // This variable stores the name of all the symbols in the game.
    private string[] reelSymbols;
    private string extraSymbol;

    // State of the reel
    private ReelState state; 
    // Previous state of the reel
    private ReelState previousState;

    // Referencing Game class to call some function from it
    Game GameObj;

    // Variables used for spinning image
    private ArrayList spinSymbols;
    private Vector3[] spinSymbolPos;
    /// <summary>
    /// This must not exceed 4, because InitializeSpin sizes spinSymbolPos with a fixed 4.
    /// </summary>
    private int spinSymbolsCount = 4;
    private static Transform GameBGParent;

    private string[] stopSymbols;

    /// <summary>
    /// Gets the reel position.
    /// </summary>
    /// <value>The reel position.</value>
    public Vector3 ReelPosition
    {
        get
        {
            return reelPosition;
        }
    }
    /// <summary>
    /// Gets the reel symbols.
    /// </summary>
    /// <value>The reel symbols.</value>
    public string[] ReelSymbols
    {
        get
        {
            return reelSymbols;
        }
    }
    /// <summary>
    /// Gets the state.
    /// </summary>
    /// <value>The state.</value>
    public ReelState State
    {
        get
        {
            return state;
        }
    }

    /// <summary>
    /// Gets the symbols list.
    /// </summary>
    /// <value>The symbols list.</value>
    public List<Symbol> Symbols
    {
        get
        {
            return symbols;
        }
    }

    /// <summary>
    /// Must be set before Stop takes effect and hold at least one name per visible row (four), in
    /// row order from the top row down.
    /// </summary>
    public string[] StopSymbols { get => stopSymbols; set => stopSymbols = value; }

    void Start()
    {
        symbols = new List<Symbol>();
        state = ReelState.IDEAL;

        // Reels are numbered from 1; a reel left at 0 keeps an empty symbol list, never reads the
        // paytable and never finds Game.
        if (ReelNumber == 0)
            return;

        // These constants are static and rebuilt by every reel's Start. They must be set before
        // LoadReelSymbols reads the reel positions from them.
        AssignGameConstants();
        LoadReelSymbols(ReelNumber);
        InitializeReel();

        GameObj = (Game)GameObject.FindObjectOfType(typeof(Game));
    }
    private static void AssignGameConstants()
    {
        //Set Reel Constants
        SetReelConstants();

        //Set Symbol Constants
        SetSymbolConstants();
    }

    private static void SetReelConstants()
    {
        Vector3 _vReel1Pos = GameObject.Find("Reel1-1Pos").GetComponent<Transform>().position;
        // GameBGParent is static, so every reel parents its symbols under the parent of reel 1's
        // first-row marker.
        GameBGParent = GameObject.Find("Reel1-1Pos").GetComponent<Transform>().parent;
        GameConstants.REEL_ONE_POSITION = new Vector3(_vReel1Pos.x, _vReel1Pos.y, 0);

        Vector3 _vReel2Pos = GameObject.Find("Reel2-1Pos").GetComponent<Transform>().position;
        // All reels are spaced evenly from reel 1. For example, reel 1 at x = -200 and reel 2 at x
        // = -80 give a width of 120, which puts reel 5 at x = 280.
        GameConstants.REEL_WIDTH = _vReel2Pos.x - _vReel1Pos.x;
        GameConstants.REEL_TWO_POSITION = new Vector3(GameConstants.REEL_ONE_POSITION.x + (1 * GameConstants.REEL_WIDTH), GameConstants.REEL_ONE_POSITION.y, 0);
        GameConstants.REEL_THREE_POSITION = new Vector3(GameConstants.REEL_ONE_POSITION.x + (2 * GameConstants.REEL_WIDTH), GameConstants.REEL_ONE_POSITION.y, 0);
        GameConstants.REEL_FOUR_POSITION = new Vector3(GameConstants.REEL_ONE_POSITION.x + (3 * GameConstants.REEL_WIDTH), GameConstants.REEL_ONE_POSITION.y, 0);
        GameConstants.REEL_FIVE_POSITION = new Vector3(GameConstants.REEL_ONE_POSITION.x + (4 * GameConstants.REEL_WIDTH), GameConstants.REEL_ONE_POSITION.y, 0);

        GameObject _goReelEndPos = GameObject.Find("Reel1-4Pos");
        PackedSprite _symbolBG = _goReelEndPos.GetComponent<PackedSprite>();
        // The y of reel 1's fourth-row marker is the bottom row that AnimateSpin measures its swap
        // threshold from.
        GameConstants.REEL_END_POSITION_Y = _goReelEndPos.GetComponent<Transform>().position.y;
    }
    private static void SetSymbolConstants()
    {
        Vector3 _vReel1Pos = GameObject.Find("Reel1-1Pos").GetComponent<Transform>().position;
        PackedSprite _symbolBG = GameObject.Find("Reel1-1Pos").GetComponent<PackedSprite>();
        GameConstants.SYMBOL_WIDTH = _symbolBG.width;
        GameConstants.SYMBOL_HEIGHT = _symbolBG.height;
    }

    // This function loads the symbols in the reel at the begining of the game
    private void LoadReelSymbols(int reelName)
    {
        // Based on the reel, we assign the position in which the reel should be
        switch (reelName)
        {
            // A reelName outside 1 to 5 leaves reelPosition at the zero vector.
            case 1:
                reelPosition = GameConstants.REEL_ONE_POSITION;  
                break;
            case 2:
                reelPosition = GameConstants.REEL_TWO_POSITION;
                break;
            case 3:
                reelPosition = GameConstants.REEL_THREE_POSITION;
                break;
            case 4:
                reelPosition = GameConstants.REEL_FOUR_POSITION;
                break;
            case 5:
                reelPosition = GameConstants.REEL_FIVE_POSITION;
                break;
        }
        // We also get all the symbols in the reel including the ones which would not be visible in the game
        reelSymbols = GetSymbolsFromPayTable();
    }

    /// <summary>
    /// Gets the symbols in the reel from paytable.
    /// </summary>
    /// <returns>This function will return all the symbols in the reel</returns>
    private string[] GetSymbolsFromPayTable()
    {
        // The paytable reels are indexed from 0, hence ReelNumber - 1.
        string[] _reelSymbolName = new string[PaytableManager.GetInstance().Reels[ReelNumber - 1].Symbols.Length];

        for (int i = 0; i < PaytableManager.GetInstance().Reels[ReelNumber - 1].Symbols.Length; i++)
        {
            _reelSymbolName[i] = PaytableManager.GetInstance().Reels[ReelNumber - 1].Symbols[i].Name;
        }
        return _reelSymbolName;
    }
    /// <summary>
    /// Initializes the reel with symbols.
    /// </summary>
    private void InitializeReel()
    {
        System.Random rnd = new System.Random();
        // The upper bound is exclusive, so with 20 names the start is 0 to 14 and the four rows
        // read up to index 17. Fewer than 5 names makes Next throw.
        int reelSymbolsCount = rnd.Next(0, reelSymbols.Length - 4 - 1);
        for (int ctr = 0; ctr < 4; ctr++)
        {
            // Row ctr sits ctr symbol heights below the reel's top position.
            Vector3 vector = new Vector3(reelPosition.x, reelPosition.y - (GameConstants.SYMBOL_HEIGHT * ctr), reelPosition.z);
            string symbolName = reelSymbols[reelSymbolsCount];
            Object symbol = Resources.Load(symbolName);
            GameObject symbolGameObj = AddSymbolToReel(symbol, vector, "symbol" + ReelNumber + ctr);
            Symbol symbolObj = new Symbol(symbolGameObj, animate: false, symbolName, ReelNumber, ctr);
            symbols.Add(symbolObj);
            reelSymbolsCount++;
        }
    }
    void Update()
    {
        switch (state)
        {
            case ReelState.SPIN:
                previousState = ReelState.SPIN;
                break;
            case ReelState.STOPPED:
                //On stopping spin, this function will be called once to stop the spin
                InitializeStop();
                Anticipation();
                previousState = ReelState.STOPPED;
                break;
            case ReelState.CELEBRATION:
                previousState = ReelState.CELEBRATION;
                break;
            case ReelState.IDEAL:
                previousState = ReelState.IDEAL;
                break;
        }
    } 

    public void Anticipation()
    {
        // This is true only on the frame the reel finishes stopping, so each highlight message is
        // sent once per stop.
        if (state == ReelState.IDEAL && previousState != ReelState.IDEAL)
        {
            if (Game.State == GameState.SPIN)
            {                
                // A bonus on the first reel overrides the Bonus1 checks. Only reels 1 and 3 send
                // anything.
                if (Game.BonusPresentOnFirstReel)
                {
                    if (ReelNumber == 1)
                        GameObj.SendMessage("AnimateBonusWinHilite");
                }
                else if (Game.Bonus1PresentOnFirstReel)
                {
                    if (ReelNumber == 1)
                    {
                        GameObj.SendMessage("AnimateBonusWinHilite1");
                    }
                    else if(ReelNumber == 3)
                    {
                        // Reel 3 either continues the Bonus1 highlight or removes the one reel 1
                        // started.
                        if (Game.Bonus1PresentOnThirdReel)
                            GameObj.SendMessage("AnimateBonusWinHilite2");
                        else
                            GameObj.SendMessage("destroyfirstReelAnticipation");
                    }
                }
                     
            }
            else if (Game.State == GameState.STOP)
            {                
                if (Game.BonusPresentOnFirstReel)
                {
                    if (ReelNumber == 1)
                        GameObj.SendMessage("AnimateBonusWinHiliteStop");
                }
                else if (Game.Bonus1PresentOnFirstReel)
                {
                    if (ReelNumber == 1)
                    {
                         GameObj.SendMessage("AnimateBonusWinHilite1Stop");  
                    }
                    else if (ReelNumber == 3)
                    {
                        if (Game.Bonus1PresentOnThirdReel)
                            GameObj.SendMessage("AnimateBonusWinHilite2Stop");
                        else
                            GameObj.SendMessage("destroyfirstReelAnticipation");
                    }
                }
                    
            }
            
        }
    }
    /// <summary>
    /// This function will call the initial setting up for the reel. Including the spin of the reel.
    /// </summary>
    public void Spin()
    {
        if (state == ReelState.IDEAL)
        {
            StartSpin();
        }
    }
    /// <summary>
    /// This function will call the setting up for stopping the reel.
    /// </summary>
    public void Stop()
    {
        // This only flags the stop. The symbols are replaced on the next Update.
        if (state == ReelState.SPIN)
        {
            state = ReelState.STOPPED;
        }
    }
    private void StartSpin()
    {
        // The state must be SPIN before InitializeSpin, which checks it.
        state = ReelState.SPIN;
        InitializeSpin();
        AnimateSpin();
    }

    /// <summary>
    /// This function will add a symbol to particular reel.
    /// </summary>
    /// <param name="symbol">Symbol which has to be added</param>
    /// <param name="vector">Position of the symbol</param>
    /// <param name="name">Name of the symbol</param>
    private GameObject AddSymbolToReel(Object symbol, Vector3 vector, string name)
    {
        GameObject go = (GameObject)Instantiate(symbol, vector, transform.rotation);
        if (!string.IsNullOrEmpty(name))
            go.name = name;
        go.transform.parent = GameBGParent;
        return go;
    }
    /// <summary>
    /// This function does the animation for the symbol.
    /// </summary>
    private void AnimateSpin()
    {
        for (int i = 0; i < symbols.Count; i++)
        {
            Symbol symbolObj = symbols[i];
            //Move the symbol one fraction ahead in a vertical plane
            float _deltaY = GameConstants.SYMBOL_HEIGHT/2;
            float _newY=0;
            _newY = symbolObj.SymbolObject.transform.position.y - _deltaY;
             
            // A symbol is swapped once it would reach one symbol height below the bottom row. For
            // example, with a height of 100 and a bottom row at y = -150, a symbol at -200 would
            // reach -250 and is swapped instead of moved.
            if (_newY <= GameConstants.REEL_END_POSITION_Y-GameConstants.SYMBOL_HEIGHT)
            {
                SwapSymbols(i);
            }
            else
            {
                symbolObj.SymbolObject.transform.Translate(Vector3.down * (_deltaY));
            }

        }
    }


    private void SwapSymbols(int currentSymbolIndex)
    {
        int _randNum = UnityEngine.Random.Range(0, reelSymbols.Length);
        string symbolName = reelSymbols[_randNum];

        GameObject _destroySymbol = symbols[currentSymbolIndex].SymbolObject;
        Destroy(_destroySymbol);
        // The entry is cleared first, so a failed load leaves null rather than a destroyed object.
        symbols[currentSymbolIndex].SymbolObject = null;
        GameObject _goNewSymbol = null;
        try
        {
            // The replacement re-enters one symbol height above the top row.
            _goNewSymbol = (GameObject)Instantiate(Resources.Load(symbolName.ToString()), new Vector3(reelPosition.x, reelPosition.y + GameConstants.SYMBOL_HEIGHT, reelPosition.z), transform.rotation);
        }
        catch (System.Exception ex)
        {
             throw ex; 
        }
        symbols[currentSymbolIndex].SymbolObject = _goNewSymbol;
    }

    /// <summary>
    /// This function will be called when the spin happens. This function changes the animation for sprites.
    /// </summary>
    private void InitializeSpin()
    {
        if (state == ReelState.SPIN && previousState != ReelState.SPIN)
        {
            // These are the fixed row positions that InitializeStop snaps the result symbols to.
            spinSymbolPos = new Vector3[4];
            for (int ctr = 0; ctr < spinSymbolsCount; ctr++)
            {
                spinSymbolPos[ctr] = new Vector3(reelPosition.x, reelPosition.y - (GameConstants.SYMBOL_HEIGHT * ctr), reelPosition.z);
            }

            System.Random rnd = new System.Random();
            int reelSymbolsCount = rnd.Next(0, reelSymbols.Length - 4 - 1);
            // A fifth symbol above the top row fills the gap as the others move down. Its row is
            // -1, and InitializeStop removes the last list entry again.
            Vector3 vector = new Vector3(reelPosition.x, reelPosition.y + GameConstants.SYMBOL_HEIGHT, reelPosition.z);
            string symbolName = reelSymbols[reelSymbolsCount];
            Object symbol = Resources.Load(symbolName);
            GameObject symbolGameObj = AddSymbolToReel(symbol, vector, "symbol" + ReelNumber);
            Symbol symbolObj = new Symbol(symbolGameObj, animate: false, symbolName, ReelNumber, -1);
            symbols.Add(symbolObj);
            reelSymbolsCount++;

            InvokeRepeating("AnimateSpin", 0.0f, 0.03f);
        }
    }
    /// <summary>
    /// This function would be called when the reel has to be stopped.
    /// </summary>
    private void InitializeStop()
    {        
        int _symbolCount = 0;
        if (state == ReelState.STOPPED && previousState != ReelState.STOPPED)
        {
            // This must be cancelled first, or AnimateSpin would keep moving or swapping the
            // result symbols just placed.
            CancelInvoke("AnimateSpin");
            // Every entry but the last is replaced by a stop symbol, whatever its current
            // position.
            for (int ctr = 0; ctr < symbols.Count - 1; ctr++)
            {
                string symbolName = stopSymbols[ctr];
                //Instantiate the palytable Symbol
                GameObject _goCurrent = (GameObject)Instantiate(Resources.Load(symbolName), spinSymbolPos[ctr], transform.rotation);
                
                //Destroy the existing symbol
                Symbol symbolOldObj = symbols[ctr];
                Destroy(symbolOldObj.SymbolObject);
                symbolOldObj = null;
                symbols[ctr] = null;

                //Create symbol object and add it to the symbol List
                Symbol symbolObj = new Symbol(_goCurrent, true, symbolName.ToString(), ReelNumber, ctr);
                symbols[ctr] = symbolObj;
                _goCurrent.active = true;
                _goCurrent.transform.parent = GameBGParent;
                _goCurrent.transform.position = new Vector3(spinSymbolPos[ctr].x, spinSymbolPos[ctr].y, spinSymbolPos[ctr].z);
                _symbolCount = ctr;
            }
            
            //Destroy the extra symbol at the end of the reel
            Symbol _destroySymbol = symbols[_symbolCount+1];
            Destroy(_destroySymbol.SymbolObject);
            _destroySymbol = null;
            symbols.RemoveAt(_symbolCount+1);

            state = ReelState.IDEAL;
        }
    }
}

public class ReelHelper
{
    public static void TweenBeforeSpin(GameObject symbol)
    {
        Hashtable _e = new Hashtable();
        _e.Add("time", 0.75f);
        _e.Add("x", symbol.transform.position.x);
        // The target is absolute, 20 units below where the symbol is at the time of the call.
        _e.Add("y", symbol.transform.position.y-20);
        _e.Add("z", symbol.transform.position.z);
        // easeInBack pulls slightly upward before dropping, so the symbol winds up before the
        // spin.
        _e.Add("EaseType", iTween.EaseType.easeInBack );
        iTween.MoveTo(symbol, _e);
    }

    public static void TweenAfterSpin(GameObject symbol)
    {
        Hashtable _e = new Hashtable();
        _e.Add("time", 1.0f);
        _e.Add("x", symbol.transform.position.x);
        _e.Add("y", symbol.transform.position.y - 20);
        _e.Add("z", symbol.transform.position.z);
        _e.Add("EaseType", iTween.EaseType.easeOutQuad);
        iTween.MoveTo(symbol, _e);
    }
}
