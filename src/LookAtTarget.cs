using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Turns this object every frame to face the first object tagged "character park"; when none exists
/// it keeps its last rotation.
/// </summary>
public class LookAtTarget : MonoBehaviour {
    private Transform target;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if(GameObject.FindGameObjectWithTag("character park") != null)
        {
            target = GameObject.FindGameObjectWithTag("character park").transform;
            gameObject.transform.LookAt(target);
        }
	}
}
