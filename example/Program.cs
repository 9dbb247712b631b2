using System;

// The host: loads the level, gives full throttle through the player's controls, and prints the
// boat once a second and each event that the scripts raise.
Level level = Level.Load();
BoatEngine boat = level.boat;

ParkingScript.onParking += (result, angle) => Console.WriteLine($"    onParking: {result} {angle:0}");
InGameInterface.onShowText += (text, time, flag, sound) => Console.WriteLine($"    onShowText: {text} ({sound})");

level.levelManager.input.accelerationEngineMainPercent = 1;
for (int second = 1; second <= 20; second++)
{
    Level.Run(1);
    Console.WriteLine($"{second,2} s: revs {boat.GetBoatRPM(),5:0}, speed {boat.GetBoatSpeed(),4:0.0} km/h, fuel {boat.GetBoatFuel():0.00}, " +
        $"life {boat.GetBoatLife():0}, land {boat.GetDistanceFromBoatToLand():0.0} m");
}
