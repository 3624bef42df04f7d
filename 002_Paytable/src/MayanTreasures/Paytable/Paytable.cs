/*
 * Object model for a slot paytable that XmlSerializer reads from XML, plus the result types that
 * PaytableManager returns. The XML attributes map elements onto Paytable, its Reels of weighted
 * SymbolDefs, Paylines of five Stops each, LinePays WinRecords holding regex patterns, ScatterPays
 * Patterns and SymbolDefines name-to-alias pairs. WinRecord serves both as a paytable entry and,
 * through its XmlIgnore members, as a win produced at run time.
 */
namespace MayanTreasures.Paytable
{

	using UnityEngine;
	using System.Collections.Generic;
	using System.Xml;	
	using System.Xml.Serialization;


    public class SlotResult
    {
		/// <summary>
		/// VisualStops is indexed [reel, row] with six rows per reel. The draw methods in
		/// PaytableManager also build a four-row [row, reel] grid, but the results they return set
		/// only VisualStops.
		/// </summary>
		public string[,] VisualStops { get; set; }
		public string[,] Stops { get; set; }

	    public List<WinRecord> Wins { get; set; }

	    public int TotalWin { get; set; }

	    public List<Feature> Features { get; set; }
    }

    public class GameParameters
    {
		public int LinesBet { get; set; }

	    public int BetPerLine { get; set; }
	    /// <summary>
	    /// When GaffStops is non-null, PaytableManager.DrawStops uses entry i directly as reel i's
	    /// stop index instead of drawing one, so it needs one valid index per reel. The free-spin
	    /// draw ignores it.
	    /// </summary>
	    public int[] GaffStops { get; set; }
    }

    public class Paytable
    {
	    [XmlElement(ElementName = "LinePays", Type = typeof(Linepays))]
	    public Linepays LinePays{ get; set; }

	    [XmlElement(ElementName = "Paylines", Type = typeof(Paylines))]	 
		public Paylines PayLines { get; set; }
			 
	    [XmlArray(ElementName = "Reels"),
		 XmlArrayItem(ElementName = "Reel", Type = typeof(Reel))]
		 public Reel[] Reels { get; set; }

	    [XmlArray(ElementName = "Symbols")]
	    [XmlArrayItem(ElementName = "Symbol", Type = typeof(string))]
	    public string[] Symbols { get; set; }

		[XmlArray(ElementName ="ScatterPays")]
		[XmlArrayItem(ElementName = "Pattern", Type   = typeof(Pattern))]
		 public Pattern[] ScatterPays { get; set; }

		[XmlArray(ElementName = "SymbolDefines")]
		[XmlArrayItem(ElementName = "Symbol", Type = typeof(SymDefine))]
		public SymDefine[] SymbolDefines { get; set; }

		/// <summary>
		/// This is private, so XmlSerializer never fills it and GetSymbolDefines returns null until
		/// init has built it.
		/// </summary>
		private Dictionary<string, string> SymDefines { get; set; }

		public int TotalReels
        {
            get { return this.Reels.Length; }
        }

	    public Dictionary<string, string> GetSymbolDefines()
	    {
		    return this.SymDefines;
	    }

		/// <summary>
		/// Must run once after deserialization and before any draw or scoring; CreatePaytable and
		/// CreateFSPaytable call it. Dictionary.Add throws if two SymbolDefines share a Name.
		/// </summary>
		public void init()
		{
			if (Reels != null)
			{
				for (int i = 0; i < this.Reels.Length; ++i)
				{
					Reels[i].init();
				}
			}

			SymDefines = new Dictionary<string, string>();

			foreach (SymDefine symDefine in this.SymbolDefines)
			{
				SymDefines.Add(symDefine.Name, symDefine.Alias);
			}
		}
    }

    public class Reel
    {
	    public int TotalWeight
	    {
		    get;
			set;
	    }

	    [XmlAttribute(AttributeName = "No")]
	    public int Number
        {
            get;
            set;
        }

        [XmlElement(ElementName = "Symbol")]
        public SymbolDef[] Symbols
        {
            get;
            set;
        }

        public void init()
        {
            // TotalWeight is reset before summing, so a second init call does not double it;
            // weights 3, 0 and 5 give 8. A reel with no Symbols ends at 0, overwriting any value
            // the XML supplied.
            this.TotalWeight = 0;
            if (Symbols != null)
            {
                for (int i = 0; i < this.Symbols.Length; ++i)
                {
                    this.TotalWeight += this.Symbols[i].Weight;
                }
            }
        }
    }

