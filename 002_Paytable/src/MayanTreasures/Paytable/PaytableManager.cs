/*
 * Static engine that spins the reels and scores the result for a base game and a free-spin game,
 * each backed by its own lazily loaded Paytable and its own list of compiled line regexes.
 * GetResult and GetFSResult draw a stop per reel and read a six-row visible window and a four-row
 * evaluation grid around it. They then walk the bet paylines, turning each line's symbols into an
 * alias string that is matched against the WinRecord patterns in order. Each regex list must stay
 * index-aligned with its paytable's WinRecords, which holds because it is built right after the
 * paytable is created. Only the base game also checks scatter patterns to produce Features.
 */
namespace MayanTreasures.Paytable
{
    using UnityEngine;
    using System.Collections.Generic;
    using System.IO;
    using System.Xml.Serialization;
    using System.Text ;  
    using System.Text.RegularExpressions ;

    public class PaytableManager
    {
	    /// <summary>
	    /// Each paytable and regex list is process-wide static state, created once on first access
	    /// and then shared by every call.
	    /// </summary>
	    private static Paytable _paytable;

	    private static Paytable _fsPaytable;

	    /// <summary>
	    /// Entry j is the compiled Pattern of LinePays.WinRecords[j]. GenerateWinRecord reads both
	    /// by the same index, so the list must be rebuilt whenever the records change.
	    /// </summary>
	    private static List<Regex> _linePattern;

		private static List<Regex> _fsLinePattern;

	    /// <summary>
	    /// One cryptographic generator shared by every draw through GetRNG.
	    /// </summary>
	    private static readonly System.Security.Cryptography.RandomNumberGenerator _rng = System.Security.Cryptography.RandomNumberGenerator.Create();
	    
	    /// <summary>
	    /// Returns the cached base paytable. On the first call it loads the paytable and compiles
	    /// its line regexes; later calls skip LoadRegex.
	    /// </summary>
	    public static Paytable GetInstance()
	    {
	
		    if(_paytable != null)
		    {
			    return _paytable;
		    }
		    else
		    {
			    _paytable = CreatePaytable();
			    LoadRegex();
			    return _paytable;
		    }
	    }

		/// <summary>
		/// Reads _paytable, so it must run after that field is set. It replaces the whole list with
		/// one Regex per WinRecord, in record order.
		/// </summary>
		public static void LoadRegex()
	    {
		    _linePattern = new List<Regex>(_paytable.LinePays.WinRecords.Length);

		    for (int index = 0; index < _paytable.LinePays.WinRecords.Length; ++index)
		    {
			    Regex regex = new Regex(_paytable.LinePays.WinRecords[index].Pattern);
			    _linePattern.Add(regex);
		    }
	    }

		/// <summary>
		/// Same as LoadRegex, but for the free-spin paytable and _fsLinePattern.
		/// </summary>
		public static void LoadFSRegex()
	    {
		    _fsLinePattern = new List<Regex>(_fsPaytable.LinePays.WinRecords.Length);

		    for (int index = 0; index < _fsPaytable.LinePays.WinRecords.Length; ++index)
		    {
			    Regex regex = new Regex(_fsPaytable.LinePays.WinRecords[index].Pattern);
			    _fsLinePattern.Add(regex);
		    }
	    }
	
	    public static Paytable GetFSInstance()
	    {

		    if(_fsPaytable != null)
		    {
				return _fsPaytable;
		    }
		    else
		    {
				_fsPaytable = CreateFSPaytable();
			    LoadFSRegex();
				return _fsPaytable;
		    }
	    }
	
	    /// <summary>
	    /// Loads the text asset by its resource name, deserializes it into a Paytable and runs
	    /// init. The as-cast yields null instead of throwing when the result is not a Paytable, and
	    /// init is skipped in that case.
	    /// </summary>
	    public static Paytable CreateFSPaytable() {
			TextAsset textAsset = (TextAsset)Resources.Load("FSPaytable");	        
        
		    using(TextReader reader = new StringReader(textAsset.text))
		    {

			    XmlSerializer xmlSerializer = new XmlSerializer(typeof(Paytable));

			    Paytable paytable = xmlSerializer.Deserialize(reader) as Paytable;

			    if (paytable != null)
				    paytable.init();
	        
			    return paytable;
		    }
	    }

