/*
 * Pairs a symbol's scene object with its name, reel number and row, and resizes its PackedSprite
 * to the shared free-spin symbol size when built. FSReel must set those constants first.
 */
using UnityEngine;

public class FSSymbol {

    private GameObject gameObject;
    private bool animate;
    private string name;
    private int reelName;
    /// <summary>
    /// Row index from the top; FSReel uses -1 for the extra symbol above the reel during a spin.
    /// </summary>
    private int position;

    public FSSymbol() {

    }

    /// <summary>
    /// The object must carry a PackedSprite; otherwise GetComponent returns null and setting its
    /// width throws.
    /// </summary>
    public FSSymbol(GameObject gameObject, bool animate, string name, int reelName, int position) {
        this.gameObject = gameObject;
        this.animate = animate;
        this.name = name;
        this.reelName = reelName;
        this.position = position;
        PackedSprite symbol = this.gameObject.GetComponent<PackedSprite>();
        symbol.width=GameConstants.FSSYMBOL_WIDTH;
        symbol.height=GameConstants.FSSYMBOL_HEIGHT;
    }

    #region get; set; implemenations.

    public GameObject SymbolObject
    {
        get { return gameObject; }
        set { gameObject = value; }
    }
    public bool Animate {
        get { return animate; }
        set { animate = value; }
    }
    public string Name {
        get { return name; }
        set { name = value; }
    }
    public int ReelName {
        get { return reelName; }
        set { reelName = value; }
    }
    public int Position {
        get { return position; }
        set { position = value; }
    }
    #endregion
}
