using UnityEngine;

/// <summary>
/// The boat's life, and the rays that limit its input near land.
/// </summary>
public class DamageManager
{
    public static DamageManager Instance;

    const float fullLife = 100f;
    // Land found this far below the boat means shallow water.
    const float shallowDepth = 2f;

    float life;
    float maxRaycastDist;

    public float Life
    {
        get
        {
            return life;
        }
    }

    public void Initialize(float _damage, float _maxRaycastDist)
    {
        Instance = this;
        life = fullLife - _damage;
        maxRaycastDist = _maxRaycastDist;
    }

    public void ApplyDamage(float amount)
    {
        life = Mathf.Max(0f, life - amount);
    }

    public void RepairSOSBoat()
    {
        life = fullLife;
    }

    public void DestroyInstance()
    {
        Instance = null;
    }

    /// <summary>
    /// Casts a ray each way round the boat against the "Map" layer: land at distance d limits that
    /// direction to d / maxRaycastDist. No rule for speed is known, so it is not used.
    /// </summary>
    public InputLimitation CheckCollisions(Transform boat, float speed)
    {
        int mapMask = 1 << LayerMask.NameToLayer("Map");
        InputLimitation limitation = new InputLimitation();
        limitation.distanceToLand = maxRaycastDist;

        limitation.frontPower = LimitTowards(boat.position, boat.forward, mapMask, limitation);
        limitation.backPower = LimitTowards(boat.position, -boat.forward, mapMask, limitation);
        limitation.rightPower = LimitTowards(boat.position, boat.right, mapMask, limitation);
        limitation.leftPower = LimitTowards(boat.position, -boat.right, mapMask, limitation);

        RaycastHit hit;
        limitation.shallowWaters = Physics.Raycast(boat.position, Vector3.down, out hit, shallowDepth, mapMask);
        return limitation;
    }

    float LimitTowards(Vector3 origin, Vector3 direction, int mapMask, InputLimitation limitation)
    {
        RaycastHit hit;
        if (!Physics.Raycast(origin, direction, out hit, maxRaycastDist, mapMask))
        {
            return 1;
        }
        limitation.distanceToLand = Mathf.Min(limitation.distanceToLand, hit.distance);
        return hit.distance / maxRaycastDist;
    }
}