    public class Linepays
    {
	    [XmlElement(ElementName = "WinRecord", Type = typeof(WinRecord))]
	    public WinRecord[] WinRecords { get; set; }
    }

	/// <summary>
	/// One scatter combination. Each ReelN holds a symbol name to look for in any of that reel's
	/// four evaluation rows, or "." for no requirement. BonusID is copied into the Feature produced
	/// when all five reels match.
	/// </summary>
	public class Pattern
	{
		[XmlElement("Reel1")]
		public string Reel1 { get; set; }

		[XmlElement("Reel2")]
		public string Reel2 { get; set; }

		[XmlElement("Reel3")]
		public string Reel3 { get; set; }

		[XmlElement("Reel4")]
		public string Reel4 { get; set; }

		[XmlElement("Reel5")]
		public string Reel5 { get; set; }

		[XmlElement("BonusID")]
		public int BonusID { get; set; }
	}

    public class SymbolDef
    {
	    [XmlElement("Name")]
	    public string Name { get; set; }

	    [XmlElement("Weight")]
	    public int Weight { get; set; }
    }
	public class Feature
	{
		/// <summary>
		/// One entry per reel: the row 0 to 3 where the scatter symbol was found, or -1 for a reel
		/// whose pattern was ".".
		/// </summary>
		public int[] FeatureRowindex {get; set; }
		public int BonusID {get; set; }
	}

    public class WinRecord
    {
	    [XmlElement("MultiplyBetBy")]
	    public int MultiplyBetBy { get; set; }

	    [XmlElement("Id")]
	    public int Id { get; set; }

	    [XmlElement("Win")]
	    public int Win { get; set; }

	    [XmlElement(ElementName = "Pattern")]
	    public string Pattern { get; set; }

	    [XmlElement(ElementName = "HiliteLength")]
	    public int HiliteLength { get; set; }

		/// <summary>
		/// The XmlIgnore members are filled only on copies made during scoring. SymbolRowIndex
		/// holds the five rows in the four-row grid, Stops the five symbol names on the line, and
		/// LineNo the 1-based payline number.
		/// </summary>
		[XmlIgnore]
        public int[] SymbolRowIndex {get; set;}

		[XmlIgnore]
		public string[] Stops {get; set; }
		[XmlIgnore]
		public int LineNo {get; set; }

		/// <summary>
		/// Indexes Stops[0] to Stops[4], so it is meant for scored copies, whose Stops is always
		/// built with five entries.
		/// </summary>
		public override string ToString ()
		{
			return string.Format ("Win: {0}, MultiplyBetBy {1}, Pattern: {2}, Line {3}, Stops {4} {5} {6} {7} {8}", this.Win, this.MultiplyBetBy, this.Pattern, this.LineNo, this.Stops [0], this.Stops [1], this.Stops [2], this.Stops [3], this.Stops [4]);
		}
    }

    public class FeatureRecord
    {

    }

	public class SymDefine
	{
		[XmlElement(ElementName = "Name")]
		public string Name { get; set; }
		[XmlElement(ElementName = "Alias")]
		public string Alias { get; set; }
	}

	public class Paylines
	{
		[XmlElement(ElementName = "line",Type = typeof(Line))]
		public Line[] Lines { get; set; }
	}

	public class Stop
	{    
		[XmlElement(ElementName = "ColumnIndex",Type = typeof(int))]
		public int ColumnIndex { get; set; }    

		[XmlElement(ElementName = "RowIndex",Type = typeof(int))]    
		public int RowIndex { get; set; }
	}

	/// <summary>
	/// Each Stop's ColumnIndex is read as a 1-based reel number, and its RowIndex is shifted by +1
	/// into the four-row grid. RowIndex 0 therefore picks the drawn stop itself, and usable values
	/// run from -1 to 2.
	/// </summary>
	public class Line
	{
		[XmlAttribute(AttributeName = "No")]
		public int Number { get; set; }

		[XmlElement(ElementName = "Stop1", Type = typeof(Stop))]
		public Stop Stop1 { get; set; }

		[XmlElement(ElementName = "Stop2", Type = typeof(Stop))]
		public Stop Stop2 { get; set; }

		[XmlElement(ElementName = "Stop3", Type = typeof(Stop))]
		public Stop Stop3 { get; set; }

		[XmlElement(ElementName = "Stop4", Type = typeof(Stop))]
		public Stop Stop4 { get; set; }

		[XmlElement(ElementName = "Stop5", Type = typeof(Stop))]
		public Stop Stop5 { get; set; }
	}
}
