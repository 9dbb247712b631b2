/*
 * Drives a Rigidbody boat from player input. Each Move call turns throttle and steering into
 * target engine RPMs, eases the main engine and two side thrusters toward them, and applies thrust
 * plus a speed-squared drag at four points on the hull. A coroutine started in InitalizeBoat
 * refreshes an InputLimitation from the damage manager every 0.1 s, and its per-direction factors
 * scale the input before any RPM is computed. Fuel and life gate the engines, collisions feed
 * damage, and cloud triggers switch rain. InitalizeBoat must run before Move does anything, while
 * PauseBoat, FreezeBoat and ResumeBoat save, zero and restore the engine state.
 */
using System.Collections;
using UnityEngine;

public class BoatEngine : MonoBehaviour
{

    /// <summary>
    /// Cached on first use by the SoundLoader property.
    /// </summary>
    SoundLoaderManager soundLoader;

    [SerializeField] private BoatProperties boatProperties;
    [SerializeField] private CameraProperties cameraProperties;

    [SerializeField] private Transform centerOfMass;

    [SerializeField] private Transform rudderFront;
    [SerializeField] private Transform rudderBack;

    [SerializeField] private Transform frontEngine;
    [SerializeField] private Transform backEngine;

    [SerializeField] internal Transform watchPoint;

    /// <summary>
    /// Hull markers read in local space by the dimension getters: length is front minus back along
    /// Z, width is right minus left along X.
    /// </summary>
    [Header("Boat Points")]
    [SerializeField] internal Transform frontPoint;
    [SerializeField] internal Transform backPoint;
    [SerializeField] internal Transform leftPoint;
    [SerializeField] internal Transform rightPoint;
    [SerializeField] internal Transform frontFocar;
    [SerializeField] internal Transform backFocar;

    
    /// <summary>
    /// Set at the end of InitalizeBoat; until then Move returns at once.
    /// </summary>
    bool isInitialize;
    Rigidbody rb;

    /// <summary>
    /// Signed main engine RPM, positive ahead and negative astern, eased toward targetRPM every
    /// frame.
    /// </summary>
    float currentRPM;
    /// <summary>
    /// Seconds the main engine would take to sweep the whole maxEngineRPM range at its current
    /// rate; ApplyInput picks it anew each frame.
    /// </summary>
    float currentRPMChangeTime;

    float accelerationInput;
    float frontAccelerationInput;
    float backAccelerationInput;

    float steerInput;

    /// <summary>
    /// Never overwritten. RPMs within plus or minus this value give no main engine power.
    /// </summary>
    float idleRPM = 100;
    float targetRPM;

    /// <summary>
    /// These defaults hold only until SetBoatEngineParameters copies the asset values from
    /// boatProperties.
    /// </summary>
    float maxEngineRPM = 5000f;
    float maxReverseEngineRPM = 4000f;

    float enginePower;
    float power;
    float maxEnginePower = 150f;

    float engineDecreaseTime = 10f;
    float engineAccelerationTime = 10f;

    /// <summary>
    /// Rudder yaw in degrees, kept within plus or minus maxRudderRotationAngle; the front rudder is
    /// set to its negative.
    /// </summary>
    float backRudderRotationY;

    float maxRudderRotationAngle = 20f;

    float rudderAngleTime = 10f;
    const float horizontalDragCoef = 0.7f;

    /// <summary>
    /// Rigidbody linear drag in open water; shallow water adds up to maxBoatDrag on top of it.
    /// </summary>
    float minBoatDrag = 0.2f;
    float maxBoatDrag = 2f;

    BoatVisual boatVisual;

    /// <summary>
    /// Set to a third of maxEnginePower in SetBoatEngineParameters.
    /// </summary>
    float sideEnginesMaxPower;
    float sideEngineAccelerationTime = 5f;
    /// <summary>
    /// Multiplies rudder turn speed; BoatMovement sets it to 5 under a speed boost above 1 and to 1
    /// otherwise.
    /// </summary>
    float speedBoostTurn = 5f;

    float frontEnginePower;
    float backEnginePower;

    float maxRpmSideEngine;

