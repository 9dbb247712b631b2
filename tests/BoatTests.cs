/*
 * Drives the level's boat through its controls and checks revs, speed, steering, side engines,
 * lights, land and shallow detection, pause and stop, the anchor, SOS and upgrade visuals. Each
 * test gets a fresh level from the constructor. It sets fields on the level manager's
 * InputProperties and advances simulated time with Level.Run before reading the boat's getters.
 */
using UnityEngine;
using Xunit;

public class BoatTests : SceneTest
{
    readonly Level level;
    BoatEngine boat { get { return level.boat; } }
    InputProperties input { get { return level.levelManager.input; } }

    public BoatTests()
    {
        level = Level.Load();
    }

    /// <summary>
    /// Speed along the boat's heading in the horizontal plane: the dot product of velocity and
    /// forward with y left out, positive ahead and negative astern.
    /// </summary>
    static float Ahead(BoatEngine boat)
    {
        Vector3 forward = boat.transform.forward;
        return boat.Velocity.x * forward.x + boat.Velocity.z * forward.z;
    }

    [Fact]
    public void FullThrottleRaisesTheRevsToTheBoatsTopAndDrivesItAhead()
    {
        Level.Run(0.02f);
        Assert.Equal(-1f, boat.transform.position.y);

        input.accelerationEngineMainPercent = 1;
        Level.Run(2);
        // Out of the idle band the revs climb 10000 / 10 s, the level's BoatProperties.
        Assert.InRange(boat.GetBoatRPM(), 2000, 2300);
        Assert.True(Ahead(boat) > 0);
        Assert.True(boat.GetBoatFuel() < 100);

        Level.Run(10);
        // Twelve seconds in, the revs have reached their ceiling and hold there.
        Assert.Equal(10100, boat.GetBoatRPM());
        Assert.InRange(boat.GetBoatSpeed(), 30, 60);
    }

    [Fact]
    public void ReverseThrottleGivesNegativeRevsAndSpeedAstern()
    {
        input.accelerationEngineMainPercent = -1;
        Level.Run(6);

        Assert.Equal(-4100, boat.GetBoatRPM());
        Assert.True(Ahead(boat) < 0);
    }

    [Fact]
    public void SteeringSwingsTheRuddersFasterWithABoostAndTurnsTheBoat()
    {
        Transform rudderBack = GameObject.Find("RudderBack").transform;
        input.accelerationEngineMainPercent = 1;
        input.turn = 1;

        Level.Run(1);
        // 20 degrees over the level's 5 s: 4 degrees a second, to the left of the stern.
        Assert.Equal(356f, rudderBack.localEulerAngles.y, 0.1f);
        Assert.Equal(4f, GameObject.Find("RudderFront").transform.localEulerAngles.y, 0.1f);

        Level.Set(level.levelManager, "speedBoost", 2f);
        Level.Run(0.5f);
        // With the boost the back rudder moves ten more degrees in half a second, 20 a second
        // against 4 before.
        Assert.Equal(346f, rudderBack.localEulerAngles.y, 0.1f);

        Level.Run(5);
        Assert.InRange(boat.transform.eulerAngles.y, 5, 180);
    }

    [Fact]
    public void SideEnginesPushTheBoatSidewaysAndTheLightsFollowTheControls()
    {
        input.accelerationEngineFrontPercent = 1;
        input.accelerationEngineBackPercent = 1;
        input.lightsOn = true;
        Level.Run(2);

        // Both side engines at full give 400 revs on the front one after two seconds and a push
        // along +x.
        Assert.Equal(400f, boat.GetBoatFrontEngineRPM(), 1f);
        Assert.True(boat.Velocity.x > 0);
        Assert.True(level.lights.activeSelf);

        input.lightsOn = false;
        Level.Run(0.02f);
        Assert.False(level.lights.activeSelf);
    }

    [Fact]
    public void LandAheadLimitsForwardInput()
    {
        boat.transform.position = new Vector3(0, 0, 140);
        input.accelerationEngineMainPercent = 1;
        Level.Run(0.1f);

        // The land's face is 20 m ahead of the boat, and the level casts 50 m.
        Assert.True(boat.BoatIsInCollision());
        Assert.Equal(20f, boat.GetDistanceFromBoatToLand(), 0.1f);
        // Forward input is cut to 0.4, which is 20 / 50.
        Assert.Equal(0.4f, boat.GetMainAcceleration(), 0.01f);
        Assert.False(boat.BoatIsInShallowWaters());
    }

