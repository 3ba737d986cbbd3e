using UnityEngine;

public class BullScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "asphalt")
        {
           // Untagging first means a second pass over the same patch does nothing.
           other.gameObject.tag = "Untagged";
           other.gameObject.GetComponent<MeshRenderer>().enabled = false;
           // Swaps visuals: hides this mesh and shows the first child's mesh, which must exist.
           other.transform.GetChild(0).GetComponent<MeshRenderer>().enabled = true;
        }
    }
}
