/*
 * Turns two input axes into rotations of Lever and Blade, with each X angle clamped to its own
 * range. Input activity also starts or stops the audio clip and shows or hides cam.
 */
using UnityEngine;
using CnControls;
public class BulldozerControls : MonoBehaviour
{
    public GameObject Lever;
    public GameObject Blade;
    public AudioSource aud;
    public AudioClip clp;
    public float levermin;
    public float levermax;
    public float blademin;
    public float blademax;
    public GameObject cam;

    public float rotantionSpeed=10f;
    // Start is called before the first frame update
    void Start()
    {
        aud = gameObject.GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        float h = -CnInputManager.GetAxis("Horizontal1") * rotantionSpeed;
        float v = -CnInputManager.GetAxis("Vertical1") * rotantionSpeed;
        if (h==0 && v==0)
        {
            aud.Stop();
            cam.SetActive(false);
        }
        else
        {
            // A new clip starts only once the last one has ended, so clips don't overlap.
            if (!aud.isPlaying) aud.PlayOneShot(clp);
            cam.SetActive(true);
        }

        // Scaling by frame time makes the axis values degrees per second, so the turn speed
        // doesn't depend on frame rate.
        v *= Time.deltaTime;
        h *= Time.deltaTime;
        Lever.transform.Rotate(h, 0, 0);
        Blade.transform.Rotate( v, 0, 0);
        Vector3 rot = Lever.transform.localRotation.eulerAngles;
        Vector3 rot1 = Blade.transform.localRotation.eulerAngles;
        // Euler angles read back lie in 0–360, so X is passed through ClampAngle, and Y and Z are
        // reset each frame, with Lever's Y pinned at -90.
        Lever.transform.localEulerAngles = new Vector3(ClampAngle(rot.x, levermin, levermax), -90, 0);
        Blade.transform.localEulerAngles = new Vector3(ClampAngle(rot1.x, blademin, blademax), 0, 0);
        

    }

    /// <summary>
    /// Clamps a 0–360 angle against limits given either as negatives or above 180. For angle 350,
    /// min 330 and max 30, the angle becomes -10 and min becomes -30; the clamp keeps -10, which
    /// returns as 350.
    /// </summary>
    public float ClampAngle(float angle, float min, float max)
    {
        // Only angles outside 90–270 are shifted to the signed range; angles between 90 and 270
        // are clamped as they are.
        if (angle < 90 || angle > 270)
        {
            if (angle > 180)
            {
                angle -= 360;
            }
            if (max > 180)
            {
                max -= 360;
            }
            if (min > 180)
            {
                min -= 360;
            }
        }
        angle = Mathf.Clamp(angle, min, max);
        if (angle < 0)
        {
            angle += 360;
        }
        return angle;
    }
}
