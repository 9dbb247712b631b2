/*
 * Reports its own transform through CraneController's event whenever an object tagged Cargo enters
 * its trigger.
 */
using UnityEngine;

public class ParkingCargoSpot : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Cargo"))
        {
            CraneController.TriggerCargoIsInRightPlaceEvent(this.transform);
        }
    }
}
