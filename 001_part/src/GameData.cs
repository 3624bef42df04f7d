using UnityEngine;

/// <summary>
/// The player's bet and credits, on the Game object.
/// </summary>
public class GameData : MonoBehaviour
{
    public int BetPerLine = 1;
    public int NoOfLines = 10;
    public int Credits = 1000;
}
