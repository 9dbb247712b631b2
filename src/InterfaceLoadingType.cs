/// <summary>
/// How LoadingAnimationManager hides an interface: with its own Animator, or with the loading
/// overlay prefab faded in over it.
/// </summary>
public enum InterfaceLoadingType
{
    UseInterfaceAnimation,
    UseLoadingPrefab
}
