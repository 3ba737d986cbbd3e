using UnityEngine;

/// <summary>
/// The point a passenger walks to. A passenger entering its trigger is hidden and sets check, which
/// makes ParkingScript reopen the objective dialog; once the Player's ParkingScript is complete, the
/// arrival completes the level.
/// </summary>
public class CharacterPark : MonoBehaviour
{
    public static bool check;

    void Awake()
    {
        // check is static, so an arrival in an earlier scene must not reopen the dialog in this one.
        check = false;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "passenger")
        {
            other.gameObject.SetActive(false);
            check = true;
            ParkingScript parking = GameObject.FindGameObjectWithTag("Player").GetComponent<ParkingScript>();
            if (parking.complete)
            {
                parking.LevelComplete();
            }
        }
    }
}