	    /// <summary>
	    /// Same steps as CreateFSPaytable with the base game's resource name. It is private and
	    /// reached only through GetInstance.
	    /// </summary>
	    private static Paytable CreatePaytable()
	    {
		    TextAsset textAsset = (TextAsset)Resources.Load("paytable85");	        
        
		    using(TextReader reader = new StringReader(textAsset.text))
		    {

			    XmlSerializer xmlSerializer = new XmlSerializer(typeof(Paytable));

			    Paytable paytable = xmlSerializer.Deserialize(reader) as Paytable;

			    if (paytable != null)
				    paytable.init();
	        
			    return paytable;
		    }
	    }

	    /// <summary>
	    /// Returns a uniform value in [min, max) by rejection sampling, or min when the range is
	    /// empty. limit is the largest multiple of range not above uint.MaxValue, and raw values at
	    /// or past it are redrawn so that every remainder is equally likely. For range 10,
	    /// uint.MaxValue % 10 is 5, so limit is 4294967290 and raw values 4294967290 to 4294967295
	    /// are rejected.
	    /// </summary>
	    private static int GetRNG(int min, int max)
	    {
				if (max <= min)
					return min;

				uint range = (uint)(max - min);
				uint limit = uint.MaxValue - uint.MaxValue % range;
				byte[] buffer = new byte[4];
				uint value;
				do
				{
					_rng.GetBytes(buffer);
					value = System.BitConverter.ToUInt32(buffer, 0);
				} while (value >= limit);

				return (int)(min + value % range);
	    }	
		
	    /// <summary>
	    /// Base-game spin: draws stops (honouring GaffStops), scores paylines and scatters, and
	    /// packs the six-row window, wins, total and features into a SlotResult.
	    /// </summary>
	    public static SlotResult GetResult(GameParameters gameData)
	    {
		    string[,] visualStops;

		    string[,] stops;
	
		    DrawStops(out visualStops, out stops, gameData.GaffStops);
	
		    int totalWin;
	
		    List<Feature> featuresRecord;
	
		    List<WinRecord> winRecord = GenerateWinRecord(gameData, stops, out totalWin, out featuresRecord);
	
		    SlotResult result = new SlotResult() { VisualStops = visualStops, Wins = winRecord, TotalWin = totalWin, Features = featuresRecord };

		    return result;
	    }

	    /// <summary>
	    /// Free-spin spin: draws from the free-spin paytable with no gaff option and scores lines
	    /// with the given Wilds substituted. No Features are returned.
	    /// </summary>
	    public static SlotResult GetFSResult(GameParameters gameData, List<string> Wilds)
	    {
		    string[,] visualStops;

		    string[,] stops;
	
		    DrawFSStops(out visualStops, out stops);
	
		    int totalWin;
	
		    List<WinRecord> winRecord = GenerateFSWinRecord(gameData, stops,Wilds, out totalWin);
	
		    SlotResult result = new SlotResult() { VisualStops = visualStops, Wins = winRecord, TotalWin = totalWin };

		    return result;
	    }

