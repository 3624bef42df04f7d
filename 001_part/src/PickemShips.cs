using UnityEngine;

/// <summary>
/// One of the thirty pick'em ships. ShipNum is its index in Features.PickemShips.
/// </summary>
public class PickemShips : MonoBehaviour
{
    public int ShipNum;

    void OnMouseDown()
    {
        if (Features.State == Features.TotalBlastBonusState.PICKEM)
            ((Features)FindObjectOfType(typeof(Features))).PickemTouch(ShipNum);
    }

    /// <summary>
    /// Out of play at once, so a press no longer reaches it, and removed.
    /// </summary>
    void Disappear()
    {
        gameObject.active = false;
        Destroy(gameObject);
    }
}
