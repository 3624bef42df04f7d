using UnityEngine;

/// <summary>
/// A U-Shoot shot. Features holds and grows it while mouseLeft is false; once released it flies up
/// and is destroyed off screen. In the timed round (START) a release counts as a shot, and a hit on
/// a ship scores it.
/// </summary>
public class Photon : MonoBehaviour
{
    public bool mouseLeft;
    public float PhotonSpeed = 400f;
    private bool released;

    void Update()
    {
        if (!mouseLeft)
            return;
        if (!released)
        {
            released = true;
            if (Features.State == Features.TotalBlastBonusState.START)
                Features.PhotonsReleased++;
        }
        transform.Translate(Vector3.up * PhotonSpeed * Time.deltaTime);
        if (Camera.main.WorldToScreenPoint(transform.position).y > Screen.height)
            Destroy(gameObject);
    }

    void OnTriggerEnter(Collider other)
    {
        SpaceShip ship = other.GetComponent<SpaceShip>();
        if (ship == null || Features.State != Features.TotalBlastBonusState.START)
            return;
        Features.PhotonHit++;
        Features.ShipsDestroyed++;
        Features.BonusSkillScore += 100;
        AudioManager.PlayHitShipSound();
        Instantiate(ship.Explosion, ship.transform.position, ship.transform.rotation);
        GameObject skillScoreText = (GameObject)Instantiate(Resources.Load("TotalBlastBonus/SkillScoreText"),
                                                            new Vector3(ship.transform.position.x, ship.transform.position.y, ship.transform.position.z - 1),
                                                            Quaternion.identity);
        skillScoreText.GetComponent<SpriteText>().Text = "100";
        Destroy(ship.gameObject);
        Destroy(gameObject);
    }
}
