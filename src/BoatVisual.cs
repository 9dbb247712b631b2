/*
 * Mirrors the boat's state onto what the player sees and hears. InitalizeBoat stores the idle and
 * top revs that UpdateVisual maps to engine pitch, and it shows the fitted upgrade parts.
 * UpdateVisual then sets the lights, the anchor animation and the rain volume on each call.
 */
using UnityEngine;

/// <summary>
/// What the player sees and hears of the boat: engine and rain sound, lights, anchor, sparkles and
/// upgrade parts.
/// </summary>
public class BoatVisual : MonoBehaviour
{
    public Transform instinatiatePosition;
    public Camera anchorCamera;

    [SerializeField] private AudioSource engineSound;
    [SerializeField] private AudioSource rainSound;
    [SerializeField] private GameObject lights;
    [SerializeField] private Animator anchorAnimator;
    [SerializeField] private GameObject sparkleParticle;
    [SerializeField] private GameObject[] upgradeParts;

    float idleRPM;
    float maxRPM;

    public void InitalizeBoat(UpgradeVisual upgradeVisual, float _idleRPM, float _maxRPM, QualityLevel quality)
    {
        idleRPM = _idleRPM;
        maxRPM = _maxRPM;
        UpdateVisualUpgrades(upgradeVisual);
    }

    public void UpdateVisual(float rpm, float life, bool updateAnchor, float rudder, bool isInteriorCamera, bool lightsOn,
        bool inCollision, float speed, float distanceToClosestPort, float rainVolume, float hour)
    {
        // The pitch rises from 1 at idle to 2 at full revs.
        engineSound.pitch = 1 + Mathf.InverseLerp(idleRPM, maxRPM, rpm);
        lights.SetActive(lightsOn);

        anchorAnimator.enabled = updateAnchor;
        if (!updateAnchor)
        {
            // Turning the animator off also switches off the anchor camera, and nothing here
            // switches it back on.
            anchorCamera.enabled = false;
        }

        rainSound.volume = rainVolume;
    }

    public void UpdateVisualUpgrades(UpgradeVisual upgradeVisual)
    {
        for (int i = 0; i < upgradeParts.Length; i++)
        {
            // Parts past the end of fittedParts stay hidden, so the default empty array hides
            // every part.
            upgradeParts[i].SetActive(i < upgradeVisual.fittedParts.Length && upgradeVisual.fittedParts[i]);
        }
    }

    public void SetAnchorTrigger(AnchorPhase phase)
    {
        // The trigger name is the enum name, either Drop or Lift.
        anchorAnimator.SetTrigger(phase.ToString());
    }

    public void ShowSparkleParticle(bool show, Vector3 point)
    {
        sparkleParticle.transform.position = point;
        sparkleParticle.SetActive(show);
    }
}
