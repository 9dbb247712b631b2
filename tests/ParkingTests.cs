/*
 * Tests the parking check, which reports a result and an angle about once a second through a
 * static event. It also covers the scaling and placing of the spot, and the cargo spot that
 * reports only tagged cargo. Triggers are delivered by SendMessage to the spot's floor and walls.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ParkingTests : SceneTest
{
    [Fact]
    public void TheCheckReportsOnceASecondUntilDisabled()
    {
        List<(ParkingResult result, float angle)> results = new List<(ParkingResult, float)>();
        ParkingScript.onParking += (result, angle) => results.Add((result, angle));
        Level level = Level.Load();
        Collider hull = level.boat.GetComponent<Collider>();
        GameObject wall = level.parking.walls[1].gameObject;

        Level.Run(1.1f);
        // One report per 1.1 s run: Outside at angle 0 with nothing in the spot.
        Assert.Equal(new[] { (ParkingResult.Outside, 0f) }, results);

        level.parking.floor.gameObject.SendMessage("OnTriggerEnter", hull);
        // Touching a wall while over the floor gives OnParking.
        wall.SendMessage("OnTriggerEnter", hull);
        Level.Run(1.1f);
        Assert.Equal((ParkingResult.OnParking, 0f), results[^1]);

        wall.SendMessage("OnTriggerExit", hull);
        // Floor at 350 and boat at 10 are 20 degrees apart across the wrap from 360 to 0.
        level.parking.floor.transform.eulerAngles = new Vector3(0, 350, 0);
        level.boat.transform.eulerAngles = new Vector3(0, 10, 0);
        Level.Run(1.1f);
        Assert.Equal(ParkingResult.Correct, results[^1].result);
        Assert.Equal(20f, results[^1].angle, 0.01f);

        // At 100 the boat is 110 degrees off the floor and counts as WrongWay.
        level.boat.transform.eulerAngles = new Vector3(0, 100, 0);
        Level.Run(1.1f);
        Assert.Equal(ParkingResult.WrongWay, results[^1].result);

        int count = results.Count;
        // No reports come while disabled; after Enable, one comes within 1.1 s.
        level.parking.Disable();
        Level.Run(3);
        Assert.Equal(count, results.Count);
        level.parking.Enable();
        Level.Run(1.1f);
        Assert.Equal(count + 1, results.Count);

        // A collider disabled or destroyed inside the spot gets no exit call.
        hull.enabled = false;
        Level.Run(1.1f);
        Assert.Equal(ParkingResult.Outside, results[^1].result);
        GameObject crate = Level.Box("Crate", Vector3.zero, new Vector3(1, 1, 1));
        level.parking.floor.gameObject.SendMessage("OnTriggerEnter", crate.GetComponent<Collider>());
        Object.Destroy(crate);
        Level.Run(1.1f);
        Assert.Equal(ParkingResult.Outside, results[^1].result);
    }

    [Fact]
    public void TheSpotScalesToTheBoatAndTakesItsPlace()
    {
        Level level = Level.Load();

        level.parking.ScaleParkingSpot(16, 3);
        level.parking.Positionate(new SerializableTransform { position = new Vector3(5, 0, 7), rotation = new Vector3(0, 90, 0) });

        // A length of 16 and a height of 3 give these scales; only the colliders take the height.
        Assert.Equal(new Vector3(2, 3, 2), GameObject.Find("Colliders").transform.localScale);
        Assert.Equal(new Vector3(2, 1, 2), GameObject.Find("Graphic").transform.localScale);
        Assert.Equal(new Vector3(5, 0, 7), level.parking.transform.position);
        Assert.Equal(90f, level.parking.transform.eulerAngles.y, 0.01f);
    }

    [Fact]
    public void OnlyCargoInTheSpotIsReported()
    {
        List<Transform> reported = new List<Transform>();
        CraneController.onCargoIsInRightPlace += spot => reported.Add(spot);
        GameObject cargoSpot = new GameObject("CargoSpot");
        cargoSpot.AddComponent<ParkingCargoSpot>();
        GameObject crate = Level.Box("Crate", Vector3.zero, new Vector3(1, 1, 1));

        // The untagged crate is ignored; once tagged Cargo, it reports the spot's own transform.
        cargoSpot.SendMessage("OnTriggerEnter", crate.GetComponent<Collider>());
        Assert.Empty(reported);

        crate.tag = "Cargo";
        cargoSpot.SendMessage("OnTriggerEnter", crate.GetComponent<Collider>());
        Assert.Equal(new[] { cargoSpot.transform }, reported);
    }
}