    [Fact]
    public void OpenWaterLeavesInputFreeAndShallowsDragTheIdleBoat()
    {
        input.accelerationEngineMainPercent = 1;
        Level.Run(0.1f);
        Assert.False(boat.BoatIsInCollision());
        // With nothing hit, the distance reads the cast's full 50 m and the input passes
        // unchanged.
        Assert.Equal(50f, boat.GetDistanceFromBoatToLand());
        Assert.Equal(1f, boat.GetMainAcceleration());

        // The sandbank spans y -4 to -2, so its top is a metre under the boat's -1. That counts as
        // shallow but not as a collision.
        Level.Box("Sandbank", new Vector3(0, -3, 0), new Vector3(40, 2, 40)).layer = LayerMask.NameToLayer("Map");
        input.accelerationEngineMainPercent = 0;
        Level.Run(0.2f);
        Assert.True(boat.BoatIsInShallowWaters());
        Assert.False(boat.BoatIsInCollision());
        // Drag is 2.2 while idle over the shallows and falls back to 0.2 once throttle is given.
        Assert.Equal(2.2f, boat.GetComponent<Rigidbody>().drag, 0.001f);

        input.accelerationEngineMainPercent = 1;
        Level.Run(0.02f);
        Assert.Equal(0.2f, boat.GetComponent<Rigidbody>().drag, 0.001f);
    }

    [Fact]
    public void PauseAndResumeGiveTheStateBackButAStopKeepsTheBoatStill()
    {
        input.accelerationEngineMainPercent = 1;
        Level.Run(3);
        float rpm = boat.GetBoatRPM();
        Vector3 velocity = boat.Velocity;

        boat.PauseBoat();
        // Pausing drops the revs to 100 and zeroes velocity; resuming restores what was there
        // before.
        Assert.Equal(100, boat.GetBoatRPM());
        Assert.Equal(Vector3.zero, boat.Velocity);
        boat.ResumeBoat();
        Assert.Equal(rpm, boat.GetBoatRPM());
        Assert.Equal(velocity, boat.Velocity);

        // A stop before resuming discards the saved state, so the boat stays at 100 revs and
        // still.
        boat.StopBoatEngie();
        boat.ResumeBoat();
        Assert.Equal(100, boat.GetBoatRPM());
        Assert.Equal(Vector3.zero, boat.Velocity);
    }

    [Fact]
    public void TheAnchorCameraShowsTheDropForFourSeconds()
    {
        Animator anchor = level.anchor.GetComponent<Animator>();
        Level.Run(0.1f);

        // Dropped at 0.1 s. At 3.9 s the animator and the anchor camera are still on; by 4.3 s
        // both are off.
        boat.DropAnchor();
        Level.Run(3.8f);
        Assert.True(anchor.GetBool("Drop"));
        Assert.True(anchor.enabled);
        Assert.True(boat.GetDropAnchorCamera().enabled);

        Level.Run(0.4f);
        Assert.False(anchor.enabled);
        Assert.False(boat.GetDropAnchorCamera().enabled);

        boat.LiftAnchor();
        Assert.True(anchor.GetBool("Lift"));
    }

    [Fact]
    public void TheAnchorAnimationRaisesTheSplash()
    {
        int splashes = 0;
        AnchorAnimationTrigger.onAnchorSplash += () => splashes++;

        level.anchor.SendMessage("AnchorTrigger");

        Assert.Equal(1, splashes);
    }

    [Fact]
    public void SOSRepairsAndRefuelsASpentBoat()
    {
        Level.Run(0.02f);
        // Damage of 150 and a huge fuel draw both floor at 0 rather than going negative.
        DamageManager.Instance.ApplyDamage(150);
        FuelManager.Instance.ConsumeFuel(1e9f, 1);
        Assert.Equal(0, boat.GetBoatLife());
        Assert.Equal(0, boat.GetBoatFuel());

        boat.BoatSOS();

        Assert.Equal(100, boat.GetBoatLife());
        Assert.Equal(100, boat.GetBoatFuel());
    }

    [Fact]
    public void UpgradesShowOnlyTheFittedParts()
    {
        Level.Run(0.02f);
        Assert.False(level.upgradeParts[1].activeSelf);

        boat.ApplyVisual(new UpgradeVisual { fittedParts = new[] { false, true } });
        // The call without arguments that follows must keep the parts fitted by the previous one.
        boat.ApplyVisual();

        Assert.False(level.upgradeParts[0].activeSelf);
        Assert.True(level.upgradeParts[1].activeSelf);
    }
}
