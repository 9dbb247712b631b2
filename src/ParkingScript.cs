/*
 * Once per second, judges how whatever stands in this parking spot is placed, using floor and wall
 * trigger probes, and broadcasts the verdict through the static onParking event. Positionate moves
 * the spot and ScaleParkingSpot resizes it.
 */
using UnityEngine;

public class ParkingScript : MonoBehaviour
{
    public delegate void Parking(ParkingResult result, float angle = 0);
    public static event Parking onParking;
    public static void TriggerParkingEvent(ParkingResult result, float angle = 0)
    {
        if (onParking != null)
            onParking(result, angle);
    }

    [SerializeField]
    private Transform collidersHolder;

    [SerializeField]
    private Transform graphicHolder;

    public ColliderHit floor;
    public ColliderHit[] walls;
    private float updateParkingTime = 1;
    private float elapsedUpdateParkingTime = 0;

    private void IsParked()
    {
        // The checks run in a fixed order: no floor contact gives Outside, any wall contact gives
        // OnParking, and only after both is the heading compared.
        if (floor.CheckCollisionStatus() != -1)
        {
            for (int i = 0; i < walls.Length; i++)
            {
                if (walls[i].CheckCollisionStatus() != -1)
                {
                    TriggerParkingEvent(ParkingResult.OnParking);
                    return;
                }
            }
            // Example: with the spot at 350 degrees and the collider at 10, DeltaAngle gives 20,
            // so the result is Correct with angle 20; with the collider at 200, the difference is
            // 150 and the result is WrongWay.
            var difference = Mathf.Abs(Mathf.DeltaAngle(floor.transform.eulerAngles.y, floor.CheckCollisionStatus()));
            if (difference < 30)
            {
                TriggerParkingEvent(ParkingResult.Correct, difference);
            }
            else
                TriggerParkingEvent(ParkingResult.WrongWay);
        }
        else
            TriggerParkingEvent(ParkingResult.Outside);
    }

    private void Update()
    {
        elapsedUpdateParkingTime += Time.deltaTime;
        // Resetting to zero instead of subtracting discards the overshoot, so each check comes at
        // least one full second after the previous one.
        if (elapsedUpdateParkingTime >= updateParkingTime)
        {
            elapsedUpdateParkingTime = 0;
            IsParked();
        }
    }

    internal void Disable()
    {
        this.gameObject.SetActive(false);
    }

    internal void Enable()
    {
        this.gameObject.SetActive(true);
    }

    private float defaultBoatWidth = 8;
    private float defaultBoatHeight = 1.5f;
    public void ScaleParkingSpot(float width, float height)
    {
        var widthScale = width / defaultBoatWidth;
        var heightScale = height / defaultBoatHeight;
        // Colliders and graphics take the two scales on swapped axes. For a 12 by 1.5 boat,
        // widthScale is 1.5 and heightScale is 1, so colliders become (1, 3, 1.5) and graphics
        // (1.5, 1, 1).
        collidersHolder.localScale = new Vector3(heightScale, 3, widthScale);
        graphicHolder.localScale = new Vector3(widthScale, 1, heightScale);
    }

    /// <summary>
    /// Sets position and rotation in the parent's space, reading the rotation as Euler angles.
    /// </summary>
    public void Positionate(SerializableTransform location)
    {
        transform.localPosition = location.position;
        transform.localEulerAngles = location.rotation;
    }
}