    float rpmFrontSideEngine;
    float rpmBackSideEngine;

    float currentRpmFrontSideEngine;
    float currentRpmBackSideEngine;

    FuelManager fuelManager;
    DamageManager damageManager;


    /// <summary>
    /// Latest per-direction limits from the damage manager, replaced every 0.1 s by
    /// CheckCollisions.
    /// </summary>
    InputLimitation inputLimitation;

    /// <summary>
    /// Fetched lazily from GameManager, so the boat needs no scene reference to the sound loader.
    /// </summary>
    public SoundLoaderManager SoundLoader
    {
        get
        {
            if (soundLoader == null)
            {
                soundLoader = GameManager.Instance.SoundLoader;
            }

            return soundLoader;
        }
    }

    public void InitalizeBoat(BoatVisual _boatVisual, UpgradeVisual _upgradeVisual, float _rpm,
        float _enginePower, Vector3 _velocity, float _fuel, float _damage, QualityLevel _quality, float maxRaycastDist)
    {
        // Created first so the limit queries have an object before the collision coroutine fills
        // it.
        inputLimitation = new InputLimitation();

        boatVisual = _boatVisual;

        // Must come before the visual setup below, which reads the copied maxEngineRPM.
        SetBoatEngineParameters();

        rb = transform.GetComponent<Rigidbody>();
        // Moves the physics center of mass to the marker, so thrust at the rudders and side
        // engines turns the hull around it.
        rb.centerOfMass = centerOfMass.localPosition;

        fuelManager = new FuelManager();
        damageManager = new DamageManager();

        fuelManager.DestroyInstance();
        damageManager.DestroyInstance();

        fuelManager.Initialize(idleRPM, _fuel);
        damageManager.Initialize(_damage, maxRaycastDist);

        boatVisual.InitalizeBoat(_upgradeVisual, idleRPM, maxEngineRPM, _quality);

        // Sets the height to the negated local Y of the visual's spawn marker times the visual's Y
        // scale; a marker at 0.5 with scale 2 puts the boat at -1.
        transform.position = new Vector3(transform.position.x, -boatVisual.instinatiatePosition.localPosition.y * boatVisual.transform.localScale.y, transform.position.z);

        isInitialize = true;

        // Seeds the pause snapshot with the passed state, so a ResumeBoat before any PauseBoat
        // restores these RPM, power and velocity values.
        enginePowerPause = _enginePower;
        currentRPMPause = _rpm;
        velocityPause = _velocity;

        // Started last, after damageManager exists, because the loop calls it straight away.
        StartCoroutine(CheckCollisions());
    }

    void SetBoatEngineParameters()
    {
        maxEnginePower = boatProperties.maxEnginePower;
        sideEnginesMaxPower = maxEnginePower / 3f;
        maxReverseEngineRPM = boatProperties.maxReverseEngineRPM;
        maxEngineRPM = boatProperties.maxEngineRPM;
        maxRpmSideEngine = maxEngineRPM;

        maxRudderRotationAngle = boatProperties.maxRudderRotationAngle;
        engineDecreaseTime = boatProperties.engineDecreaseTime;
        engineAccelerationTime = boatProperties.engineAccelerationTime;
        rudderAngleTime = boatProperties.rudderAngleTime;
    }

    /// <summary>
    /// Loops for the life of the behaviour; Unity stops it when the object is disabled or
    /// destroyed. The 0.1 s wait limits how often the land checks run.
    /// </summary>
    IEnumerator CheckCollisions()
    {
        while (true)
        {
            inputLimitation = damageManager.CheckCollisions(transform, GetBoatSpeed());            
            yield return new WaitForSeconds(.1f);
        }
    }

    public bool BoatIsInShallowWaters()
    {
        return inputLimitation.shallowWaters;
    }

    public float GetDistanceFromBoatToLand()
    {
        return inputLimitation.distanceToLand;
    }

    /// <summary>
    /// True when land limits any direction, that is when a limit is below 1. The result is passed
    /// to the visuals under the collision argument.
    /// </summary>
    public bool BoatIsInCollision()
    {
        return inputLimitation.frontPower != 1 || inputLimitation.backPower != 1
            || inputLimitation.leftPower != 1 || inputLimitation.rightPower != 1;
    }