	    /// <summary>
	    /// For each reel, picks a centre index, either weighted at random or taken from gaffStops,
	    /// then copies the symbol names around it into both grids.
	    /// </summary>
	    private static void DrawStops(out string[,] visualStops, out string[,] stops, int[] gaffStops)
	    {
		    Paytable paytable = GetInstance();
	
		    visualStops = new string[paytable.Reels.Length, 6];
	
		    stops = new string[4, paytable.Reels.Length];
	
		    for(int i = 0; i < paytable.TotalReels; i++)
		    {
			    int rng; 
			    int rngStop;
			    if(gaffStops == null)
			    {
				    rng = GetRNG(0, paytable.Reels[i].TotalWeight);
					
				    rngStop = MapRNGtoStop(i, rng);
			    }
			    else
			    {
				    rngStop = gaffStops[i];
			    }
			
			    int reelLength = paytable.Reels[i].Symbols.Length;
			
			    // Adding reelLength before % keeps each index non-negative, since C# % keeps the
			    // dividend's sign. With reelLength 20 and rngStop 0 the indices come out 18, 19,
			    // 1, 2 and 3. For the -2 offset this holds as long as the reel has at least two
			    // symbols.
			    int aboveStopIndex = (rngStop-2 + reelLength)%reelLength;
			    int topStopIndex = (rngStop-1 + reelLength)%reelLength;
			    int bottomStopIndex = (rngStop+1 + reelLength)%reelLength;
			    int belowStopIndex = (rngStop+2 + reelLength)%reelLength;
			    int belowBelowStopIndex = (rngStop+3 + reelLength)%reelLength;
			
			    visualStops[i, 0] = paytable.Reels[i].Symbols[aboveStopIndex].Name;
			    visualStops[i, 1] = paytable.Reels[i].Symbols[topStopIndex].Name;
			    visualStops[i, 2] = paytable.Reels[i].Symbols[rngStop].Name;
			    visualStops[i, 3] = paytable.Reels[i].Symbols[bottomStopIndex].Name;
			    visualStops[i, 4] = paytable.Reels[i].Symbols[belowStopIndex].Name;
			    visualStops[i, 5] = paytable.Reels[i].Symbols[belowBelowStopIndex].Name;
			
			    // The evaluation grid holds reel positions rngStop-1 to rngStop+2, matching visual
			    // rows 1 to 4, so row 1 of stops is the drawn symbol.
			    stops[0, i] = paytable.Reels[i].Symbols[topStopIndex].Name;
			    stops[1, i] = paytable.Reels[i].Symbols[rngStop].Name;
			    stops[2, i] = paytable.Reels[i].Symbols[bottomStopIndex].Name;
			    stops[3, i] = paytable.Reels[i].Symbols[belowStopIndex].Name;
		    }
	    }

		/// <summary>
		/// Mirrors DrawStops against the free-spin paytable, but always draws at random and has no
		/// gaff parameter.
		/// </summary>
		private static void DrawFSStops(out string[,] visualStops, out string[,] stops)
	    {
		    Paytable paytable = GetFSInstance();
	
		    visualStops = new string[paytable.Reels.Length, 6];
	
		    stops = new string[4, paytable.Reels.Length];
	
		    for(int i = 0; i < paytable.TotalReels; i++)
		    {
				int rng = GetRNG(0, paytable.Reels[i].TotalWeight);
				int rngStop = MapFSRNGtoStop(i, rng);
			
			    int reelLength = paytable.Reels[i].Symbols.Length;
			
			    int aboveStopIndex = (rngStop-2 + reelLength)%reelLength;
			    int topStopIndex = (rngStop-1 + reelLength)%reelLength;
			    int bottomStopIndex = (rngStop+1 + reelLength)%reelLength;
			    int belowStopIndex = (rngStop+2 + reelLength)%reelLength;
			    int belowBelowStopIndex = (rngStop+3 + reelLength)%reelLength;
			
			    visualStops[i, 0] = paytable.Reels[i].Symbols[aboveStopIndex].Name;
			    visualStops[i, 1] = paytable.Reels[i].Symbols[topStopIndex].Name;
			    visualStops[i, 2] = paytable.Reels[i].Symbols[rngStop].Name;
			    visualStops[i, 3] = paytable.Reels[i].Symbols[bottomStopIndex].Name;
			    visualStops[i, 4] = paytable.Reels[i].Symbols[belowStopIndex].Name;
			    visualStops[i, 5] = paytable.Reels[i].Symbols[belowBelowStopIndex].Name;
			
			    stops[0, i] = paytable.Reels[i].Symbols[topStopIndex].Name;
			    stops[1, i] = paytable.Reels[i].Symbols[rngStop].Name;
			    stops[2, i] = paytable.Reels[i].Symbols[bottomStopIndex].Name;
			    stops[3, i] = paytable.Reels[i].Symbols[belowStopIndex].Name;
		    }
	    }

