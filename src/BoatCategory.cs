/// <summary>
/// The three kinds of ship, matching the prefixes of BoatName.
/// </summary>
public enum BoatCategory
{
    Tanker,
    Cruise,
    Container
}
