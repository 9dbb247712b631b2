/*
 * Builds the whole test scene in code and steps it. Load clears the engine, then makes the player
 * boat with its rigidbody, marker points and visual, the level manager, a land box and a parking
 * spot, and links them by writing private serialized fields through Set. The returned Level keeps
 * a reference to each piece so callers can drive and inspect it. Run then advances the scene in
 * frames of FrameTime, calling Engine.Frame once per frame.
 */
using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The host's part: one level laid out as its scene would hold it, with the fields that the
/// inspector would set, and the frames that the engine would run. The example and the tests load
/// it the same way.
/// </summary>
public class Level
{
    /// <summary>
    /// Seconds per frame that Run steps. One second is 50 frames, and since Engine.Frame runs
    /// FixedUpdate once per frame, this is also the physics step.
    /// </summary>
    public const float FrameTime = 0.02f;

    public LevelManager levelManager;
    public BoatEngine boat;
    public BoatVisual visual;
    public Transform exteriorCamera;
    public GameObject lights;
    public GameObject sparkles;
    public GameObject anchor;
    public GameObject[] upgradeParts;
    public AudioSource rainSound;
    public ParkingScript parking;

    public static Level Load()
    {
        // Clearing first drops the objects of any earlier Load from the engine's roots and puts
        // the clock back to zero, so repeated loads start alike.
        Engine.Clear();
        Level level = new Level();

        GameObject gameManager = new GameObject("GameManager");
        // SoundLoaderManager sits on the same object as GameManager, because GameManager's
        // SoundLoader reads it there with GetComponent.
        gameManager.AddComponent<SoundLoaderManager>();
        gameManager.AddComponent<GameManager>();
        new GameObject("PopupCanvas");
        level.exteriorCamera = new GameObject("Main Camera").AddComponent<Camera>().transform;

        GameObject boatObject = new GameObject("PlayerBoat");
        Rigidbody body = boatObject.AddComponent<Rigidbody>();
        body.mass = 1000;
        body.angularDrag = 2;
        // The 3 by 8 collider spans the marker points below, with the rudders at z ±4 and the side
        // points at x ±1.5.
        boatObject.AddComponent<BoxCollider>().size = new Vector3(3, 2, 8);
        level.boat = boatObject.AddComponent<BoatEngine>();
        Set(level.boat, "boatProperties", new BoatProperties());
        Set(level.boat, "cameraProperties", new CameraProperties());
        Set(level.boat, "centerOfMass", Child(boatObject, "CenterOfMass").transform);
        Set(level.boat, "rudderFront", Child(boatObject, "RudderFront", 0, 4).transform);
        Set(level.boat, "rudderBack", Child(boatObject, "RudderBack", 0, -4).transform);
        Set(level.boat, "frontEngine", Child(boatObject, "FrontEngine", 0, 3).transform);
        Set(level.boat, "backEngine", Child(boatObject, "BackEngine", 0, -3).transform);
        Set(level.boat, "watchPoint", Child(boatObject, "WatchPoint", 0, 6).transform);
        Set(level.boat, "frontPoint", Child(boatObject, "FrontPoint", 0, 4).transform);
        Set(level.boat, "backPoint", Child(boatObject, "BackPoint", 0, -4).transform);
        Set(level.boat, "leftPoint", Child(boatObject, "LeftPoint", -1.5f, 0).transform);
        Set(level.boat, "rightPoint", Child(boatObject, "RightPoint", 1.5f, 0).transform);
        Set(level.boat, "frontFocar", Child(boatObject, "FrontFocar", 0, 2.5f).transform);
        Set(level.boat, "backFocar", Child(boatObject, "BackFocar", 0, -2.5f).transform);

        GameObject visualObject = Child(boatObject, "BoatVisual");
        level.visual = visualObject.AddComponent<BoatVisual>();
        level.visual.instinatiatePosition = Child(visualObject, "InstantiatePoint").transform;
        level.visual.instinatiatePosition.localPosition = new Vector3(0, 1, 0);
        level.visual.anchorCamera = Child(visualObject, "AnchorCamera").AddComponent<Camera>();
        level.visual.anchorCamera.enabled = false;
        level.rainSound = Child(visualObject, "RainSound").AddComponent<AudioSource>();
        level.lights = Child(visualObject, "Lights");
        level.anchor = Child(visualObject, "Anchor");
        level.anchor.AddComponent<AnchorAnimationTrigger>();
        level.sparkles = Child(visualObject, "Sparkles");
        level.sparkles.SetActive(false);
        // The order matters: UpdateVisualUpgrades shows part i from fittedParts[i], so index 0 is
        // Radar and index 1 is Crane.
        level.upgradeParts = new[] { Child(visualObject, "Radar"), Child(visualObject, "Crane") };
        Set(level.visual, "engineSound", Child(visualObject, "EngineSound").AddComponent<AudioSource>());
        // The same AudioSource is kept on the level, so level.rainSound.volume reads whatever
        // UpdateVisual sets.
        Set(level.visual, "rainSound", level.rainSound);
        Set(level.visual, "lights", level.lights);
        Set(level.visual, "anchorAnimator", level.anchor.AddComponent<Animator>());
        Set(level.visual, "sparkleParticle", level.sparkles);
        Set(level.visual, "upgradeParts", level.upgradeParts);

        level.levelManager = new GameObject("LevelManager").AddComponent<LevelManager>();
        boatObject.transform.SetParent(level.levelManager.transform);
        Set(level.levelManager, "boat", level.boat);
        Set(level.levelManager, "boatVisual", level.visual);
        Set(level.levelManager, "exteriorCamera", level.exteriorCamera);

        // DamageManager's rays only see the Map layer. The land's near face is at z 160, so a boat
        // at the origin heading +z first reaches it with the 50 m rays that LevelManager uses by
        // default once it is past z 110.
        Box("Land", new Vector3(0, 0, 170), new Vector3(60, 10, 20)).layer = LayerMask.NameToLayer("Map");

        GameObject spot = new GameObject("ParkingSpot");
        spot.transform.position = new Vector3(30, 0, 0);
        level.parking = spot.AddComponent<ParkingScript>();
        GameObject colliders = Child(spot, "Colliders");
        level.parking.floor = Child(colliders, "Floor").AddComponent<ColliderHit>();
        level.parking.walls = new[] { Child(colliders, "LeftWall", -2, 0).AddComponent<ColliderHit>(), Child(colliders, "RightWall", 2, 0).AddComponent<ColliderHit>() };
        Set(level.parking, "collidersHolder", colliders.transform);
        Set(level.parking, "graphicHolder", Child(spot, "Graphic").transform);
        return level;
    }