    public float GetBoatSpeed()
    {
        // Rigidbody speed times 3.6, metres per second to kilometres per hour: 10 m/s reads as 36.
        return Velocity.magnitude * 3.6f;
    }

    bool updateAnchor;
    bool lightsOn;

    /// <summary>
    /// Seconds gathered toward the next warning in UpdateWarningMessage.
    /// </summary>
    float checkIfBoatIsDeath = 0f;

    public void UpdateAnchor(bool val)
    {
        updateAnchor = val;
    }

    /// <summary>
    /// Per-frame entry point. ApplyInput must run before BoatMovement, since movement reads the
    /// engine powers and steering that ApplyInput sets.
    /// </summary>
    public void Move(InputProperties _input, float speedBoost, bool isInteriorCamera, float distanceToClosestPort, float rainVolume, float hour)
    {
        if (!isInitialize)
            return;

        ApplyInput(_input);
        BoatMovement(speedBoost);

        // The visuals get the largest of the three engines' absolute RPMs and the rudder angle as
        // a fraction from -1 to 1.
        boatVisual.UpdateVisual(Mathf.Max(Mathf.Abs(currentRPM), Mathf.Abs(currentRpmFrontSideEngine), Mathf.Abs(currentRpmBackSideEngine)),
            GetBoatLife(), updateAnchor, backRudderRotationY / maxRudderRotationAngle, isInteriorCamera, lightsOn, BoatIsInCollision(), GetBoatSpeed(), distanceToClosestPort, rainVolume, hour);

        // Only the signed main engine RPM is passed for fuel use.
        fuelManager.ConsumeFuel(currentRPM, speedBoost);

        // Clears pitch and roll every frame so the hull stays level whatever the physics does;
        // only heading is kept.
        transform.eulerAngles = new Vector3(0f, transform.eulerAngles.y, 0);
    }

    void StopTheBoatInShallowWaters()
    {
        if (inputLimitation.shallowWaters)
        {
            // The throttle is already scaled by the limits. Idle gives 0.2 + 2 = 2.2 drag and full
            // throttle keeps the open-water 0.2, so a coasting boat is slowed hard in the
            // shallows.
            rb.drag = minBoatDrag + maxBoatDrag * (1 - Mathf.Abs(accelerationInput));
        }
        else
        {
            rb.drag = minBoatDrag;
        }
    }

    void IncreaseAngularDrag()
    {
        // Only while cruising ahead with no rudder input and both side thrusters under 0.3.
        if (steerInput == 0 && Mathf.Abs(frontAccelerationInput) < 0.3f && Mathf.Abs(backAccelerationInput) < 0.3f && accelerationInput > 0)
        {
            // Angle from the velocity to the bow; rotating the velocity by it points it along the
            // bow.
            float angle = Vector3.SignedAngle(rb.velocity, transform.forward, Vector3.up);

            // Moves a deltaTime fraction of the way each frame, so sideways slip bleeds off
            // gradually instead of vanishing in one step.
            rb.velocity = Vector3.Lerp(rb.velocity, Quaternion.AngleAxis(angle, Vector3.up) * rb.velocity, Time.deltaTime);
        }
    }

    void UpdateWarningMessage()
    {
        checkIfBoatIsDeath += Time.deltaTime;

        // Called only while fuel or life is gone, it shows a warning at most every 2 seconds;
        // running out of fuel takes precedence over engine failure.
        if (checkIfBoatIsDeath >= 2f)
        {
            checkIfBoatIsDeath = 0f;

            if (fuelManager.Fuel <= 0f)
            {
                InGameInterface.TriggerShowTextEvent(
                    GeneralFunctions.ColoredText(TextLoaderManager.GetText(TextIds.OutOfFuel.ToString(), true), Color.red), 1000, true, SoundNames.RadarWarning);
            }

            else if (damageManager.Life <= 0f)
            {
                InGameInterface.TriggerShowTextEvent(
                    GeneralFunctions.ColoredText(TextLoaderManager.GetText(TextIds.EngineFailure.ToString(), true), Color.red), 1000, true, SoundNames.RadarWarning);
            }
        }
    }

