/// <summary>
/// How much input each direction allows: 1 leaves it free, 0 blocks it.
/// </summary>
public class InputLimitation
{
    public float frontPower = 1;
    public float backPower = 1;
    public float leftPower = 1;
    public float rightPower = 1;
    public bool shallowWaters;
    public float distanceToLand;
}
