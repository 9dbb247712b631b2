/*
 * Tracks the colliders currently inside this object's trigger and reports the Y rotation of one of
 * them, or -1 when none remain.
 */
using System.Collections.Generic;
using UnityEngine;

public class ColliderHit : MonoBehaviour
{
    private bool isInTrigger;
    private List<Collider> allColliders = new List<Collider>();

    public float CheckCollisionStatus()
    {
        // Stale entries are pruned before anything is read, so the transform access below does not
        // touch a destroyed or inactive collider.
        allColliders.RemoveAll(c => c == null || !c.enabled || !c.gameObject.activeInHierarchy);
        if (allColliders.Count > 0)
        {
            for (int i = 0; i < allColliders.Count; i++)
            {
                // The loop returns on its first pass, so the result is the Y angle of the
                // earliest-entered collider that is still valid.
                return allColliders[i].transform.eulerAngles.y;
            }
            return allColliders[0].transform.eulerAngles.y;
        }
        // -1 works as a no-contact marker because eulerAngles.y lies in the 0 to 360 range and is
        // never negative.
        return -1;
    }

    void OnTriggerEnter(Collider other)
    {
        allColliders.Add(other);
    }

    void OnTriggerExit(Collider other)
    {
        // Colliders destroyed or disabled while inside get no exit; CheckCollisionStatus drops them.
        allColliders.Remove(other);
    }
}
