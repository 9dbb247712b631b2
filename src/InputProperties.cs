/// <summary>
/// The player's controls for one frame; each percent and turn run from -1 to 1.
/// </summary>
public class InputProperties
{
    public float accelerationEngineMainPercent;
    public float accelerationEngineFrontPercent;
    public float accelerationEngineBackPercent;
    public float turn;
    public bool lightsOn;
}
