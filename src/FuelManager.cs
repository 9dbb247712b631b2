using UnityEngine;

/// <summary>
/// The boat's tank; burns in proportion to the revs and the speed boost.
/// </summary>
public class FuelManager
{
    public static FuelManager Instance;

    const float fullTank = 100f;
    // Fuel burnt per second at idle revs without a boost.
    const float consumptionAtIdle = 0.001f;

    float idleRPM;
    float fuel;

    public float Fuel
    {
        get
        {
            return fuel;
        }
    }

    public void Initialize(float _idleRPM, float _fuel)
    {
        Instance = this;
        idleRPM = _idleRPM;
        fuel = _fuel;
    }

    public void ConsumeFuel(float rpm, float speedBoost)
    {
        fuel = Mathf.Max(0f, fuel - consumptionAtIdle * Mathf.Abs(rpm) / idleRPM * speedBoost * Time.deltaTime);
    }

    public void RefuelSOSBoat()
    {
        fuel = fullTank;
    }

    public void DestroyInstance()
    {
        Instance = null;
    }
}
