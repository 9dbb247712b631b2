/*
 * An empty asset type, which Level hands to BoatEngine's cameraProperties field.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Camera", menuName = "Properties/Camera", order = 2)]
public class CameraProperties : ScriptableObject
{
}
