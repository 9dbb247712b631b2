using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class BoatEventTests : SceneTest
{
    const string OutOfFuel = "<color=#FF0000>OUT OF FUEL</color>";
    const string EngineFailure = "<color=#FF0000>ENGINE FAILURE</color>";

    /// <summary>
    /// Subscribes to the static onShowText event before loading, then records each text with its
    /// sound name. It throttles up, drains fuel and/or life after 0.1 s, then runs 4.1 s so that
    /// warnings two seconds apart show twice. By then the engine must have stopped and the boat
    /// must be within 0.5 of rest.
    /// </summary>
    static List<string> WarningsIn4Seconds(bool noFuel, bool noLife)
    {
        List<string> shown = new List<string>();
        InGameInterface.onShowText += (text, time, flag, sound) => shown.Add(text + " " + sound);
        Level level = Level.Load();
        level.levelManager.input.accelerationEngineMainPercent = 1;
        Level.Run(0.1f);
        if (noFuel)
            FuelManager.Instance.ConsumeFuel(1e9f, 1);
        if (noLife)
            DamageManager.Instance.ApplyDamage(100);

        Level.Run(4.1f);
        Assert.Equal(0, level.boat.GetBoatRPM());
        Assert.Equal(0, level.boat.Velocity.magnitude, 0.5f);
        return shown;
    }

    [Fact]
    public void AnEmptyTankOrLifeStopsTheEngineAndWarnsEveryTwoSeconds()
    {
        Assert.Equal(new[] { OutOfFuel + " RadarWarning", OutOfFuel + " RadarWarning" }, WarningsIn4Seconds(true, false));
        Assert.Equal(new[] { EngineFailure + " RadarWarning", EngineFailure + " RadarWarning" }, WarningsIn4Seconds(false, true));
        // With both spent, the fuel warning is the one shown.
        Assert.Equal(new[] { OutOfFuel + " RadarWarning", OutOfFuel + " RadarWarning" }, WarningsIn4Seconds(true, true));
    }

    /// <summary>
    /// Builds a one-metre box 5 m ahead on the named layer and wraps it in a collision with a
    /// head-on relative speed and a single contact at (1, 2, 3).
    /// </summary>
    static Collision Hit(string layer, float speed)
    {
        GameObject other = Level.Box("Other", new Vector3(0, 0, 5), new Vector3(1, 1, 1));
        other.layer = LayerMask.NameToLayer(layer);
        return new Collision
        {
            collider = other.GetComponent<Collider>(),
            relativeVelocity = new Vector3(0, 0, speed),
            contacts = new[] { new ContactPoint { point = new Vector3(1, 2, 3) } }
        };
    }

    [Fact]
    public void CollisionsDamageByWhatIsHitAndShakeTheCamera()
    {
        Level level = Level.Load();
        GameObject boat = level.boat.gameObject;
        Level.Run(0.1f);

        // Life from 100: the Map hit at speed 10 costs 0.2, the Bot hit at only 2 costs 20, and
        // the Pier hit at 1 costs 5.
        boat.SendMessage("OnCollisionEnter", Hit("Map", 10));
        Assert.Equal(99.8f, level.boat.GetBoatLife(), 0.001f);
        AudioSource sound = GameObject.Find("GameManager").GetComponent<AudioSource>();
        Assert.Equal("BoatHit", sound.clip.name);
        Assert.True(sound.isPlaying);
        Assert.NotEqual(Vector3.zero, level.exteriorCamera.localPosition);
        // Sparkles stay off for the map hit and appear only for the bot hit, placed at its contact
        // point.
        Assert.False(level.sparkles.activeSelf);
        Level.Run(0.5f);
        Assert.Equal(Vector3.zero, level.exteriorCamera.localPosition);

        boat.SendMessage("OnCollisionEnter", Hit("Bot", 2));
        Assert.Equal(79.8f, level.boat.GetBoatLife(), 0.001f);
        Assert.True(level.sparkles.activeSelf);
        Assert.Equal(new Vector3(1, 2, 3), level.sparkles.transform.position);
        Assert.NotEqual(Vector3.zero, level.exteriorCamera.localPosition);

        boat.SendMessage("OnCollisionEnter", Hit("Pier", 1));
        Assert.Equal(74.8f, level.boat.GetBoatLife(), 0.001f);
    }

    [Fact]
    public void CloudsSetTheRainThatReachesTheBoatsRainSound()
    {
        Level level = Level.Load();
        GameObject boat = level.boat.gameObject;
        Collider Cloud(string name, string tag = "Clouds")
        {
            GameObject cloud = Level.Box(name, Vector3.zero, new Vector3(10, 10, 10));
            cloud.tag = tag;
            return cloud.GetComponent<Collider>();
        }

        boat.SendMessage("OnTriggerEnter", Cloud("LightCloud"));
        Level.Run(0.02f);
        Assert.Equal(1 / 3f, level.rainSound.volume, 0.001f);

        boat.SendMessage("OnTriggerEnter", Cloud("MediumCloud"));
        Level.Run(0.02f);
        Assert.Equal(2 / 3f, level.rainSound.volume, 0.001f);

        Collider storm = Cloud("Storm");
        boat.SendMessage("OnTriggerEnter", storm);
        Level.Run(0.02f);
        Assert.Equal(1f, level.rainSound.volume, 0.001f);

        // The light and medium clouds were never exited, yet after leaving the storm and entering
        // an untagged volume the rain is silent.
        boat.SendMessage("OnTriggerExit", storm);
        boat.SendMessage("OnTriggerEnter", Cloud("LightFog", "Untagged"));
        Level.Run(0.02f);
        Assert.Equal(0f, level.rainSound.volume);
    }
}
