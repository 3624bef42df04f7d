/*
 * Provides an in-game menu for choosing a forced outcome for the reels. A "GaffMenu" button
 * toggles the menu, OnGUI draws the choices as a three-column grid, and clicking one stores it in
 * a static field and closes the menu. Other code can then call the static GetGaffStops to get a
 * five-element array of stop values for the stored choice, or null for normal play, and
 * ClearGaffStops returns the selection to NormalPlay. Because the selection is static, it persists
 * across instances and is read without a reference to this component.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using MayanTreasures.Paytable;

public class GaffMenu : MonoBehaviour
{
    public GUIStyle gaffMenuStyle;

    /// <summary>
    /// Static, so the choice made in the menu is what GetGaffStops returns no matter which instance
    /// set it.
    /// </summary>
    private static GaffMenuChoice gaffMenuSelected = GaffMenuChoice.NormalPlay;

    private Button gaffButton;

    /// <summary>
    /// Toggled by the button and cleared when a choice is picked. OnGUI draws the grid only while
    /// it is true.
    /// </summary>
    private bool showGaffMenu;

    private GetRunningChallenges _getRunningChallenges;

    #region Constructor(s) and Destructor
    /// <summary>
    /// Each entry's Key is the button label and its Value the GaffMenuChoice it selects. List order
    /// sets the grid position, so these 15 entries fill 5 rows of 3.
    /// </summary>
    public GaffMenu()
    {
        List<DictionaryEntry> gaffMenuChoicesAndDescriptions = new List<DictionaryEntry>();
        gaffMenuChoicesAndDescriptions.Add(new DictionaryEntry("Normal Play", GaffMenuChoice.NormalPlay));
        gaffMenuChoicesAndDescriptions.Add(new DictionaryEntry("U-Shoot Bonus", GaffMenuChoice.UShootBonus));
        gaffMenuChoicesAndDescriptions.Add(new DictionaryEntry("Free Spins", GaffMenuChoice.FreeSpins));
        gaffMenuChoicesAndDescriptions.Add(new DictionaryEntry("Stacked Wilds", GaffMenuChoice.StackedWilds));
        gaffMenuChoicesAndDescriptions.Add(new DictionaryEntry("Red Planet Award", GaffMenuChoice.RedPlanetAward));
        gaffMenuChoicesAndDescriptions.Add(new DictionaryEntry("Targets Award", GaffMenuChoice.TargetsAward));
        gaffMenuChoicesAndDescriptions.Add(new DictionaryEntry("Fleet Award", GaffMenuChoice.FleetAward));
        gaffMenuChoicesAndDescriptions.Add(new DictionaryEntry("Green Ship Award", GaffMenuChoice.GreenShipAward));
        gaffMenuChoicesAndDescriptions.Add(new DictionaryEntry("Saturn Award", GaffMenuChoice.SaturnAward));
        gaffMenuChoicesAndDescriptions.Add(new DictionaryEntry("Ace Award", GaffMenuChoice.AceAward));
        gaffMenuChoicesAndDescriptions.Add(new DictionaryEntry("King Award", GaffMenuChoice.KingAward));
        gaffMenuChoicesAndDescriptions.Add(new DictionaryEntry("Queen Award", GaffMenuChoice.QueenAward));
        gaffMenuChoicesAndDescriptions.Add(new DictionaryEntry("Jack Award", GaffMenuChoice.JackAward));
        gaffMenuChoicesAndDescriptions.Add(new DictionaryEntry("USHoot Anticipation", GaffMenuChoice.USHootAnti));
        gaffMenuChoicesAndDescriptions.Add(new DictionaryEntry("FS Anticipation", GaffMenuChoice.FSANti));
        GaffEntries = gaffMenuChoicesAndDescriptions;
    }
    #endregion

    #region Gaff Menu Click Event Handling - public static void ClearGaffStops()
    private void GaffMenuClick(ButtonArgs args)
    {
        showGaffMenu = !showGaffMenu;
    }

    /// <summary>
    /// Returns a new array on every call, so a caller can change it freely. NormalPlay, and any
    /// choice without a case, falls to default and returns null.
    /// </summary>
    public static int[] GetGaffStops()
    {
        int[] gaffArray = new int[5];
        switch (gaffMenuSelected)
        {
            case GaffMenuChoice.AceAward:
                gaffArray[0] = 3;
                gaffArray[1] = 15;
                gaffArray[2] = 34;
                gaffArray[3] = 8;
                gaffArray[4] = 20;
                break;
            case GaffMenuChoice.FleetAward:
                gaffArray[0] = 2;
                gaffArray[1] = 3;
                gaffArray[2] = 23;
                gaffArray[3] = 1;
                gaffArray[4] = 29;
                break;
            case GaffMenuChoice.GreenShipAward:
                gaffArray[0] = 18;
                gaffArray[1] = 14;
                gaffArray[2] = 41;
                gaffArray[3] = 12;
                gaffArray[4] = 3;
                break;
            case GaffMenuChoice.JackAward:
                gaffArray[0] = 1;
                gaffArray[1] = 12;
                gaffArray[2] = 1;
                gaffArray[3] = 9;
                gaffArray[4] = 23;
                break;
            case GaffMenuChoice.KingAward:
                gaffArray[0] = 0;
                gaffArray[1] = 1;
                gaffArray[2] = 0;
                gaffArray[3] = 10;
                gaffArray[4] = 15;
                break;
            case GaffMenuChoice.QueenAward:
                gaffArray[0] = 10;
                gaffArray[1] = 11;
                gaffArray[2] = 14;
                gaffArray[3] = 7;
                gaffArray[4] = 2;
                break;
            case GaffMenuChoice.RedPlanetAward:
                gaffArray[0] = 8;
                gaffArray[1] = 29;
                gaffArray[2] = 2;
                gaffArray[3] = 17;
                gaffArray[4] = 30;
                break;
            case GaffMenuChoice.SaturnAward:
                gaffArray[0] = 9;
                gaffArray[1] = 0;
                gaffArray[2] = 8;
                gaffArray[3] = 0;
                gaffArray[4] = 8;
                break;
            case GaffMenuChoice.StackedWilds:
                gaffArray[0] = 23;
                gaffArray[1] = 6;
                gaffArray[2] = 19;
                gaffArray[3] = 3;
                gaffArray[4] = 17;
                break;
            case GaffMenuChoice.TargetsAward:
                gaffArray[0] = 29;
                gaffArray[1] = 33;
                gaffArray[2] = 3;
                gaffArray[3] = 11;
                gaffArray[4] = 9;
                break;
            case GaffMenuChoice.UShootBonus:
                gaffArray[0] = 32;
                gaffArray[1] = 0;
                gaffArray[2] = 1;
                gaffArray[3] = 5;
                gaffArray[4] = 10;

                break;
            case GaffMenuChoice.FreeSpins:
                gaffArray[0] = 4;
                gaffArray[1] = 6;
                gaffArray[2] = 27;
                gaffArray[3] = 5;
                gaffArray[4] = 4;
                break;
            case GaffMenuChoice.USHootAnti:
                gaffArray[0] = 32;
                gaffArray[1] = 0;
                gaffArray[2] = 10;
                gaffArray[3] = 5;
                gaffArray[4] = 4;
                break;

            case GaffMenuChoice.FSANti:
                gaffArray[0] = 4;
                gaffArray[1] = 16;
                gaffArray[2] = 10;
                gaffArray[3] = 14;
                gaffArray[4] = 37;
                break;

            default:
                gaffArray = null;
                break;
        }
        return gaffArray;
    }

    /// <summary>
    /// After this call, GetGaffStops returns null until another menu choice is made.
    /// </summary>
    public static void ClearGaffStops()
    {
        gaffMenuSelected = GaffMenuChoice.NormalPlay;
    }
    #endregion

    #region Initialize Role
    /// <summary>
    /// Creates the toggle button and subscribes GaffMenuClick to its release event. Its OnGUI is
    /// driven from this component's OnGUI.
    /// </summary>
    private void Start()
    {
        gaffButton = new Button("GaffMenu");
        gaffButton.Initialize();
        gaffButton.OnButtonReleased += new Button.ButtonReleased(GaffMenuClick);
        gaffButton.ButtonState = ButtonState.ENABLED;
    } 
    #endregion

    private enum GaffMenuChoice
    {
        NormalPlay,
        UShootBonus,
        FreeSpins,
        StackedWilds,
        RedPlanetAward,
        TargetsAward,
        FleetAward,
        GreenShipAward,
        SaturnAward,
        AceAward,
        KingAward,
        QueenAward,
        JackAward,
        USHootAnti,
        FSANti
    }

    /// <summary>
    /// The toggle button is drawn on every GUI pass, while the menu box and choices are drawn only
    /// when showGaffMenu is set.
    /// </summary>
    private void OnGUI()
    {
        gaffButton.OnGUI();
        if (showGaffMenu)
        {
            float originX = 175;
            float originY = 100;
            float boxWidth = 475;
            float boxHeight = 375;
            float measureEachNoAcross = 3;
            float measureEachRectWidth = 120;
            float measureEachRectHeight = 50;
            float measureGap = 20;
            float measureEachRectYGap = 20;
            GUI.Box(new Rect(originX, originY, boxWidth, boxHeight), string.Empty, gaffMenuStyle);
            GUI.contentColor = Color.black;
            int itemCounter = 0;
            int rowIndexer = 0;
            // Item i goes in column i % 3 and row i / 3, at x = 195 + column × 140 and y = 120 +
            // row × 70. "Free Spins" (index 2) lands at x 475, y 120, and the last entry (index
            // 14) at y 400, ending at 450 inside the box, which ends at 475.
            foreach (DictionaryEntry gaffItem in GaffEntries)
            {
                if (GUI.Button(new Rect(originX + measureGap + (rowIndexer * (measureEachRectWidth + measureGap)),
                                        originY + measureEachRectYGap + (itemCounter * (measureEachRectHeight + measureEachRectYGap)),
                                        measureEachRectWidth, 
                                        measureEachRectHeight),
                                         gaffItem.Key.ToString()))
                {
                    // Value holds the enum boxed as object, so it is cast back to GaffMenuChoice
                    // here.
                    SetSelectedGaffMenu((GaffMenuChoice)gaffItem.Value);
                }
                rowIndexer++;
                if (rowIndexer == measureEachNoAcross)
                {
                    rowIndexer = 0;
                    itemCounter++;
                }
            }
        }
    }

    /// <summary>
    /// Stores the choice for GetGaffStops and hides the menu in one step.
    /// </summary>
    private void SetSelectedGaffMenu(GaffMenuChoice gaffMenuChoice)
    {
        gaffMenuSelected = gaffMenuChoice;
        showGaffMenu = false;
    }

    private List<DictionaryEntry> GaffEntries;
}
