/// <summary>
/// Rain strength: Light gives a third of the rain volume, and Heavy gives all of it.
/// </summary>
public enum PrecipitationLevel
{
    Light,
    Medium,
    Heavy
}
