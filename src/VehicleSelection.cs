/*
 * Runs the vehicle showroom, where index i picks the displayed car. Next and Back move the index
 * and shift the stat sliders. Update wraps it, shows only that car and switches between the unlock
 * and select buttons. Unlock spends "TotalEarning" and records ownership, and Select stores
 * "SelectedCar" for InGameUI and loads the next scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class VehicleSelection : MonoBehaviour {
    public Transform cam;
    public Transform[] cars;
    public float speed = 2.5f;
    int i,j;
    public int[] prices;
    public GameObject unlockbtn;
    int currCarPrice;
    public Text price;
    public Text TotalEarning;
    public GameObject selectbtn;
    public GameObject cashDialog;
    public Slider topspeed,handling,suspension;
    public Animator anim;
    public AudioSource aud;

    public AudioClip clp;

    // Use this for initialization
    void Start () {
        // Marks this screen as reached, which stops MainMenuScript opening settings on start.
        PlayerPrefs.SetInt("FirstTime", 1);
        topspeed.value = 35;
        handling.value = 40;
        suspension.value = 30;
    }

    // Update is called once per frame
    void Update () {
        TotalEarning.text = PlayerPrefs.GetInt("TotalEarning").ToString();
        for (j = 0; j < cars.Length; j ++) {
            if (j!=i) {
                cars[j].gameObject.SetActive(false);
            } else {
                cars[j].gameObject.SetActive(true);
            }
        }	
        // Wrapping keeps the sliders in step with Next and Back. With 3 cars, Back from 35 gives
        // 23 and the wrap adds 36 to reach 59, the same as two Next steps of 12. Passing the last
        // car resets the sliders to 35, 40 and 30.
        if (i<0) {
            i = cars.Length - 1;
            topspeed.value += cars.Length*cars.Length*4;
            handling.value += cars.Length * cars.Length * 4;
            suspension.value += cars.Length * cars.Length * 4;
        } 
        if (i == cars.Length) {
            i = 0;
            topspeed.value = 35  ;
            handling.value =40;
            suspension.value = 30;
        }
        if (currCarPrice == 0 || PlayerPrefs.GetInt("Unlocked" + i) == i) {
            price.text = "Mine";
        } else {
            price.text = currCarPrice.ToString();
        }
        currCarPrice = prices [i];
        // A car counts as owned when its price is 0 or when "Unlocked"+i equals i. Car 0 also
        // matches through the default GetInt value of 0.
        if (currCarPrice == 0 || PlayerPrefs.GetInt("Unlocked" + i) == i) {
            unlockbtn.SetActive (false);
            selectbtn.SetActive (true);
        } else {
            unlockbtn.SetActive (true);
            selectbtn.SetActive (false);
        }
    }
    public void Next(){
        aud.PlayOneShot (clp);
        i+= 1;
        topspeed.value += cars.Length*4;
        handling.value += cars.Length * 4;
        suspension.value += cars.Length * 4;
    }
    public void Back(){
        aud.PlayOneShot (clp);
        i-= 1;
        topspeed.value -=cars.Length*4;
        handling.value -= cars.Length * 4;
        suspension.value -= cars.Length * 4;
    }
    public void Unlock(){
        aud.PlayOneShot (clp);
        // The comparison is strictly greater, so with 500 earned and a price of 500 the
        // not-enough-cash dialog opens.
        if (PlayerPrefs.GetInt("TotalEarning") > currCarPrice) {
            PlayerPrefs.SetInt ("TotalEarning", PlayerPrefs.GetInt ("TotalEarning") - currCarPrice);
            PlayerPrefs.SetInt ("Unlocked" + i, i);
        } else {
            anim.SetBool("NoExit", false);
            anim.SetBool("Exit", true);
        }
    }
    public void Ok()
    {
        aud.PlayOneShot(clp);
        anim.SetBool("Exit", false);
        anim.SetBool("NoExit", true);
    }
    public void Select(){
        aud.PlayOneShot (clp);
        PlayerPrefs.SetInt ("SelectedCar", i);
        Application.LoadLevel (Application.loadedLevel + 1);
    }
    public void PreviousLevel(){
        aud.PlayOneShot (clp);
        Application.LoadLevel (Application.loadedLevel - 1);
    }
}
