/*
 * Keeps a static table of boat stats and answers lookups over it by category or by name. GetBoats
 * filters one category and returns its names ordered by cargo capacity. GetMinCapacity and
 * GetMaxCapacity give that category's capacity bounds, and GetBoatCapacity reads one boat's
 * capacity. Every method reads the same shared list, so editing it changes every result.
 */
using System.Collections.Generic;
using System.Linq;

public class BoatCharacteristicList
{
    /// <summary>
    /// Rows need not be grouped or sorted, since each query does its own filtering and ordering;
    /// Tanker_Ship_1 sits last here. Sorted by capacity, the tankers come out as Tanker_Ship_0
    /// (30000), Tanker_Ship_1 (40000), Tanker_Ship_2 (50000), Tanker_Ship_3 (75000) and
    /// Tanker_Ship_4 (120000).
    /// </summary>
    public static List<BoatCharacteristic> boatCharacteristicList = new List<BoatCharacteristic>()
    {
        /*      Name of the boat, Category of the boat, Range, Top Speed, Cargo Capacity, Length, Weight, price in coins (alternative price in real money), price      */
        new BoatCharacteristic(BoatName.Tanker_Ship_0, BoatCategory.Tanker, 10000, 45, 30000, 105, 15000, false, 1000000),
        new BoatCharacteristic(BoatName.Tanker_Ship_2, BoatCategory.Tanker, 18000, 48, 50000, 110, 23000, false, 12000000),
        new BoatCharacteristic(BoatName.Tanker_Ship_3, BoatCategory.Tanker, 20000, 52, 75000, 190, 28000, false, 30000000),
        new BoatCharacteristic(BoatName.Tanker_Ship_4, BoatCategory.Tanker, 25000, 63, 120000, 250, 35000, true, 2000),
        new BoatCharacteristic(BoatName.Cruise_Ship_2, BoatCategory.Cruise, 15000, 48, 1500, 170, 25000, false, 8000000),
        new BoatCharacteristic(BoatName.Cruise_Ship_3, BoatCategory.Cruise, 20000, 56, 3500, 260, 35000, false, 15000000),
        new BoatCharacteristic(BoatName.Cruise_Ship_4, BoatCategory.Cruise, 25000, 67, 4200, 290, 40000, true, 1800),
        new BoatCharacteristic(BoatName.Container_Ship_0, BoatCategory.Container, 8000, 41, 1800, 100, 16000, false, 3000000),
        new BoatCharacteristic(BoatName.Container_Ship_2, BoatCategory.Container, 15000, 45, 8100, 140, 23000, false, 10000000),
        new BoatCharacteristic(BoatName.Container_Ship_3, BoatCategory.Container, 20000, 52, 10200, 190, 30000, false, 18000000),
        new BoatCharacteristic(BoatName.Container_Ship_5, BoatCategory.Container, 35000, 63, 18300, 310, 45000, true, 2100),
        new BoatCharacteristic(BoatName.Container_Ship_4, BoatCategory.Container, 30000, 59, 15000, 240, 34000, false, 25000000),
        new BoatCharacteristic(BoatName.Tanker_Ship_1, BoatCategory.Tanker, 15000, 46, 40000, 110, 19000, false, 10000000),
    };

    public static List<BoatName> GetBoats(BoatCategory category)
    {
        List<BoatName> boats = new List<BoatName>();
        List<BoatCharacteristic> bodies = boatCharacteristicList.Where(entry => entry.boatCategory == category).ToList();
        // OrderBy is a stable sort, so boats with equal capacity keep their table order; a
        // category with no rows yields an empty list.
        bodies = bodies.OrderBy(entry => entry.cargoCapacity).ToList();

        for (int i = 0; i < bodies.Count; i++)
        {
            boats.Add(bodies[i].boatName);
        }
        return boats;
    }

    /// <summary>
    /// Min and Max over an empty int sequence throw InvalidOperationException, so a category with
    /// no rows fails here instead of returning a default. For Container the results are 1800 and
    /// 18300.
    /// </summary>
    public static int GetMinCapacity(BoatCategory category)
    {
        return boatCharacteristicList.Where(entry => entry.boatCategory == category).Min(entry => entry.cargoCapacity);
    }

    public static int GetMaxCapacity(BoatCategory category)
    {
        return boatCharacteristicList.Where(entry => entry.boatCategory == category).Max(entry => entry.cargoCapacity);
    }

    public static int GetBoatCapacity(BoatName boat)
    {
        // First throws when no row has this name; if two rows share a name, the earlier one wins.
        return boatCharacteristicList.Where(entry => entry.boatName == boat).First().cargoCapacity;
    }
}
