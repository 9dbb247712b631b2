/// <summary>
/// Graphics quality handed to the boat, which LevelManager defaults to High.
/// </summary>
public enum QualityLevel
{
    Low,
    Medium,
    High
}