    void ApplyInput(InputProperties input)
    {
        accelerationInput = input.accelerationEngineMainPercent;
        frontAccelerationInput = input.accelerationEngineFrontPercent;
        backAccelerationInput = input.accelerationEngineBackPercent;

        steerInput = input.turn;

        lightsOn = input.lightsOn;

        // Each axis is scaled by the limit for the direction it pushes: ahead by frontPower,
        // astern by backPower, side thrust and steering by rightPower or leftPower.
        if (accelerationInput >= 0)
        {
            accelerationInput *= inputLimitation.frontPower;
        }
        else
        {
            accelerationInput *= inputLimitation.backPower;
        }

        if (frontAccelerationInput >= 0)
        {
            frontAccelerationInput *= inputLimitation.rightPower;
        }
        else
        {
            frontAccelerationInput *= inputLimitation.leftPower;
        }

        if (backAccelerationInput >= 0)
        {
            backAccelerationInput *= inputLimitation.rightPower;
        }
        else
        {
            backAccelerationInput *= inputLimitation.leftPower;
        }

        if (steerInput >= 0)
        {
            steerInput *= inputLimitation.rightPower;
        }
        else
        {
            steerInput *= inputLimitation.leftPower;
        }

        // Throttle within plus or minus 0.1 counts as idle. With maxEngineRPM 5000, input 0.5
        // targets 100 + 2500 = 2600; with maxReverseEngineRPM 4000, input -0.5 targets -100 - 2000
        // = -2100.
        if (fuelManager.Fuel > 0 && damageManager.Life > 0)
        {
            if (accelerationInput >= 0.1f)
            {
                targetRPM = idleRPM + maxEngineRPM * accelerationInput;
            }
            else if (accelerationInput <= -0.1f)
            {
                targetRPM = -idleRPM + maxReverseEngineRPM * accelerationInput;
            }
            else
            {
                targetRPM = idleRPM;
            }
        }
        else
        {
            // With no fuel or no life the target drops to zero, below idle, and the warning timer
            // keeps running.
            targetRPM = 0;

            UpdateWarningMessage();
        }

        // A target on the other side of zero counts as slowing down until the RPM passes through
        // zero.
        if (currentRPM < 0 && targetRPM > 0 || currentRPM > 0 && targetRPM < 0)
        {
            currentRPMChangeTime = engineDecreaseTime;
        }
        else if (currentRPM > idleRPM || currentRPM < -idleRPM)
        {
            // Outside the idle band, shrinking the magnitude uses engineDecreaseTime and growing
            // it uses engineAccelerationTime; in reverse the comparison flips because the RPMs are
            // negative.
            if (accelerationInput >= 0)
            {
                if (currentRPM > targetRPM)
                {
                    currentRPMChangeTime = engineDecreaseTime;
                }
                else
                {
                    currentRPMChangeTime = engineAccelerationTime;
                }
            }
            else
            {
                if (currentRPM < targetRPM)
                {
                    currentRPMChangeTime = engineDecreaseTime;
                }
                else
                {
                    currentRPMChangeTime = engineAccelerationTime;
                }
            }
        }
        else
        {
            // Inside the idle band the RPM moves at the full maxEngineRPM per second.
            currentRPMChangeTime = 1f;
        }

        // The step is maxEngineRPM over the chosen time per second: 5000 over 10 gives 500 RPM per
        // second, so idle to 2600 takes about 5 seconds.
        currentRPM = Mathf.MoveTowards(currentRPM, targetRPM, maxEngineRPM / currentRPMChangeTime * Time.deltaTime);

        if (currentRPM <= idleRPM && currentRPM >= -idleRPM)
        {
            power = 0;
        }
        else
        {
            // Signed share of the top forward RPM: 2600 / (100 + 5000) is about 0.51. Reverse RPMs
            // give a negative share and thrust astern.
            power = currentRPM / (idleRPM + maxEngineRPM);
        }

        enginePower = power * maxEnginePower;

        if (fuelManager.Fuel > 0 && damageManager.Life > 0)
        {
            // Side thrusters have no idle band: the target is the input times maxRpmSideEngine,
            // which equals maxEngineRPM.
            rpmFrontSideEngine = maxRpmSideEngine * frontAccelerationInput;
            rpmBackSideEngine = maxRpmSideEngine * backAccelerationInput;
        }
        else
        {
            rpmFrontSideEngine = 0;
            rpmBackSideEngine = 0;
        }

        // Both thrusters cross their full range in sideEngineAccelerationTime, 5 s, in either
        // direction.
        currentRpmFrontSideEngine = Mathf.MoveTowards(currentRpmFrontSideEngine,
            rpmFrontSideEngine, maxRpmSideEngine / sideEngineAccelerationTime * Time.deltaTime);

        currentRpmBackSideEngine = Mathf.MoveTowards(currentRpmBackSideEngine,
            rpmBackSideEngine, maxRpmSideEngine / sideEngineAccelerationTime * Time.deltaTime);

        // Input 0.6 with maxEngineRPM 5000 settles at 3000 RPM, giving 0.6 of sideEnginesMaxPower.
        frontEnginePower = currentRpmFrontSideEngine / maxRpmSideEngine * sideEnginesMaxPower;
        backEnginePower = currentRpmBackSideEngine / maxRpmSideEngine * sideEnginesMaxPower;

        // Drag and slip correction use this frame's scaled inputs, so they run after them.
        StopTheBoatInShallowWaters();
        IncreaseAngularDrag();
    }

