using UnityEngine;

/// <summary>
/// Raises the static cargo event when a load reaches its spot.
/// </summary>
public class CraneController : MonoBehaviour
{
    public delegate void CargoIsInRightPlace(Transform spot);
    public static event CargoIsInRightPlace onCargoIsInRightPlace;
    public static void TriggerCargoIsInRightPlaceEvent(Transform spot)
    {
        if (onCargoIsInRightPlace != null)
            onCargoIsInRightPlace(spot);
    }
}
