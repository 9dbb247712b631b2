/// <summary>
/// Anchor animation step, whose name becomes the Animator trigger.
/// </summary>
public enum AnchorPhase
{
    Drop,
    Lift
}
