/*
 * Runs a two-phase screen transition. The hiding phase ends by raising onPositiveTransitionDone.
 * The revealing phase, started by ContinueInterfaceTransition, ends by raising
 * onNegativeTransitionDone and destroying the loading overlay. Hiding either waits for the
 * outgoing interface's Hide animation to finish, as reported through
 * AnimatorManager.onDoneAnimation, or fades in a loading prefab using TweenManager callbacks. The
 * useAnimation flag set during hiding decides which path revealing takes, so calling
 * ContinueInterfaceTransition without a prior animated start takes the fade-out path.
 */
using UnityEngine;

public class LoadingAnimationManager : MonoBehaviour
{
    public delegate void PositiveTransitionDone();
    public static event PositiveTransitionDone onPositiveTransitionDone;
    public static void TriggerPositiveTransitionDoneEvent()
    {
        if (onPositiveTransitionDone != null)
            onPositiveTransitionDone();
    }

    public delegate void NegativeTransitionDone();
    public static event NegativeTransitionDone onNegativeTransitionDone;
    public static void TriggerNegativeTransitionDoneEvent()
    {
        if (onNegativeTransitionDone != null)
            onNegativeTransitionDone();
    }

    private GameObject loadingPrefab = null;
    private Animator interfaceAnimator;
    private float textureDimensionX = 0;
    private float textureDimensionY = 0;

    private float timeForTween = 0.2f;

    private bool useAnimation = false;
    private string graphicForLoad;
    private Vector3 topPosition = Vector3.zero;
    private CanvasGroup popupCanvasGroup;

    /// <summary>
    /// With UseInterfaceAnimation and no interface to hide, the positive event fires at once and no
    /// overlay is created; any other direction loads the named prefab and fades it in.
    /// </summary>
    public void StartInterfaceTransition(GameObject interfaceToDestroy, InterfaceLoadingType direction, string loadingPrefabName = "LoadingPrefab")
    {
        if (direction == InterfaceLoadingType.UseInterfaceAnimation)
        {
            useAnimation = true;
            if (interfaceToDestroy != null)
            {
                interfaceAnimator = interfaceToDestroy.GetComponent<Animator>();
                interfaceAnimator.SetTrigger("Hide");
                // The handler stays subscribed until a state named HideInterfaceAnimation reports
                // done; any other finished animation is ignored.
                AnimatorManager.onDoneAnimation += ContinueAnimation;
            }
            else
            {
                MakePositiveTransition();
            }
        }
        else
        {
            graphicForLoad = loadingPrefabName;
            LoadPrefab(graphicForLoad);
        }
    }

    private void LoadPrefab(string graphicForLoad)
    {
        // This loads Resources/Loading/<name>; the prefab needs a CanvasGroup and the scene needs
        // an object named PopupCanvas, or the following lines throw.
        loadingPrefab = Instantiate(Resources.Load("Loading/" + graphicForLoad)) as GameObject;
        loadingPrefab.transform.SetParent(GameObject.Find("PopupCanvas").transform, false);
        loadingPrefab.transform.SetSiblingIndex(loadingPrefab.transform.parent.GetSiblingIndex()+1);
        loadingPrefab.transform.localPosition = topPosition;
        popupCanvasGroup = loadingPrefab.GetComponent<CanvasGroup>();
        popupCanvasGroup.alpha = 0;

        TweenManager myTween = new TweenManager();
        // TweenManager receives this gameObject and the name of UpdateAlpha, the callback for
        // values rising from 0 to 1 over timeForTween (0.2) seconds.
        myTween.ValueTo(this.gameObject, 0, 1, timeForTween, "UpdateAlpha");
    }

    private void UpdateAlpha(float alpha)
    {
        popupCanvasGroup.alpha = alpha;
        // Only a value exactly equal to 1 raises onPositiveTransitionDone, so the tween's final
        // step must deliver 1.
        if (alpha == 1)
            MakePositiveTransition();
    }
    private void ContinueAnimation(AnimatorStateInfo stateinfo)
    {
        if (stateinfo.IsName("HideInterfaceAnimation"))
        {
            MakePositiveTransition();
            AnimatorManager.onDoneAnimation -= ContinueAnimation;
        }
    }

    private void GetFinalPositionTween()
    {
        TweenManager myTween = new TweenManager();
        myTween.ValueTo(this.gameObject, 1, 0, timeForTween, "UpdateNegativeAlpha");
    }

    void UpdateNegativeAlpha(float alpha)
    {
        if (popupCanvasGroup != null)
            popupCanvasGroup.alpha = alpha;
        // popupCanvasGroup can be null on this path when no overlay was loaded; the negative event
        // still fires once alpha reaches exactly 0.
        if (alpha == 0)
            MakeNegativeTransition();   
    }

    public void ContinueInterfaceTransition()
    {
        if (useAnimation)
           MakeNegativeTransition();
        else
           GetFinalPositionTween();
    }

    private void MakePositiveTransition()
    {
        TriggerPositiveTransitionDoneEvent();
    }

    private void MakeNegativeTransition()
    {
        // Resetting useAnimation makes a later reveal with no new animated start use the fade
        // path; the event fires before Destroy, so listeners run while the overlay still exists.
        useAnimation = false;
        TriggerNegativeTransitionDoneEvent();
        Destroy(loadingPrefab);
    }
}
