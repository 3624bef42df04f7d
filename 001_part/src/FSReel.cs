/*
 * Runs one free-spin reel column. It measures the reel layout from marker children of
 * FreeSpinReelBkg into shared GameConstants, then fills the column with four consecutive symbols
 * from this reel's strip in the free-spin paytable. Spin starts a repeating AnimateSpin that
 * slides symbols down and replaces any that fall off with random strip symbols. Stop only flags
 * the state; the next Update swaps in the four stopSymbols, which a caller must set first.
 * InitializeWildStops overlays WX symbols on matching stops until ClearWildSymbols destroys them.
 * ReelNumber 0 skips the layout, strip and symbol setup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MayanTreasures.Paytable;

public class FSReel : MonoBehaviour {

    /// <summary>
    /// Holds the four visible symbols at rest, plus a fifth above the reel while spinning;
    /// InitializeStop trims it back to four.
    /// </summary>
    private List<FSSymbol> symbols;
    private List<FSSymbol> WildSymbols;
    public int ReelNumber;

    private Vector3 reelPosition;
    
    private string[] reelSymbols;

    private string extraSymbol;

    /// <summary>
    /// Spin, Stop and InitializeStop change state. Update copies it into previousState every frame,
    /// so the Initialize methods act only on the first frame of a new state.
    /// </summary>
    private ReelState state;
    private ReelState previousState;

    private ArrayList spinSymbols;
    /// <summary>
    /// Rest positions of the four rows, filled at each spin start and reused as landing spots for
    /// stop and wild symbols; stays null until the first spin.
    /// </summary>
    private Vector3[] spinSymbolPos;
    private int spinSymbolsCount=4;

    /// <summary>
    /// Shared by all reels and reassigned by each reel's Start; symbols built by AddSymbolToReel
    /// and at stop are parented under it.
    /// </summary>
    private static Transform GameBGParent;
    
    /// <summary>
    /// Names of the symbols to land on, indexed by row from the top; InitializeStop and
    /// InitializeWildStops each read four.
    /// </summary>
    private string[] stopSymbols;

    public FSReel() {
            
    }

    #region get; set;section.
    public Vector3 ReelPosition {
        get { return reelPosition; }
    }
    public string[] ReelSymbols {
        get { return reelSymbols; }
    }
    public ReelState State {
        get { return state; }
    }
    public List<FSSymbol> Symbols {
        get { return symbols; }
    }
    public string[] StopSymbols {
        get {
            return stopSymbols;
        }
        set {
            stopSymbols = value;
        }
    }
    #endregion

    void Start(){
        symbols = new List<FSSymbol>();
        WildSymbols = new List<FSSymbol>();
        state = ReelState.IDEAL;
        
        if (this.ReelNumber == 0)
            return;
        // Each reel recomputes the shared constants just before reading them, so the result does
        // not depend on which reel starts first.
        AssignGameConstants();
        LoadReelSymbols(this.ReelNumber);
        InitializeReel();
    }

    private static void AssignGameConstants()
    {
        SetReelConstants();
        SetSymbolConstants();
    }

    private static void SetReelConstants()
    {
        GameBGParent = GameObject.Find("FreeSpinReelBkg").transform;

        // Reel one sits at marker FSReel1-1pos with z forced to 2. Width is the x gap to
        // FSReel2-1pos, and reels two to five are spaced by multiples of it; markers at x=-4 and
        // x=-2 give width 2, putting reel five at x=4.
        Transform firstReelPosition = GameObject.Find("FreeSpinReelBkg").transform.FindChild("FSReel1-1pos");
        Vector3 position = firstReelPosition.position;
        GameConstants.FSREEL_ONE_POSITION = new Vector3(position.x, position.y, 2.0f);
        GameConstants.FSREEL_WIDTH = GameObject.Find("FreeSpinReelBkg").transform.FindChild("FSReel2-1pos").transform.position.x - position.x;
        GameConstants.FSREEL_TWO_POSITION = new Vector3(GameConstants.FSREEL_ONE_POSITION.x + 1*(GameConstants.FSREEL_WIDTH), GameConstants.FSREEL_ONE_POSITION.y, 2.0f);
        GameConstants.FSREEL_THREE_POSITION = new Vector3(GameConstants.FSREEL_ONE_POSITION.x +  2 * (GameConstants.FSREEL_WIDTH), GameConstants.FSREEL_ONE_POSITION.y, 2.0f);
        GameConstants.FSREEL_FOUR_POSITION = new Vector3(GameConstants.FSREEL_ONE_POSITION.x +  3 * (GameConstants.FSREEL_WIDTH), GameConstants.FSREEL_ONE_POSITION.y, 2.0f);
        GameConstants.FSREEL_FIVE_POSITION = new Vector3(GameConstants.FSREEL_ONE_POSITION.x +  4 * (GameConstants.FSREEL_WIDTH), GameConstants.FSREEL_ONE_POSITION.y, 2.0f);
        // AnimateSpin recycles a symbol once it would drop a full symbol height below this
        // fourth-row marker.
        GameConstants.FSREEL_END_POSITION_Y = GameObject.Find("FreeSpinReelBkg").transform.FindChild("FSReel1-4pos").transform.position.y;
    }

    private static void SetSymbolConstants()
    {
        // FSSymbol's constructor resizes every new sprite to this size, so these constants must be
        // set before any symbol is built.
        PackedSprite referenceSymbolSprite = GameObject.Find("FreeSpinReelBkg").transform.FindChild("FSReel1-1pos").GetComponent<PackedSprite>();
        GameConstants.FSSYMBOL_WIDTH = referenceSymbolSprite.width;
        GameConstants.FSSYMBOL_HEIGHT = referenceSymbolSprite.height;
    }

    void LoadReelSymbols(int reelName) {
        switch (reelName) {
            case 1:
                reelPosition = GameConstants.FSREEL_ONE_POSITION;
                break;
            case 2:
                reelPosition = GameConstants.FSREEL_TWO_POSITION;
                break;
            case 3:
                reelPosition = GameConstants.FSREEL_THREE_POSITION;
                break;
            case 4:
                reelPosition = GameConstants.FSREEL_FOUR_POSITION;
                break;
            case 5:
                reelPosition = GameConstants.FSREEL_FIVE_POSITION;
                break;  
        }
        reelSymbols = GetSymbolsFromPayTable();
    }

    private string[] GetSymbolsFromPayTable() {
        string[] symbols = new string[PaytableManager.GetFSInstance().Reels[this.ReelNumber-1].Symbols.Length];
        for (int i=0;i<PaytableManager.GetFSInstance().Reels[this.ReelNumber-1].Symbols.Length;i++) {
            symbols[i] = PaytableManager.GetFSInstance().Reels[this.ReelNumber-1].Symbols[i].Name;
        }
        return symbols;
    }

    void InitializeReel() {
        System.Random randomizer = new System.Random();
        // Next's upper bound is exclusive, so the start index is 0 to Length-6, leaving room for
        // four consecutive reads. A 20-symbol strip starts at 0–14 and reads up to index 17; a
        // strip shorter than five makes Next throw.
        int symbolPointer = randomizer.Next(0, reelSymbols.Length - 4 - 1);
        for (int i = 0; i < 4; i++) {
            Vector3 vector = new Vector3(reelPosition.x, reelPosition.y - GameConstants.FSSYMBOL_HEIGHT*i, reelPosition.z);
            string symbolName = reelSymbols[symbolPointer];
            UnityEngine.Object symbol = Resources.Load(symbolName);
            GameObject symbolObject = AddSymbolToReel(symbol, vector, "symbol" + this.ReelNumber + i);
            FSSymbol fssymbol = new FSSymbol(symbolObject, false, symbolName, this.ReelNumber, i);
            symbols.Add(fssymbol);
            symbolPointer++;
        }
    }

    /// <summary>
    /// Only STOPPED does work here; the other cases just record the state, so InitializeStop runs
    /// once per stop.
    /// </summary>
    void Update() {
        switch ((int)state) {
            case (int)ReelState.SPIN:
                previousState = ReelState.SPIN;
                break;
            case (int)ReelState.STOPPED:
                InitializeStop();
                previousState = ReelState.STOPPED;
                break;
            case (int)ReelState.CELEBRATION:
                previousState = ReelState.CELEBRATION;
                break;
            case (int)ReelState.IDEAL:
                previousState = ReelState.IDEAL;
                break;
        }
    }

    public void Spin() {
        if ((int)State == (int)ReelState.IDEAL)
            StartSpin();
    }

    /// <summary>
    /// Takes effect only while spinning; the symbols are swapped on the next Update, so stopSymbols
    /// must be set by then.
    /// </summary>
    public void Stop() {
        if (State == ReelState.SPIN)
            state = ReelState.STOPPED;
    }

    private void StartSpin() {
        state = ReelState.SPIN;
        InitializeSpin();
        AnimateSpin();
    }

    private GameObject AddSymbolToReel(UnityEngine.Object symbol, Vector3 vector, string name) {
        GameObject symbolGameObject = (GameObject)Instantiate(symbol, vector, transform.rotation);
        if (!string.IsNullOrEmpty(name))
            symbolGameObject.gameObject.name = name;
        symbolGameObject.transform.parent=GameBGParent;
        return symbolGameObject;
    }

    /// <summary>
    /// Each call moves every symbol half a height down; one that would pass a full height below the
    /// end marker is replaced at the top instead. At one call per 0.03 s, that is about 16.7
    /// heights per second.
    /// </summary>
    void AnimateSpin() {
        for (int i = 0; i < symbols.Count; i++) {
            FSSymbol symbol = symbols[i];
            float distanceToMove = GameConstants.FSSYMBOL_HEIGHT / 2;
            float currentPosition = 0; 
            currentPosition = symbol.SymbolObject.transform.position.y - distanceToMove;
            if (currentPosition <= (GameConstants.FSREEL_END_POSITION_Y - GameConstants.FSSYMBOL_HEIGHT)) {
                SwapSymbols(i);
            }
            else {
                symbol.SymbolObject.transform.Translate(Vector3.down * distanceToMove);
            }
        }
    }

    /// <summary>
    /// The replacement goes into the same list slot, one height above the reel origin at z 0. The
    /// FSSymbol keeps its earlier Name.
    /// </summary>
    void SwapSymbols(int currentSymbolIndex) {
        // Range's int upper bound is exclusive, so every strip symbol can be picked here.
        int symbolPointer = UnityEngine.Random.Range(0, reelSymbols.Length);
        string symbolName = reelSymbols[symbolPointer];
        GameObject symbolObject = symbols[currentSymbolIndex].SymbolObject;
        Destroy(symbolObject);
        symbols[currentSymbolIndex].SymbolObject = null;
        GameObject currentSymbol;
        try {
            currentSymbol = (GameObject)Instantiate(Resources.Load(symbolName.ToString()), new Vector3(reelPosition.x, reelPosition.y + GameConstants.FSSYMBOL_HEIGHT, 0), transform.rotation);
        }
        catch (Exception ex) {
            throw ex;
        }
        symbols[currentSymbolIndex].SymbolObject = currentSymbol;
    }

    void InitializeSpin() {
        // The guard holds on the call from StartSpin, because previousState keeps the pre-spin
        // value until the next Update.
        if (this.State == ReelState.SPIN && previousState != ReelState.SPIN) {
            spinSymbolPos = new Vector3[4];
            for (int i = 0; i < spinSymbolsCount; i++) {
                spinSymbolPos[i] = new Vector3(reelPosition.x, reelPosition.y - GameConstants.FSSYMBOL_HEIGHT * i, 0);
            }
            System.Random randomizer = new System.Random();
            // The start index is drawn as in InitializeReel, but only one symbol is read; it
            // becomes the fifth entry, one height above the top row, with position -1.
            int symbolPointer = randomizer.Next(0, reelSymbols.Length - 4 - 1);
            Vector3 vector = new Vector3(reelPosition.x, reelPosition.y+GameConstants.FSSYMBOL_HEIGHT, 0);
            string symbolName = reelSymbols[symbolPointer];
            UnityEngine.Object symbol = Resources.Load(symbolName);
            GameObject symbolObject = AddSymbolToReel(symbol, vector, "symbol" + this.ReelNumber);
            FSSymbol fssymbol = new FSSymbol(symbolObject,false,symbolName,this.ReelNumber,-1);
            symbols.Add(fssymbol);
            symbolPointer++;
            InvokeRepeating("AnimateSpin", 0, 0.03f);
        }
    }

    // STOP SYMBOLS. -----------------------
    void InitializeStop() {
        int lastIndex=0;
        if (State == ReelState.STOPPED && previousState != ReelState.STOPPED) {


            CancelInvoke("AnimateSpin");
            
            
            // With five entries this replaces rows 0–3 with stopSymbols[i] at the rows' rest
            // positions, leaving lastIndex at 3.
            for (int i = 0; i < symbols.Count-1; i++) {
                string symbolName = stopSymbols[i];
                GameObject stopSymbol = (GameObject)Instantiate(Resources.Load(symbolName), spinSymbolPos[i], transform.rotation);
                FSSymbol removeSymbol = symbols[i];
                Destroy(removeSymbol.SymbolObject);
                removeSymbol = null;
                symbols[i] = null;
                FSSymbol newSymbol = new FSSymbol(stopSymbol, true,symbolName.ToString(),this.ReelNumber,i);
                symbols[i]=newSymbol;
                stopSymbol.active = true;
                stopSymbol.transform.parent = GameBGParent;
                stopSymbol.transform.position = new Vector3(spinSymbolPos[i].x, spinSymbolPos[i].y, spinSymbolPos[i].z);
                lastIndex = i;
            }
            // Removes the extra symbol added at spin start, leaving four, and returns to IDEAL so
            // Spin can run again.
            FSSymbol removeTopSymbol = symbols[lastIndex + 1];
            Destroy(removeTopSymbol.SymbolObject);
            removeTopSymbol = null;
            symbols.RemoveAt(lastIndex + 1);
            state = ReelState.IDEAL;
        }
    }

    /// <summary>
    /// Copies the list so the caller's codes are left unchanged, maps the codes a–d to B1–B4, and
    /// keeps any other entry as it is.
    /// </summary>
    public void InitializeWildStops(List<string> Wild) {
        
        List<string> checkWildSymbols = new List<string>(Wild);

        for(int i=0;i<checkWildSymbols.Count;i++)
        {
            if(checkWildSymbols[i].ToString()=="a")
            {
                checkWildSymbols[i]="B1";   
            }
            else if(checkWildSymbols[i].ToString()=="b")
            {
                checkWildSymbols[i]="B2";   
            }
            else if(checkWildSymbols[i].ToString()=="c")
            {
                checkWildSymbols[i]="B3";   
            }
            else if(checkWildSymbols[i].ToString()=="d")
            {
                checkWildSymbols[i]="B4";   
            }
        }



        // For each row whose stop symbol matches a wild entry, places a WX at z-1 over it;
        // duplicate matching entries create duplicate overlays.
        for(int i=0;i<4;i++)
        {
            for(int j=0;j<checkWildSymbols.Count;j++)
            {
                if(this.stopSymbols[i]==checkWildSymbols[j])
                {
                    GameObject stopSymbol = (GameObject)Instantiate(Resources.Load("WX"), spinSymbolPos[i], transform.rotation);
                    FSSymbol newSymbol = new FSSymbol(stopSymbol, true,"WX".ToString(),this.ReelNumber,i);
                    WildSymbols.Add(newSymbol);
                    stopSymbol.active = true;
                    stopSymbol.transform.parent = GameBGParent;
                    stopSymbol.transform.position = new Vector3(spinSymbolPos[i].x, spinSymbolPos[i].y, spinSymbolPos[i].z-1);
                }
            }
        }
    }

    public void ClearWildSymbols(){
        if((WildSymbols!=null)&&WildSymbols.Count>0)
        {
            for(int i=0;i<WildSymbols.Count;i++)
            {
                FSSymbol wildsymbol = WildSymbols[i];
                Destroy(wildsymbol.SymbolObject);
                wildsymbol=null;
            }
            WildSymbols.Clear();
        }
    }
}