    void BoatMovement(float speedBoost)
    {
        // With maxRudderRotationAngle 20 and rudderAngleTime 5 the rudder moves 4 degrees per
        // second, or 20 under a boost above 1.
        if (speedBoost > 1)
        {
            speedBoostTurn = 5f;
        }
        else
        {
            speedBoostTurn = 1;
        }

        if (steerInput != 0)
        {
            // Negative steer maps to positive yaw; full right steer settles at
            // -maxRudderRotationAngle.
            backRudderRotationY = Mathf.MoveTowards(backRudderRotationY,
                -steerInput * maxRudderRotationAngle, maxRudderRotationAngle / rudderAngleTime * Time.deltaTime * speedBoostTurn);
        }
        else
        {
            backRudderRotationY = Mathf.MoveTowards(backRudderRotationY,
                0, maxRudderRotationAngle / rudderAngleTime * Time.deltaTime * speedBoostTurn);
        }

        Vector3 rudderRotation = new Vector3(0, backRudderRotationY, 0);

        rudderBack.localEulerAngles = rudderRotation;
        // The front rudder mirrors the back one, so their thrusts push bow and stern opposite ways
        // and yaw the hull.
        rudderFront.localEulerAngles = -rudderRotation;

        // The same main power pushes along each rudder's forward, so the main engine acts at both
        // points.
        Vector3 backEngineForce = enginePower * rudderBack.forward;
        Vector3 frontEngineForce = enginePower * rudderFront.forward;

        Vector3 horizontalDrag = CalculateHorizontalDrag();

        Vector3 backForce = backEngineForce + horizontalDrag;
        Vector3 frontForce = frontEngineForce + horizontalDrag;

        // Side thrusters push along their own right axis; negative power pushes left.
        Vector3 forceFrontEngine = frontEnginePower * frontEngine.right + horizontalDrag;
        Vector3 forceBackEngine = backEnginePower * backEngine.right + horizontalDrag;

        // The drag vector is added at all four points, so the hull receives four times
        // CalculateHorizontalDrag in total.
        rb.AddForceAtPosition(backForce, rudderBack.position);
        rb.AddForceAtPosition(frontForce, rudderFront.position);
        rb.AddForceAtPosition(forceFrontEngine, frontEngine.position);
        rb.AddForceAtPosition(forceBackEngine, backEngine.position);
    }

    Vector3 CalculateHorizontalDrag()
    {
        // 0.7 times speed squared against the motion: 70 per point at 10 m/s. Zero velocity gives
        // a zero vector, since the normalized zero vector is zero.
        return horizontalDragCoef * Velocity.magnitude * Velocity.magnitude * -Velocity.normalized;
    }

