/*
 * Drives the attached Animator from a slider each frame: a value of exactly 1 sets buldown, clears
 * bulup and enables the first child BoxCollider, while any other value does the reverse. CamTrue
 * and CamFalse show or hide cam2.
 */
using UnityEngine;
using UnityEngine.UI;
public class BulldozerAnim : MonoBehaviour
{
    public Slider Sli;
    public GameObject cam2;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // The match is exact, so a value such as 0.99 takes the else branch.
        if (Sli.value == 1f)
        {
            gameObject.GetComponent<Animator>().SetBool("buldown", true);
            gameObject.GetComponent<Animator>().SetBool("bulup", false);
            gameObject.GetComponentInChildren<BoxCollider>().enabled = true;
            
        }
        else
        {
            gameObject.GetComponent<Animator>().SetBool("buldown", false);
            gameObject.GetComponent<Animator>().SetBool("bulup", true);
            gameObject.GetComponentInChildren<BoxCollider>().enabled = false;
        }
    }
    public void CamTrue()
    {
        cam2.SetActive(true);
    }
    public void CamFalse()
    {
        cam2.SetActive(false);
    }
}
