using UnityEngine;

/// <summary>
/// Values shared by the scripts. The reel and symbol geometry is measured by Reel and FSReel in
/// Start, IsChallengeAvailable is set by Game.Start; the rest is fixed.
/// </summary>
public static class GameConstants
{
    public static Vector3 REEL_ONE_POSITION;
    public static Vector3 REEL_TWO_POSITION;
    public static Vector3 REEL_THREE_POSITION;
    public static Vector3 REEL_FOUR_POSITION;
    public static Vector3 REEL_FIVE_POSITION;
    public static float REEL_WIDTH;
    public static float REEL_END_POSITION_Y;
    public static float SYMBOL_WIDTH;
    public static float SYMBOL_HEIGHT;

    public static Vector3 FSREEL_ONE_POSITION;
    public static Vector3 FSREEL_TWO_POSITION;
    public static Vector3 FSREEL_THREE_POSITION;
    public static Vector3 FSREEL_FOUR_POSITION;
    public static Vector3 FSREEL_FIVE_POSITION;
    public static float FSREEL_WIDTH;
    public static float FSREEL_END_POSITION_Y;
    public static float FSSYMBOL_WIDTH;
    public static float FSSYMBOL_HEIGHT;

    /// <summary>
    /// Where FreeSpins slides the free-spin reel background in to: its place in the scene.
    /// </summary>
    public const float FS_REEL_BKG_XPOS = -282f;
    public const float FS_REEL_BKG_YPOS = 0f;

    public static bool IsChallengeAvailable;

    /// <summary>
    /// Pick'em prizes before the bet is applied, and the weight of each in the draw.
    /// </summary>
    public static readonly int[] EvalValue = { 5, 8, 10, 12, 15, 20, 25, 30 };
    public static readonly int[] EvalWeight = { 20, 20, 15, 15, 10, 10, 5, 5 };
    public static readonly int MAX_WEIGHT = System.Linq.Enumerable.Sum(EvalWeight);

    /// <summary>
    /// U-Shoot ships start between these heights: on screen, above the photon launch band.
    /// </summary>
    public const float BT_MIN_ENEMY_START_Y = -100f;
    public const float BT_MAX_ENEMY_START_Y = 250f;
}
