using System.Collections;
using UnityEngine;

/// <summary>
/// Starts the player's boat and drives it each physics frame with the player's controls; keeps
/// the level's camera and weather.
/// </summary>
public class LevelManager : MonoBehaviour
{
    public static LevelManager Instance;

    public InputProperties input = new InputProperties();

    [SerializeField] private BoatEngine boat;
    [SerializeField] private BoatVisual boatVisual;
    [SerializeField] private Transform exteriorCamera;
    [SerializeField] private QualityLevel quality = QualityLevel.High;
    [SerializeField] private float maxRaycastDist = 50f;
    [SerializeField] private float speedBoost = 1f;
    [SerializeField] private float hour = 12f;

    [SerializeField] private float shakeTime = 0.3f;
    [SerializeField] private float shakeMagnitude = 0.2f;
    float shakeTimeLeft;

    PrecipitationLevel precipitation;
    bool raining;

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        boat.InitalizeBoat(boatVisual, new UpgradeVisual(), 0f, 0f, Vector3.zero, 100f, 0f, quality, maxRaycastDist);
    }

    private void FixedUpdate()
    {
        boat.Move(input, speedBoost, false, 0f, RainVolume(), hour);
    }

    /// <summary>
    /// 0 when dry; a third, two thirds or all of the volume for light, medium or heavy rain.
    /// </summary>
    float RainVolume()
    {
        if (!raining)
            return 0f;
        return ((int)precipitation + 1) / 3f;
    }

    public void PrecipitaionLevel(PrecipitationLevel level)
    {
        precipitation = level;
    }

    public void IsRaining(bool isRaining)
    {
        raining = isRaining;
    }

    public void ShakeCamera()
    {
        bool still = shakeTimeLeft <= 0;
        shakeTimeLeft = shakeTime;
        if (still)
            StartCoroutine(Shake());
    }

    IEnumerator Shake()
    {
        Vector3 rest = exteriorCamera.localPosition;
        while (shakeTimeLeft > 0)
        {
            exteriorCamera.localPosition = rest + Random.insideUnitSphere * shakeMagnitude;
            shakeTimeLeft -= Time.deltaTime;
            yield return null;
        }
        exteriorCamera.localPosition = rest;
    }
}
