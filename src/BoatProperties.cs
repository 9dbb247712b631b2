/*
 * Per-boat tuning values stored as a Unity asset from the Properties/Boat menu; BoatEngine copies
 * most of them when a boat is initialized.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Boat", menuName = "Properties/Boat", order = 1)]
public class BoatProperties : ScriptableObject
{
    public float maxEnginePower = 1500;
    public float maxEngineRPM = 10000;
    public float maxReverseEngineRPM = 4000;

    public float engineStartTime = 5f;
    public float engineAccelerationTime = 10f;
    public float engineDecreaseTime = 10f;

    public float maxRudderRotationAngle = 20f;
    public float rudderAngleTime = 5f;
}
