/// <summary>
/// Ids for the out-of-fuel and engine-failure messages.
/// </summary>
public enum TextIds
{
    OutOfFuel,
    EngineFailure
}
