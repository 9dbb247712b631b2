using UnityEngine;

/// <summary>
/// Sits on an Animator state and raises the static done event when the state ends.
/// </summary>
public class AnimatorManager : StateMachineBehaviour
{
    public delegate void DoneAnimation(AnimatorStateInfo stateInfo);
    public static event DoneAnimation onDoneAnimation;
    public static void TriggerDoneAnimationEvent(AnimatorStateInfo stateInfo)
    {
        if (onDoneAnimation != null)
            onDoneAnimation(stateInfo);
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        TriggerDoneAnimationEvent(stateInfo);
    }
}
