/*
 * Turns cam by touch drag under the same rules as Swiper: the offset from the touch's start point
 * sets a turning rate, z is clamped to ±20 degrees and x stays at 0.
 */
using UnityEngine;

public class Swiper1 : MonoBehaviour {
    Touch initTouch = new Touch();
    public float rotSpeed = .5f;
    public float dir = -1;
    float rotz;
    float roty;
    Vector3 originRot;
    public GameObject cam;
    void Start(){
        originRot = cam.transform.eulerAngles;
        rotz = originRot.z;
        roty = originRot.y;
    }

    void Update(){
        foreach (Touch touch in Input.touches){
            if (touch.phase == TouchPhase.Began){
                initTouch = touch;
            }
            else if (touch.phase == TouchPhase.Moved){
                float deltaX = initTouch.position.x - touch.position.x;
                float deltaY = initTouch.position.y - touch.position.y;
                rotz -= deltaY * Time.deltaTime * rotSpeed * dir;
                // Example: with rotSpeed 0.5, dir -1 and deltaTime 0.02, a touch held 100 pixels
                // left of its start lowers roty by 1 degree each frame.
                roty += deltaX * Time.deltaTime * rotSpeed * dir;
                rotz = Mathf.Clamp(rotz, -20.0f, 20.0f);
                cam.transform.eulerAngles = new Vector3(0f,roty,rotz);
            }
            else if (touch.phase == TouchPhase.Ended){
                initTouch = new Touch();
            }
        }
    }
}