	    /// <summary>
	    /// Walks the reel, subtracting each symbol's weight from virtualStop, and stops at the
	    /// first positive-weight symbol that drives it below zero. With weights 3, 0 and 5, values
	    /// 0 to 2 map to index 0 and values 3 to 7 map to index 2, while the weight-0 symbol is
	    /// never chosen. Because GetRNG keeps virtualStop below TotalWeight, a break is reached
	    /// whenever TotalWeight is positive and no weight is negative.
	    /// </summary>
	    private static int MapRNGtoStop(int reelNum, int virtualStop)
	    {
		    int i = 0;
		    int symbolWeight = 0;
		    Paytable paytable = GetInstance();

		    for(i = 0; i < paytable.Reels[reelNum].Symbols.Length; i++)
		    {
			    symbolWeight = paytable.Reels[reelNum].Symbols[i].Weight;
			
			    virtualStop -= symbolWeight;
			
			    if(symbolWeight > 0 && virtualStop < 0)
			    {
				    break;
			    }
		    }

		    return i;
	    }

	    /// <summary>
	    /// Identical walk over the free-spin paytable's reels.
	    /// </summary>
	    private static int MapFSRNGtoStop(int reelNum, int virtualStop)
	    {
		    int i = 0;
		    int symbolWeight = 0;
		    Paytable paytable = GetFSInstance();

		    for(i = 0; i < paytable.Reels[reelNum].Symbols.Length; i++)
		    {
			    symbolWeight = paytable.Reels[reelNum].Symbols[i].Weight;
			
			    virtualStop -= symbolWeight;
			
			    if(symbolWeight > 0 && virtualStop < 0)
			    {
				    break;
			    }
		    }

		    return i;
	    }
	