    /// <summary>
    /// An object with a box collider of the given size, as land, a cloud or another boat.
    /// </summary>
    public static GameObject Box(string name, Vector3 position, Vector3 size)
    {
        GameObject box = new GameObject(name);
        box.transform.position = position;
        box.AddComponent<BoxCollider>().size = size;
        return box;
    }

    public static GameObject Child(GameObject parent, string name, float x = 0, float z = 0)
    {
        GameObject child = new GameObject(name);
        // Passing false keeps the child's local values rather than its world ones, and the next
        // line then sets x and z as offsets from the parent, with y always 0.
        child.transform.SetParent(parent.transform, false);
        child.transform.localPosition = new Vector3(x, 0, z);
        return child;
    }

    /// <summary>
    /// Sets a serialized field, as the inspector would.
    /// </summary>
    public static void Set(object target, string field, object value)
    {
        // GetField finds public or private instance fields on the runtime type, but not private
        // fields declared on a base class. A wrong name gives null, and SetValue then throws.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }

    public static void Run(float seconds)
    {
        // Seconds become a rounded frame count: Run(1) gives 50 frames, Run(0.01) rounds 0.5 to 0
        // and runs none, and a negative time runs none.
        for (int frame = (int)Math.Round(seconds / FrameTime); frame > 0; frame--)
        {
            Engine.Frame(FrameTime);
        }
    }
}
