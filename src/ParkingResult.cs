/// <summary>
/// Four parking states, ordered from Outside up to Correct.
/// </summary>
public enum ParkingResult
{
    Outside,
    OnParking,
    WrongWay,
    Correct
}
