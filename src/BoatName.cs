/// <summary>
/// Ship models, each named by category and number, with numbers that are not contiguous.
/// </summary>
public enum BoatName
{
    Tanker_Ship_0,
    Tanker_Ship_1,
    Tanker_Ship_2,
    Tanker_Ship_3,
    Tanker_Ship_4,
    Cruise_Ship_2,
    Cruise_Ship_3,
    Cruise_Ship_4,
    Container_Ship_0,
    Container_Ship_2,
    Container_Ship_3,
    Container_Ship_4,
    Container_Ship_5
}
