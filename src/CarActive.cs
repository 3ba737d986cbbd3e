/*
 * Activates the first child when it is within maxDis of the Player-tagged object. Farther away,
 * the child is deactivated only once DeactiveTime has counted below zero.
 */
using UnityEngine;

public class CarActive : MonoBehaviour
{
    GameObject target;
    GameObject car;
    public float maxDis;
    public float DeactiveTime = 2f;
    // Start is called before the first frame update
    void Start()
    {
        car = gameObject.transform.GetChild(0).gameObject;
    }

    // Update is called once per frame
    void Update()
    {
        // If no Player is found, the last target found is kept.
        if (GameObject.FindGameObjectWithTag("Player") != null)
        {
            target = GameObject.FindGameObjectWithTag("Player");
        }
        if (DeactiveTime > -1)
        {
            DeactiveTime -= Time.deltaTime;
        }
        if (target == null)
        {
            return;
        }
        if (Vector3.Distance(car.transform.position,target.transform.position)<maxDis)
        {
            car.SetActive(true);
            
        }
        else if(DeactiveTime<0)
        {
            
            car.SetActive(false);
        }
    }
}