	    /// <summary>
	    /// Scores the first LinesBet paylines, in Paylines order, then the scatter patterns. Each
	    /// line becomes a string of its five symbols' aliases, so every symbol name in the grid
	    /// needs a SymbolDefines entry or the dictionary lookup throws.
	    /// </summary>
	    public static List<WinRecord> GenerateWinRecord(GameParameters gameData, string[,] stops, out int totalWin, out List<Feature> Features)
	    {
		    totalWin = 0;

		    bool Match = false;

		    int WinReturn = 0;

		    WinRecord winRecord = null;

		    Paytable paytable = GetInstance();

		    Dictionary<string, string> defines = paytable.GetSymbolDefines();

			Pattern[] ScatterPays = paytable.ScatterPays;

		    WinRecord[] winRecords = paytable.LinePays.WinRecords;

			Features = new List<Feature> ();

			Line[] LineArray = paytable.PayLines.Lines;

		    List<WinRecord> winRecordList = new List<WinRecord>();

		    for(int i = 0; i < gameData.LinesBet; ++i)
		    {
			    StringBuilder fullString = new StringBuilder();

				fullString.Append(defines[stops[LineArray[i].Stop1.RowIndex+1, LineArray[i].Stop1.ColumnIndex-1]])
				    .Append(defines[stops[LineArray[i].Stop2.RowIndex+1, LineArray[i].Stop2.ColumnIndex-1]])
				    .Append(defines[stops[LineArray[i].Stop3.RowIndex+1, LineArray[i].Stop3.ColumnIndex-1]])
				    .Append(defines[stops[LineArray[i].Stop4.RowIndex+1, LineArray[i].Stop4.ColumnIndex-1]])
				    .Append(defines[stops[LineArray[i].Stop5.RowIndex+1, LineArray[i].Stop5.ColumnIndex-1]]);

			    string pattern = fullString.ToString();
			
			    // Patterns are tried in WinRecord order and the first match ends the search, so
			    // each line pays at most once and earlier records take priority.
			    for(int j = 0; j < winRecords.Length; ++j)
			    {
				    if(_linePattern[j].IsMatch(pattern))
				    {

					    int[] symbolPosition = new int[5];
					    symbolPosition[0] = LineArray [i].Stop1.RowIndex + 1;
					    symbolPosition[1] = LineArray [i].Stop2.RowIndex + 1;
					    symbolPosition[2] = LineArray [i].Stop3.RowIndex + 1;
					    symbolPosition[3] = LineArray [i].Stop4.RowIndex + 1;
					    symbolPosition[4] = LineArray [i].Stop5.RowIndex + 1;

					   string[] Stop =  new string[5];

					    Stop[0] = stops[LineArray[i].Stop1.RowIndex+1, LineArray[i].Stop1.ColumnIndex-1];
					    Stop[1] =  stops[LineArray[i].Stop2.RowIndex+1, LineArray[i].Stop2.ColumnIndex-1];
					    Stop[2] =  stops[LineArray[i].Stop3.RowIndex+1, LineArray[i].Stop3.ColumnIndex-1];
					    Stop[3] =  stops[LineArray[i].Stop4.RowIndex+1, LineArray[i].Stop4.ColumnIndex-1];
					    Stop[4] =  stops[LineArray[i].Stop5.RowIndex+1, LineArray[i].Stop5.ColumnIndex-1];
					
					    // Filling a new record leaves the paytable's shared WinRecords untouched
					    // while the per-line fields are set.
					    winRecord = new WinRecord();
					
					    winRecord.MultiplyBetBy = winRecords[j].MultiplyBetBy;
					    winRecord.Pattern = winRecords[j].Pattern;
					    winRecord.Win = winRecords[j].Win;
					    winRecord.Id = winRecords[j].Id;
					    winRecord.HiliteLength = winRecords[j].HiliteLength;
						winRecord.Stops = Stop;
						winRecord.LineNo = i+1;
						winRecord.SymbolRowIndex = symbolPosition;
					    winRecordList.Add(winRecord);

					    // When MultiplyBetBy times BetPerLine is 0, Win is added as a flat amount;
					    // otherwise it is scaled. Win 5 with MultiplyBetBy 1 and BetPerLine 2 adds
					    // 10, while MultiplyBetBy 0 adds 5 whatever the bet.
					    WinReturn = winRecord.MultiplyBetBy * gameData.BetPerLine;
					    if(WinReturn == 0) totalWin += winRecord.Win;
					    else totalWin += (winRecord.Win * winRecord.MultiplyBetBy * gameData.BetPerLine);
					    break;
				    }
			    }
		    }

		    // Both buffers are reused across patterns, which is why a full match clones aPosition
		    // before storing it.
		    string[] ScatterStop = new string[5];
		    int[] aPosition = new int[5];

		    for(int i = 0; i < ScatterPays.Length; ++i)
		    {

				Feature feature = new Feature();

			    ScatterStop [0] = ScatterPays[i].Reel1;
			    ScatterStop [1] = ScatterPays[i].Reel2;
			    ScatterStop [2] = ScatterPays[i].Reel3;
			    ScatterStop [3] = ScatterPays[i].Reel4;
			    ScatterStop [4] = ScatterPays[i].Reel5;

			    for (int j = 0; j < 5; j++) 
				{
					// A named reel matches if its symbol name appears in any of the four rows, and
					// the first such row is recorded. The comparison is against names, not
					// aliases.
					if (ScatterStop [j] != ".") 
					{
						Match = false;

						for (int s = 0; s < 4; s++) 
						{
							if (stops [s, j] == ScatterStop [j]) 
							{
								Match = true;
								aPosition [j] = s;
								break;
							}
						}
					}
					else
					{
						Match = true;
						aPosition[j] = -1;
					}

					// A failed reel abandons this pattern. Only a pattern that reaches the fifth
					// reel with every reel matched adds a Feature, and several patterns can each
					// add one. Scatters never change totalWin.
					if (!Match)
						break;

					if (Match) 
					{
						if (j == 4) 
						{
							feature.FeatureRowindex = (int[])aPosition.Clone();
							feature.BonusID = ScatterPays [i].BonusID;
							Features.Add (feature);
						}
					}
				}
	    	}

		    return winRecordList;
	    }

