using UnityEngine;

/// <summary>
/// Marks a parking spot for ParkingScript: indexofparking 1 is a pick-up, where the waiting passenger
/// walks to the car; 2 is a drop-off, where Parked lets this spot's passenger out.
/// </summary>
public class ParkingIndex : MonoBehaviour
{
    public int indexofparking;
    public GameObject passenger;

    public void Parked()
    {
        passenger.SetActive(true);
    }
}
