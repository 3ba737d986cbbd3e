using UnityEngine;

public class ArrowScript : MonoBehaviour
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
    /// Hides the parent of any collider tagged "cube", so the whole cube object goes, not just the
    /// trigger child.
    /// </summary>
    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "cube")
        {
            other.gameObject.transform.parent.gameObject.SetActive(false);
        }
    }
}