		/// <summary>
		/// Free-spin line scoring: the same per-line matching and payout as GenerateWinRecord, run
		/// against the free-spin paytable and _fsLinePattern, with no scatter pass.
		/// </summary>
		public static List<WinRecord> GenerateFSWinRecord(GameParameters gameData, string[,] stops, List<string> Wild, out int totalWin)
	    {
		    totalWin = 0;

		    bool Match = false;

		    int WinReturn = 0;

		    WinRecord winRecord = null;

		    Paytable paytable = GetFSInstance();

		    Dictionary<string, string> defines = paytable.GetSymbolDefines();

		    WinRecord[] winRecords = paytable.LinePays.WinRecords;

			Line[] LineArray = paytable.PayLines.Lines;

		    List<WinRecord> winRecordList = new List<WinRecord>();

		    for(int i = 0; i < gameData.LinesBet; ++i)
		    {
			    StringBuilder fullString = new StringBuilder();

				fullString.Append(defines[stops[LineArray[i].Stop1.RowIndex+1, LineArray[i].Stop1.ColumnIndex-1]])
				    .Append(defines[stops[LineArray[i].Stop2.RowIndex+1, LineArray[i].Stop2.ColumnIndex-1]])
				    .Append(defines[stops[LineArray[i].Stop3.RowIndex+1, LineArray[i].Stop3.ColumnIndex-1]])
				    .Append(defines[stops[LineArray[i].Stop4.RowIndex+1, LineArray[i].Stop4.ColumnIndex-1]])
				    .Append(defines[stops[LineArray[i].Stop5.RowIndex+1, LineArray[i].Stop5.ColumnIndex-1]]);

				// Each string in Wild replaces every occurrence of itself in the alias string with
				// "w", so entries must be alias text. Aliases A, B, C, A, D with Wild ["A"] become
				// wBCwD before matching.
				if (Wild != null && Wild.Count > 0)
				{
					foreach(string SymName in Wild)
					{
						fullString = fullString.Replace(SymName, "w");
					}
				}

			    string pattern = fullString.ToString();
			
			    for(int j = 0; j < winRecords.Length; ++j)
			    {
				    if(_fsLinePattern[j].IsMatch(pattern))
				    {

					    int[] symbolPosition = new int[5];
					    symbolPosition[0] = LineArray [i].Stop1.RowIndex + 1;
					    symbolPosition[1] = LineArray [i].Stop2.RowIndex + 1;
					    symbolPosition[2] = LineArray [i].Stop3.RowIndex + 1;
					    symbolPosition[3] = LineArray [i].Stop4.RowIndex + 1;
					    symbolPosition[4] = LineArray [i].Stop5.RowIndex + 1;

					   string[] Stop =  new string[5];

						Stop[0] = stops[LineArray[i].Stop1.RowIndex+1, LineArray[i].Stop1.ColumnIndex-1];
						Stop[1] =  stops[LineArray[i].Stop2.RowIndex+1, LineArray[i].Stop2.ColumnIndex-1];
						Stop[2] =  stops[LineArray[i].Stop3.RowIndex+1, LineArray[i].Stop3.ColumnIndex-1];
						Stop[3] =  stops[LineArray[i].Stop4.RowIndex+1, LineArray[i].Stop4.ColumnIndex-1];
						Stop[4] =  stops[LineArray[i].Stop5.RowIndex+1, LineArray[i].Stop5.ColumnIndex-1];
					
					    winRecord = new WinRecord();
					
					    winRecord.MultiplyBetBy = winRecords[j].MultiplyBetBy;
					    winRecord.Pattern = winRecords[j].Pattern;
					    winRecord.Win = winRecords[j].Win;
					    winRecord.Id = winRecords[j].Id;
					    winRecord.HiliteLength = winRecords[j].HiliteLength;
						winRecord.Stops = Stop;
						winRecord.LineNo = i+1;
						winRecord.SymbolRowIndex = symbolPosition;
					    winRecordList.Add(winRecord);

					    WinReturn = winRecord.MultiplyBetBy * gameData.BetPerLine;
					    if(WinReturn == 0) totalWin += winRecord.Win;
					    else totalWin += (winRecord.Win * winRecord.MultiplyBetBy * gameData.BetPerLine);
					    break;
				    }
			    }
		    }

		    return winRecordList;
	    }
    }
}