    public GameObject GetInteriorCamera()
    {
        return gameObject;
    }

    public bool GetLightStatus()
    {
        return lightsOn;
    }

    public CameraProperties GetCameraProperties()
    {
        return cameraProperties;
    }

    public float GetBoatDimmensionMare()
    {
        return frontPoint.localPosition.z - backPoint.localPosition.z;
    }

    public float GetBoatDimmensionMica()
    {
        return rightPoint.localPosition.x - leftPoint.localPosition.x;
    }

    public float GetFrontFocar()
    {
        return frontFocar.localPosition.z;
    }

    public float GetBackFocar()
    {
        return backFocar.localPosition.z;
    }

    public Transform GetLeftPoint()
    {
        return leftPoint;
    }

    public Transform GetRightPoint()
    {
        return rightPoint;
    }

    /// <summary>
    /// These report inputs after the land limits were applied, not the raw player values.
    /// </summary>
    public float GetMainAcceleration()
    {
        return accelerationInput;
    }

    public float GetFrontAcceleration()
    {
        return frontAccelerationInput;
    }

    public float GetBackAcceleration()
    {
        return backAccelerationInput;
    }

    public float GetBoatFuel()
    {
        return fuelManager.Fuel;
    }

    public float GetBoatLife()
    {
        return damageManager.Life;
    }

    /// <summary>
    /// Snapshot written by PauseBoat and InitalizeBoat and read back by ResumeBoat.
    /// </summary>
    float enginePowerPause;
    float currentRPMPause;
    float backRudderRotationYPause;
    Vector3 velocityPause;

    float currentRpmFrontSideEnginePause, currentRpmBackSideEnginePause;
    float frontEnginePowerPause, backEnginePowerPause;

    /// <summary>
    /// Saves before freezing, since FreezeBoat zeroes every value stored here.
    /// </summary>
    internal void PauseBoat()
    {
        enginePowerPause = enginePower;
        currentRPMPause = currentRPM;
        backRudderRotationYPause = backRudderRotationY;
        velocityPause = Velocity;

        currentRpmFrontSideEnginePause = currentRpmFrontSideEngine;
        currentRpmBackSideEnginePause = currentRpmBackSideEngine;

        frontEnginePowerPause = frontEnginePower;
        backEnginePowerPause = backEnginePower;

        FreezeBoat();
    }

    /// <summary>
    /// Zeroes thrust, rudder and velocity and resets the main engine to idle; the stored snapshot
    /// is left as it is.
    /// </summary>
    public void FreezeBoat()
    {
        currentRpmFrontSideEngine = 0;
        currentRpmBackSideEngine = 0;

        frontEnginePower = 0;
        backEnginePower = 0;

        rpmFrontSideEngine = 0;
        rpmBackSideEngine = 0;

        enginePower = 0;
        backRudderRotationY = 0;
        currentRPM = targetRPM = idleRPM;
        Velocity = Vector3.zero;
    }

    /// <summary>
    /// Freezes first, so PauseBoat stores the frozen state and a later ResumeBoat brings back a
    /// stopped boat at idle.
    /// </summary>
    public void StopBoatEngie()
    {
        FreezeBoat();
        PauseBoat();
    }

    /// <summary>
    /// Side thruster targets are not restored; ApplyInput recomputes them from input on the next
    /// Move.
    /// </summary>
    internal void ResumeBoat()
    {
        enginePower = enginePowerPause;
        currentRPM = currentRPMPause;
        backRudderRotationY = backRudderRotationYPause;

        currentRpmFrontSideEngine = currentRpmFrontSideEnginePause;
        currentRpmBackSideEngine = currentRpmBackSideEnginePause;

        frontEnginePower = frontEnginePowerPause;
        backEnginePower = backEnginePowerPause;
        Velocity = velocityPause;
    }

    internal void ApplyVisual(UpgradeVisual upgradeVisual = null)
    {
        if (upgradeVisual != null)
        {
            boatVisual.UpdateVisualUpgrades(upgradeVisual);
        }
    }

