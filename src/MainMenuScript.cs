/*
 * Handles the main menu. It opens the settings panel through anim2 on a first run and opens the
 * exit dialog through anim on Escape. It also writes the chosen steering mode to RCC_Settings and
 * to prefs.
 */
using UnityEngine;

 public class MainMenuScript : MonoBehaviour
{
	public GameObject  ExitDailog;
	public Animator anim,anim2;
	public AudioSource aud;
	public AudioClip clp;
	
	void Start()
	{
		// VehicleSelection.Start sets "FirstTime" to 1, so the settings panel opens by itself
		// until the vehicle screen has been reached once.
		if (PlayerPrefs.GetInt ("FirstTime") != 1) 
		{
			anim2.SetBool ("NoExit", false);
			anim2.SetBool ("Exit", true);
		}
	}
	void Update()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) 
		{
			aud.PlayOneShot (clp);
			anim.SetBool ("NoExit", false);
			anim.SetBool ("Exit", true);
		}
	}
	public void Play()
	{
        // Loads the scene after this one in build order.
        Application.LoadLevel(Application.loadedLevel + 1);
        aud.PlayOneShot (clp);
	}
	public void RateUs()
	{
        aud.PlayOneShot(clp);
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.bulldozer.driving.simulator");

    }
    public void YesBtn()
	{
		Application.Quit ();
		aud.PlayOneShot (clp);
	}
	public void NoBtn()
	{
		anim.SetBool ("Exit", false);
		anim.SetBool ("NoExit", true);
		aud.PlayOneShot (clp);
	}
	public void SettingBtn()
	{
		anim2.SetBool ("NoExit", false);
		anim2.SetBool ("Exit", true);
		aud.PlayOneShot (clp);
	}
	public void SettingClose()
	{
		anim2.SetBool ("Exit", false);
		anim2.SetBool ("NoExit", true);
		aud.PlayOneShot (clp);
	}
	/// <summary>
	/// Changes only RCC_Settings and writes no prefs, unlike Steering and Buttons, so this choice
	/// is not stored.
	/// </summary>
	public void Tilt()
	{
		RCC_Settings.Instance.useSteeringWheelForSteering = false;
		RCC_Settings.Instance.useAccelerometerForSteering = true;
		aud.PlayOneShot (clp);
		anim2.SetBool ("Exit", false);
		anim2.SetBool ("NoExit", true);
	}
	public void Steering()
	{
		RCC_Settings.Instance.useSteeringWheelForSteering = true;
		RCC_Settings.Instance.useAccelerometerForSteering = false;

		PlayerPrefs.SetInt ("MobileControll", 1);
		PlayerPrefs.SetInt ("TiltCont", 0);
		PlayerPrefs.SetInt ("Steeringcont", 1);
		aud.PlayOneShot (clp);
		anim2.SetBool ("Exit", false);
		anim2.SetBool ("NoExit", true);
	}
	public void Buttons()
	{
		RCC_Settings.Instance.useSteeringWheelForSteering = false;
		RCC_Settings.Instance.useAccelerometerForSteering = false;

		PlayerPrefs.SetInt ("MobileControll", 1);
		PlayerPrefs.SetInt ("TiltCont", 0);
		PlayerPrefs.SetInt ("Steeringcont", 0);
		aud.PlayOneShot (clp);
		anim2.SetBool ("Exit", false);
		anim2.SetBool ("NoExit", true);
	}
}
