/// <summary>
/// Each name is also the clip's file name under Resources/Sounds.
/// </summary>
public enum SoundNames
{
    BoatHit,
    RadarWarning
}