    public void BoatSOS()
    {
        damageManager.RepairSOSBoat();
        fuelManager.RefuelSOSBoat();
    }

    public void RemoveIsKinematic()
    {
        rb.isKinematic = false;
    }

    /// <summary>
    /// Forwards to the Rigidbody, which is only assigned in InitalizeBoat.
    /// </summary>
    public Vector3 Velocity
    {
        get
        {
            return rb.velocity;
        }
        set
        {
            rb.velocity = value;
        }
    }

    internal float GetBoatRPM()
    {
        return currentRPM;
    }

    /// <summary>
    /// Reports a tenth of the side thruster RPM.
    /// </summary>
    internal float GetBoatFrontEngineRPM()
    {
        return currentRpmFrontSideEngine / 10f;
    }

    internal float GetBoatBackEngineRPM()
    {
        return currentRpmBackSideEngine / 10f;
    }

    internal Camera GetDropAnchorCamera()
    {
        return boatVisual.anchorCamera;
    }

    /// <summary>
    /// Holds updateAnchor true for 4 seconds while the visuals play the anchor animation. Invoke
    /// finds StopUpdateAnchor by name, so renaming that method breaks the reset.
    /// </summary>
    internal void DropAnchor()
    {
        UpdateAnchor(true);
        boatVisual.SetAnchorTrigger(AnchorPhase.Drop);
        boatVisual.anchorCamera.enabled = true;
        Invoke("StopUpdateAnchor", 4f);
    }

    internal void LiftAnchor()
    {
        UpdateAnchor(true);
        boatVisual.SetAnchorTrigger(AnchorPhase.Lift);
        Invoke("StopUpdateAnchor", 4f);
    }

    void StopUpdateAnchor()
    {
        UpdateAnchor(false);
    }

    /// <summary>
    /// Damage per unit of impact speed: a 10 m/s hit costs 0.2 against land, 100 against a bot and
    /// 50 against anything else.
    /// </summary>
    float damageForImpactLand = .02f;
    float damageForImpactBot = 10f;
    float damageForImpactPort = 5f;

    private void OnCollisionEnter(Collision collision)
    {
        // Layers are looked up by name, so they must match the project's layer names; any other
        // layer falls to the last branch.
        if (collision.collider.gameObject.layer == LayerMask.NameToLayer("Map"))
        {
            damageManager.ApplyDamage(damageForImpactLand * collision.relativeVelocity.magnitude);
            SoundLoader.AddFxSound(SoundNames.BoatHit, false);
            LevelManager.Instance.ShakeCamera();
        }
        else if (collision.collider.gameObject.layer == LayerMask.NameToLayer("Bot"))
        {
            damageManager.ApplyDamage(damageForImpactBot * collision.relativeVelocity.magnitude);
            LevelManager.Instance.ShakeCamera();
            // The first contact point places the spark effect.
            boatVisual.ShowSparkleParticle(true, collision.contacts[0].point);
        }
        else
        {
            damageManager.ApplyDamage(damageForImpactPort * collision.relativeVelocity.magnitude);
            LevelManager.Instance.ShakeCamera();
            boatVisual.ShowSparkleParticle(true, collision.contacts[0].point);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Clouds")
        {
            PrecipitationLevel precipitation;

            // Cloud strength comes from the object name; "Light" is checked first, and a name
            // matching neither becomes Heavy.
            if (other.gameObject.name.Contains("Light"))
            {
                precipitation = PrecipitationLevel.Light;
            }
            else if(other.gameObject.name.Contains("Medium"))
            {
                precipitation = PrecipitationLevel.Medium;
            }
            else
            {
                precipitation = PrecipitationLevel.Heavy;
            }            

            LevelManager.Instance.PrecipitaionLevel(precipitation);
            LevelManager.Instance.IsRaining(true);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        // Rain stops on leaving any cloud trigger, whatever level it set.
        if (other.tag == "Clouds")
        { 
            LevelManager.Instance.IsRaining(false);
        }
    }

    private void OnDestroy()
    {
    }
}
