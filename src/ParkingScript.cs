/*
 * Detects parking on marked spots under the player vehicle and runs the passenger pick-up and
 * drop-off steps. Each frame, a two-unit ray below the vehicle looks for a "Parking"-tagged
 * collider. Staying on one drains parkslider, and when it reaches zero Park or Park2 runs,
 * freezing the body and showing the character camera and canvas. ObjectiveOK, reached through
 * InGameUI.ParkingObjective, restores control, activates the next entry of parkings and destroys
 * the used spot. The counter i tracks finished spots and sets complete once it reaches
 * parkings.Length.
 */
using UnityEngine;
using UnityEngine.UI;
public class ParkingScript : MonoBehaviour {
    public RaycastHit hit;
    public GameObject parkslider;
    public GameObject carcanvas;
    public Animator anim;
    GameObject parking;
    public GameObject[] parkings;
    GameObject parkingarea;
    int i;
    float dot;
    public AudioSource aud;
    public AudioClip clp,diamond;
    bool chk;
    public float rayoffset;
    public GameObject instruction;
    public Canvas charcan;
    public GameObject charcam;
    bool check,chk2;
    public bool complete;
    public Text objectivetext;
    // Use this for initialization
    void Start () {
     chk2 = complete = false;
    }

    // Update is called once per frame
    void Update() {
    // Consumes the static CharacterPark.check flag, but only while spots remain: the objective
    // dialog opens once and the flag is cleared.
    if (CharacterPark.check && i<parkings.Length)
    {
        anim.SetBool("NoExit", false);
        anim.SetBool("Exit", true);
        CharacterPark.check = false;
    }
    // chk2 latches, so complete is set only once.
    if (i == parkings.Length && !chk2)
    {
        complete = true;
        chk2 = true;
    }
            if (GameObject.FindGameObjectWithTag("Parking") != null)
        {
            parkingarea = GameObject.FindGameObjectWithTag("Parking");
            // dot is the cosine of the angle between the two forward directions: 1 when aligned
            // and -1 when facing opposite ways.
            dot = Vector3.Dot(transform.forward, parkingarea.transform.forward);
        }

        // This is the vehicle's local up in world space, so a ray along its negative points down
        // through the body and tilts with it.
        Vector3 fwdd = transform.TransformDirection(Vector3.up);
        Debug.DrawRay(new Vector3(transform.position.x, transform.position.y - rayoffset, transform.position.z), -fwdd * 2, Color.green);
        if (Physics.Raycast(new Vector3(transform.position.x, transform.position.y-rayoffset, transform.position.z), -fwdd, out hit, 2))
        {
            if (hit.collider.tag == "Parking")
            {
                parking = hit.collider.gameObject;
                if(parkslider.GetComponent<Slider>().value > 0)
                {
                    parkslider.SetActive(true);
                }
                // Drains 5 per frame from the reset value of 100, so 20 frames on the spot trigger
                // parking; the time this takes depends on frame rate.
                parkslider.GetComponent<Slider>().value -= 5;
                if (parkslider.GetComponent<Slider>().value == 0)
                {
                        // check stops a spot from parking twice until ObjectiveOK clears it; index
                        // 1 picks a passenger up, index 2 drops one off.
                        if (!check && parking.GetComponent<ParkingIndex>().indexofparking == 1)
                        {
                            Park();
                            check = true;
                        }
                        if (!check && parking.GetComponent<ParkingIndex>().indexofparking == 2)
                        {
                            Park2();
                            check = true;
                        }
                }

            }
            else
            {
                parkslider.SetActive(false);
                parkslider.GetComponent<Slider>().value = 100;
                    
            }
            }
	}
    /// <summary>
    /// This is the pick-up step; besides the shared steps, it enables CharacterMoveClass on the
    /// passenger if one exists.
    /// </summary>
    public void Park()
    {
        GetComponent<Rigidbody>().isKinematic = true;
        charcan.enabled = true;
        charcam.SetActive(true);
        objectivetext.text = "Good job now take the passenger to destination ";
        if (GameObject.FindGameObjectWithTag("passenger") != null)
        {
            GameObject.FindGameObjectWithTag("passenger").GetComponent<CharacterMoveClass>().enabled = true;
        }
        instruction.SetActive(true);
        parkslider.SetActive(false);
        carcanvas.GetComponent<Canvas>().enabled = false;
        GameObject.FindGameObjectWithTag("GameUI").GetComponent<InGameUI>().DeActiveAll(false);
        // Disabling the spot's BoxCollider stops the ray from hitting it again.
        parking.GetComponent<BoxCollider>().enabled = false;
        if (i < parkings.Length)
        {
            i++;
        }
    }
    /// <summary>
    /// This is the drop-off step; it differs from Park only in calling Parked on the spot's
    /// ParkingIndex instead of moving a passenger.
    /// </summary>
    public void Park2()
    {
        GetComponent<Rigidbody>().isKinematic = true;
        charcan.enabled = true;
        charcam.SetActive(true);
        objectivetext.text = "Good job now pick up the passenger from another spot";
        parking.GetComponent<ParkingIndex>().Parked();
        instruction.SetActive(true);
        parkslider.SetActive(false);
        carcanvas.GetComponent<Canvas>().enabled = false;
        GameObject.FindGameObjectWithTag("GameUI").GetComponent<InGameUI>().DeActiveAll(false);
        parking.GetComponent<BoxCollider>().enabled = false;
        if (i < parkings.Length)
        {
          
            i++;
        }
    }
    /// <summary>
    /// Undoes Park or Park2 and clears check, so the next spot can trigger.
    /// </summary>
    public void ObjectiveOK()
    {
        carcanvas.GetComponent<Canvas>().enabled = true;
        GameObject.FindGameObjectWithTag("GameUI").GetComponent<InGameUI>().DeActiveAll(true);
        aud.PlayOneShot(clp);

        // After the last spot i equals parkings.Length and no spot is left to open.
        if (i < parkings.Length && parkings[i] != null)
        {
            parkings[i].SetActive(true);
        }
        anim.SetBool("Exit", false);
        anim.SetBool("NoExit", true);
        GetComponent<Rigidbody>().isKinematic = false;		
		// Removes the used spot for good.
		Destroy(parking);
        check = false;

    }
    /// <summary>
    /// Bonus pickups are destroyed and add 200 through InGameUI.ScorePlus.
    /// </summary>
    public void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Bonus")
        { 
            aud.PlayOneShot(diamond);
            Destroy(other.gameObject);
            GameObject.FindGameObjectWithTag("GameUI").GetComponent<InGameUI>().ScorePlus();
        }
    }
    /// <summary>
    /// Hands off to InGameUI.DiaLogSuccess, which schedules the win.
    /// </summary>
    public void LevelComplete()
    {
        GameObject.FindGameObjectWithTag("GameUI").GetComponent<InGameUI>().DiaLogSuccess();
    }
}
