/*
 * Holds one reel symbol's object, name, reel and position, plus an animate flag, behind plain
 * get/set properties.
 */
using UnityEngine;

public class Symbol
{
	GameObject gameObject;
	bool animate;
	string name;
	int reelName;
	int position;

    public Symbol()
	{
    }

	/// <summary>
	/// The object must have a PackedSprite, since its width and height are set to the symbol
	/// constants at once. The parameterless constructor, and setting SymbolObject later, skip this
	/// resize.
	/// </summary>
	public Symbol(GameObject gameObject, bool animate, string name, int reelName, int position)
	{
        this.gameObject = gameObject;
        this.animate = animate;
        this.name = name;
        this.reelName = reelName;
        this.position = position;

        PackedSprite ps = gameObject.GetComponent<PackedSprite>();
        ps.width = GameConstants.SYMBOL_WIDTH;
        ps.height = GameConstants.SYMBOL_HEIGHT;
    }

    public GameObject SymbolObject
	{
        set { this.gameObject = value; }
        get { return gameObject; }
    }

    public bool Animate
	{
        set { this.animate = value; }
        get { return animate; }
    }

    public string Name
	{
        set { this.name = value; }
        get { return name; }
    }

    public int ReelName
	{
        set { this.reelName = value; }
        get { return reelName; }
    }

    public int Position
	{
        set { this.position = value; }
        get { return position; }
    }


}
