/*
 * Tests the loading transition in its two modes: a cloned overlay that fades in and out, and an
 * interface animation ended by its animator. Both count the manager's static positive and negative
 * events. The constructor subscribes the counters, loads the level and adds the manager to a fresh
 * object.
 */
using UnityEngine;
using Xunit;

public class LoadingTests : SceneTest
{
    int positive;
    int negative;
    readonly LoadingAnimationManager manager;

    public LoadingTests()
    {
        LoadingAnimationManager.onPositiveTransitionDone += () => positive++;
        LoadingAnimationManager.onNegativeTransitionDone += () => negative++;
        Level.Load();
        manager = new GameObject("LoadingManager").AddComponent<LoadingAnimationManager>();
    }

    [Fact]
    public void TheOverlayFadesInUnderThePopupCanvasAndOutAgain()
    {
        manager.StartInterfaceTransition(null, InterfaceLoadingType.UseLoadingPrefab);
        // The overlay is found by its clone name and starts transparent under the popup canvas.
        GameObject overlay = GameObject.Find("LoadingPrefab(Clone)");
        CanvasGroup group = overlay.GetComponent<CanvasGroup>();
        Assert.Equal("PopupCanvas", overlay.transform.parent.gameObject.name);
        Assert.Equal(0f, group.alpha);

        Level.Run(0.1f);
        Assert.InRange(group.alpha, 0.3f, 0.7f);
        Assert.Equal(0, positive);
        Level.Run(0.2f);
        // Fully opaque by 0.3 s, when the positive event fires once.
        Assert.Equal(1f, group.alpha);
        Assert.Equal(1, positive);

        manager.ContinueInterfaceTransition();
        Level.Run(0.1f);
        Assert.InRange(group.alpha, 0.3f, 0.7f);
        Level.Run(0.2f);
        Assert.Equal(1, negative);
        // Once faded out the clone is destroyed, so Find no longer returns it, and later frames
        // raise no more events.
        Assert.Null(GameObject.Find("LoadingPrefab(Clone)"));
        Level.Run(0.5f);
        Assert.Equal(1, positive);
        Assert.Equal(1, negative);
    }

    [Fact]
    public void TheInterfaceAnimationEndsThePositivePhaseOnlyWhenItsHideStateEnds()
    {
        GameObject menu = new GameObject("Menu");
        Animator animator = menu.AddComponent<Animator>();
        AnimatorManager stateEnd = new AnimatorManager();

        manager.StartInterfaceTransition(menu, InterfaceLoadingType.UseInterfaceAnimation);
        Assert.True(animator.GetBool("Hide"));
        stateEnd.OnStateExit(animator, new AnimatorStateInfo("ShowInterfaceAnimation"), 0);
        Assert.Equal(0, positive);
        // Only the hide state's exit ends the phase, and a repeated exit does not fire it again.
        stateEnd.OnStateExit(animator, new AnimatorStateInfo("HideInterfaceAnimation"), 0);
        stateEnd.OnStateExit(animator, new AnimatorStateInfo("HideInterfaceAnimation"), 0);
        Assert.Equal(1, positive);

        manager.ContinueInterfaceTransition();
        // In animation mode, continuing raises the negative event at once; with the prefab it
        // waits for the fade.
        Assert.Equal(1, negative);

        manager.StartInterfaceTransition(null, InterfaceLoadingType.UseLoadingPrefab);
        Level.Run(0.3f);
        manager.ContinueInterfaceTransition();
        Assert.Equal(1, negative);
        Level.Run(0.3f);
        Assert.Equal(2, negative);

        manager.StartInterfaceTransition(null, InterfaceLoadingType.UseInterfaceAnimation);
        // Without a menu to animate, the positive event fires immediately. The three counted are
        // one from the animation, one from the prefab run and this one.
        Assert.Equal(3, positive);
    }
}
