using UnityEngine;

public class BoxLevel : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Clearing the tag after touching a container marks this box as handled.
    /// </summary>
    void OnCollisionEnter(Collision other)
    {
        if(other.gameObject.tag == "container")
        {
            this.gameObject.tag = "Untagged";
        }
    }
}
