/*
 * Turns cam by touch drag. Each Moved touch adds rotation in proportion to its distance from where
 * that touch began, scaled by deltaTime, so holding a drag keeps turning. The z angle stays within
 * ±20 degrees and x is held at 0.
 */
using UnityEngine;

public class Swiper : MonoBehaviour {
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
