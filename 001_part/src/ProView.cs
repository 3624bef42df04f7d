using UnityEngine;

/// <summary>
/// The win meter's credit rack for the free spins' line wins, on SymbolAnimator.
/// </summary>
public class ProView : MonoBehaviour
{
    GameData gameData;
    GUIText txtWinCredits;
    GUIText txtCredits;
    GUIText txtLinePays;

    bool racking;
    int rackValue;
    int rackEnd;
    int rackStep;

    void Start()
    {
        gameData = GameObject.Find("Game").GetComponent<GameData>();
        txtWinCredits = GameObject.Find("txtWinCredits").GetComponent<GUIText>();
        txtCredits = GameObject.Find("txtCredits").GetComponent<GUIText>();
        txtLinePays = GameObject.Find("LinePaysText").GetComponent<GUIText>();
    }

    /// <summary>
    /// Racks the win meter from total to total + win over about a second; the win goes into the
    /// credits at once.
    /// </summary>
    public void StartFSCreditsRack(int total, int win)
    {
        gameData.Credits += win;
        rackValue = total;
        rackEnd = total + win;
        rackStep = Mathf.Max(1, win / 30);
        racking = true;
    }

    void Update()
    {
        if (!racking)
            return;
        rackValue += rackStep;
        if (rackValue >= rackEnd)
            StopCreditsRollUp();
        else
            txtWinCredits.text = "    " + rackValue;
    }

    /// <summary>
    /// Ends a running rack at its final value.
    /// </summary>
    public void StopCreditsRollUp()
    {
        if (!racking)
            return;
        racking = false;
        txtWinCredits.text = "    " + rackEnd;
        txtCredits.text = gameData.Credits.ToString();
        AudioManager.StopWinCelebrationSound();
    }

    /// <summary>
    /// Clears what the rack and the line animation left: the rack ends and the line text goes.
    /// </summary>
    public void prReset()
    {
        StopCreditsRollUp();
        txtLinePays.text = string.Empty;
    }
}
