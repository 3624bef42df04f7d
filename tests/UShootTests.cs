/*
 * Exercises the U-Shoot bonus through the play harness, reading the static counters and state on
 * Features as the game runs. The first test forces the bonus with a gaff and shoots a ship in a
 * fixed x window. It then picks ships until the state is IDLE and checks that credits rose by
 * PlayCredits. The second reseeds Random and calls the private pickem calculation through
 * reflection. The third sets states directly to check that photons score only in the timed round.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class UShootTests
{
    static Features FeaturesScript()
    {
        return (Features)Object.FindObjectOfType(typeof(Features));
    }

    static SpaceShip[] Ships()
    {
        return Object.FindObjectsOfType(typeof(SpaceShip)).Cast<SpaceShip>().ToArray();
    }

    /// <summary>
    /// A released photon just under a ship's middle, rising into it.
    /// </summary>
    static void ShootUnder(SpaceShip ship)
    {
        GameObject photon = (GameObject)Object.Instantiate(FeaturesScript().ManualPhoton, ship.transform.position + new Vector3(40, -20, 0), Quaternion.identity);
        photon.GetComponent<Photon>().mouseLeft = true;
    }

    static void ClickPickemShip()
    {
        PickemShips ship = (PickemShips)Object.FindObjectOfType(typeof(PickemShips));
        // Aims at the collider's center rather than the transform pivot, then advances two frames.
        Host.Click(Camera.main.WorldToScreenPoint(ship.transform.position + ship.GetComponent<SphereCollider>().center));
        Host.Frame();
        Host.Frame();
    }

    [Fact]
    public void ForcedBonusScoresAHitAndPaysThePickemPrize()
    {
        Play.Start("ChallengeTemplateID=0");
        Play.Gaff("U-Shoot Bonus");
        Program.Click("SpinButton");
        Play.Until(() => Game.State == GameState.BONUS, 5);
        int before = Play.Data.Credits;

        // The same x window (-700 to 100) picks the target on the next line, so a ship must
        // already be inside it when the wait ends.
        Play.Until(() => Features.State == Features.TotalBlastBonusState.START && Ships().Any(s => s.transform.position.x > -700 && s.transform.position.x < 100), 40);
        ShootUnder(Ships().First(s => s.transform.position.x > -700 && s.transform.position.x < 100));
        Host.Run(0.2f);
        Assert.Equal(1, Features.ShipsDestroyed);
        Assert.Equal(1, Features.PhotonHit);
        Assert.Equal(1, Features.PhotonsReleased);
        // One destroyed ship gives 100 points, matching the 100 per ship counted at STOP in the
        // last test.
        Assert.Equal(100, Features.BonusSkillScore);

        Play.Until(() => Features.State == Features.TotalBlastBonusState.PICKEM, 90);
        // Clicks a ship on every poll while PICKEM lasts and stops once the state reaches IDLE.
        Play.Until(() =>
        {
            if (Features.State == Features.TotalBlastBonusState.PICKEM)
                ClickPickemShip();
            return Features.State == Features.TotalBlastBonusState.IDLE;
        }, 60);
        Assert.Equal(before + FeaturesScript().PlayCredits, Play.Data.Credits);
        Play.Until(() => Game.State == GameState.IDEAL, 5);
        Assert.Empty(Host.Errors);
        // A spin that starts right after the bonus shows the game left the bonus cleanly.
        Program.Click("SpinButton");
        Assert.Equal(GameState.SPIN, Game.State);
    }

    [Fact]
    public void PickemAwardsAddUpToThePrizeAndEveryShipLeavesByTheLastPick()
    {
        Play.Start();
        Features features = FeaturesScript();
        // The method is private, so it is invoked through reflection and its results are read back
        // from private fields.
        MethodInfo calculate = typeof(Features).GetMethod("CalculatePickemAmounts", BindingFlags.NonPublic | BindingFlags.Instance);
        bool smallPrize = false, largePrize = false;
        // Fixed seeds make the 300 draws repeatable, and they must include prizes both below and
        // at or above 300.
        for (int seed = 0; seed < 300; seed++)
        {
            Random.InitState(seed);
            calculate.Invoke(features, null);
            int picks = (int)typeof(Features).GetField("numPicks", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(features);
            int[] awards = (int[])typeof(Features).GetField("PickemAwardList", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(features);
            int[] leaving = (int[])typeof(Features).GetField("pickemFlyShips", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(features);
            // Awards sum to PlayCredits rounded down to a multiple of 5, so 123 credits gives 120.
            Assert.Equal(5 * (features.PlayCredits / 5), awards.Take(picks).Sum());
            // The picks plus the ships flown away across those picks account for all 30 ships;
            // with 5 picks, 25 must leave.
            Assert.Equal(30, picks + leaving.Take(picks).Sum());
            Assert.All(awards.Skip(picks), award => Assert.Equal(-1, award));
            if (features.PlayCredits < 300)
                Assert.Equal(5, picks);
            smallPrize |= features.PlayCredits < 300;
            largePrize |= features.PlayCredits >= 300;
        }
        Assert.True(smallPrize && largePrize);
    }

    [Fact]
    public void ShipsLeftAtTimeUpScoreAndPhotonsScoreOnlyInTheTimedRound()
    {
        Play.Start();
        Features features = FeaturesScript();
        // These counters are static and outlive earlier play, so they are zeroed first.
        Features.BonusSkillScore = 0;
        Features.PhotonsReleased = 0;
        // Two calls give the two ships counted below.
        features.GenerateShips();
        features.GenerateShips();
        Host.Frame();
        SpaceShip ship = Ships()[0];
        // The ship is parked and stopped so the photon from ShootUnder reaches it.
        ship.transform.position = new Vector3(-300, 0, -4);
        ship.currentSpeed = 0;

        Features.State = Features.TotalBlastBonusState.INSTRUCTION;
        ShootUnder(ship);
        Host.Run(0.5f);
        Assert.Equal(2, Ships().Length);
        Assert.Equal(0, Features.PhotonsReleased);
        Assert.Equal(0, Features.BonusSkillScore);

        // At STOP each remaining ship scores 100, so 2 ships give 200 and two score texts reading
        // "100".
        Features.State = Features.TotalBlastBonusState.STOP;
        Host.Frame();
        Assert.Empty(Ships());
        Assert.Equal(200, Features.BonusSkillScore);
        Assert.Equal(2, Object.FindObjectsOfType(typeof(SpriteText)).Count(t => t.name == "SkillScoreText(Clone)" && ((SpriteText)t).Text == "100"));
    }
}
