/*
 * Runs one level's HUD, timer and end dialogs. Awake resets the static state flags and turns on
 * the car chosen by the "SelectedCar" pref. Start reads the "Level" pref to place the
 * Player-tagged object, show that level's objects and set its time limit and target score. Update
 * recounts tagged obstacles each frame to detect a cleared level, and counts the clock down while
 * the game is started, not paused and not over. The pause and end dialogs freeze Time.timeScale
 * two seconds after opening, and each scene-loading button sets it back to 1 first.
 */
using UnityEngine;using UnityEngine.SceneManagement;
using UnityEngine.UI;
 public class InGameUI : MonoBehaviour
{
	/// <summary>
	/// Raised by ScorePlus (+200) and ParkScore (+1000) and lowered by ScoreMinus (-200);
	/// LateSuccess adds the final value to the "TotalEarning" pref, even when it is negative.
	/// </summary>
	public int Score;
	public GameObject[] Leveltexts;
	public GameObject[] Cars;
	/// <summary>
	/// These are static, so they keep their values across scene loads. Awake resets isGameOver and
	/// isGamePaused, but isGameStart keeps its value until StartOk sets it or a pause or end dialog
	/// clears it.
	/// </summary>
	public static bool isGameOver,isGamePaused,isGameStart;
	public GameObject[] UIExtras;
	/// <summary>
	/// Seconds left on the clock; Start overwrites it for levels 3 to 10, and Update subtracts
	/// elapsed time while the game runs.
	/// </summary>
	public float TotalGameTime;
	float TimeTaken;
	int TotalTime;
	int TotalRtime;
	public Text TimeRemaining;
	public GameObject loading;
	public Animator Pauseanim;
	public Animator timeupAnim;
	public Animator damegedanim;
	public Animator sucessDiaAnim;
	public Animator startDiaanim;
	int scoreCounter = 0;
	public int targetScore;
	bool Success;
	public Text LevelScore;
	public GameObject rcccan;
	public AudioSource aud;
	public AudioClip clp;
	AudioSource audi;
	public AudioClip typer;
	public AudioClip star;
	public AudioClip failure;
	public AudioClip success;

	/// <summary>
	/// Start picks entries by level number minus three, so levels 3 to 10 need eight entries here
	/// and in Leveltexts and Levelsdata.
	/// </summary>
	public Transform[] spawns;
	public GameObject[] Levelsdata;
	/// <summary>
	/// Update replaces these four arrays with tag searches every frame, so values set in the
	/// inspector do not last past the first frame.
	/// </summary>
	public GameObject[] boxes;
	public GameObject[] stones;
	public GameObject[] patches;
	public GameObject[] pillars;
	/// <summary>
	/// Start sets at most one of these per level. Update treats a level as cleared once no tagged
	/// object of a set category is left.
	/// </summary>
	public bool boxlevel,stonelevel,patchlevel,pillarlevel;

	int i;
	public Slider petrolsli;

	void Awake()
	{
		boxlevel = false;
		stonelevel = false;
		patchlevel = false;
		pillarlevel = false;

		// Resets a scale left at 0 by TimeScaleZero, so the level runs from its first frame.
		Time.timeScale = 1;
		rcccan.GetComponent<Canvas>().enabled = false;
		audi = gameObject.GetComponent<AudioSource>();
		// Only the car whose index equals the "SelectedCar" pref is turned on. For example, a pref
		// of 2 activates Cars[2] and leaves the others as placed in the scene.
		for (i = 0; i <= Cars.Length;i++)
		{
			if (i == PlayerPrefs.GetInt ("SelectedCar")) 
			{
				Cars[PlayerPrefs.GetInt ("SelectedCar")].SetActive(true);
			}
		}
		Success = false;
		isGameOver = isGamePaused = false;
		scoreCounter = 0;
	}
	void Start()
	{
		// Opens the start dialog; the clock stays idle until StartOk sets isGameStart.
		startDiaanim.SetBool ("NoExit", false);
		startDiaanim.SetBool ("Exit", true);
		// Level n uses entry n - 3 of spawns, Leveltexts and Levelsdata. For example, level 5
		// starts at spawns[2] with 350 seconds, a target of 1700 and pillarlevel set. Levels 6, 7
		// and 9 set no clear flag. Any level outside 3 to 10 keeps the inspector time and moves
		// nothing.
		switch (PlayerPrefs.GetInt ("Level")) 
		{
		case 3:
			stonelevel = true;
			GameObject.FindGameObjectWithTag ("Player").transform.position = spawns [0].position;
			GameObject.FindGameObjectWithTag ("Player").transform.rotation = spawns [0].transform.rotation;
			Leveltexts [0].SetActive (true);		
			Levelsdata [0].SetActive (true);
			TotalGameTime = 250;
			targetScore = 1000;
			
			break;
		case 4:
			boxlevel = true;
			GameObject.FindGameObjectWithTag ("Player").transform.position = spawns [1].position;
			GameObject.FindGameObjectWithTag ("Player").transform.rotation = spawns [1].transform.rotation;
			Leveltexts [1].SetActive (true);		
			Levelsdata [1].SetActive (true);
            TotalGameTime = 350;
            targetScore = 1600;
            
			break;
		case 5:
			pillarlevel = true;
			GameObject.FindGameObjectWithTag ("Player").transform.position = spawns [2].position;
			GameObject.FindGameObjectWithTag ("Player").transform.rotation = spawns [2].transform.rotation;
			Leveltexts [2].SetActive (true);		
			Levelsdata [2].SetActive (true);
            TotalGameTime = 350;
			targetScore = 1700;
            
			break;
		case 6:
			GameObject.FindGameObjectWithTag ("Player").transform.position = spawns [3].position;
			GameObject.FindGameObjectWithTag ("Player").transform.rotation = spawns [3].transform.rotation;
			Leveltexts [3].SetActive (true);		
			Levelsdata [3].SetActive (true);
            TotalGameTime = 350;
			targetScore = 1800;
            
			break;
		case 7:
			GameObject.FindGameObjectWithTag ("Player").transform.position = spawns [4].position;
			GameObject.FindGameObjectWithTag ("Player").transform.rotation = spawns [4].transform.rotation;
			Leveltexts [4].SetActive (true);		
			Levelsdata [4].SetActive (true);
            TotalGameTime = 450;
			targetScore = 1600;
            
			break;
		case 8:
			patchlevel = true;
			GameObject.FindGameObjectWithTag ("Player").transform.position = spawns [5].position;
			GameObject.FindGameObjectWithTag ("Player").transform.rotation = spawns [5].transform.rotation;
			Leveltexts [5].SetActive (true);		
			Levelsdata [5].SetActive (true);
            TotalGameTime = 450;
			targetScore = 1700;
            
			break;
		case 9:
			GameObject.FindGameObjectWithTag ("Player").transform.position = spawns [6].position;
			GameObject.FindGameObjectWithTag ("Player").transform.rotation = spawns [6].transform.rotation;
			Leveltexts [6].SetActive (true);		
			Levelsdata [6].SetActive (true);
            TotalGameTime = 550;
			targetScore = 1700;
            
			break;
		case 10:
			stonelevel = true;
			GameObject.FindGameObjectWithTag ("Player").transform.position = spawns [7].position;
			GameObject.FindGameObjectWithTag ("Player").transform.rotation = spawns [7].transform.rotation;
			Leveltexts [7].SetActive (true);		
			Levelsdata [7].SetActive (true);
            TotalGameTime = 550;
			targetScore = 1000;
            
			break;
		default:
			break;
		}
		// Hides the UIExtras objects shortly after load; StartOk shows them again.
		Invoke ("Deactive", 0.3f);
	}	
	void Update()
	{
        // These searches run every frame whatever the game state, so the counts stay current while
        // the clock is stopped.
        patches = GameObject.FindGameObjectsWithTag("asphalt");
            boxes = GameObject.FindGameObjectsWithTag("box");
            stones = GameObject.FindGameObjectsWithTag("Stone");
            pillars = GameObject.FindGameObjectsWithTag("pillar");
            if (stonelevel)
            {
                if (stones.Length == 0)
                {
                    // This runs every frame while the count stays at zero; DiaLogSuccess schedules
                    // the win and shows an ad only before the game is over and while no win is pending.
                    DiaLogSuccess();
                }
            }
            if (patchlevel) {
                if (patches.Length == 0)
                {
                    DiaLogSuccess();
                }
            }
            if (boxlevel) {
                if (boxes.Length == 0)
                {
                    DiaLogSuccess();
                }
            }
            if (pillarlevel)
            {
                if (pillars.Length == 0)
                {
                    DiaLogSuccess();
                }
            }

            // The score label refreshes every frame, including after the game ends.
            LevelScore.text = Score.ToString();
            // The clock runs only between StartOk and the first pause or end dialog, and again
            // after BtnResume.
            if (!isGameOver && !isGamePaused && isGameStart)
        {
            TotalGameTime -= Time.deltaTime;
            TimeTaken += Time.deltaTime;
            TotalTime = (int)TotalGameTime;
            float minutes = Mathf.Floor(TotalGameTime / 60);
            // Example: 125.4 seconds left gives minutes 2 and seconds 5, shown as "2:05".
            float seconds = Mathf.Floor(TotalGameTime % 60);
            string TimeRemainingStr = string.Format("{0:0}:{1:00}", minutes, seconds);
            TotalRtime = (int)TimeTaken;
            TimeRemaining.text = TimeRemainingStr;

            // DiaTimeUp clears isGameStart, so this block stops running on later frames.
            if (TotalGameTime < 0)
            {
                DiaTimeUp();
            }
        }
	}
	/// <summary>
	/// Shows or hides every UIExtras object together. ParkingScript also calls this to hide the HUD
	/// during a parking objective.
	/// </summary>
	public void DeActiveAll(bool isActive)
	{
		foreach (GameObject cols in UIExtras)
		{
			cols.SetActive (isActive);
		}		
	}
	/// <summary>
	/// Ends the game at most once: the guard ignores a hit before StartOk, while paused, or after
	/// another ending. Time freezes two seconds later, after the failure sound and the dialog
	/// animation have started.
	/// </summary>
	public void DiaDamaged()
	{
		if (!isGameOver && !isGamePaused && isGameStart) 
		{
			isGameOver = true;
			isGameStart = false;
			aud.PlayOneShot (failure);
			Invoke ("TimeScaleZero", 2);
			damegedanim.SetBool ("NoExit", false);
			rcccan.GetComponent<Canvas> ().enabled = false;
			damegedanim.SetBool ("Exit", true);
			DeActiveAll (false);
            showAdAction();
		}
	}
	/// <summary>
	/// Follows the same sequence as DiaDamaged but opens the time-up dialog. Update calls it once
	/// the clock drops below zero.
	/// </summary>
	public void DiaTimeUp()
	{
		if (!isGameOver && !isGamePaused && isGameStart) 
		{
			isGameOver = true;
			aud.PlayOneShot (failure);
			Invoke ("TimeScaleZero", 2);
			rcccan.GetComponent<Canvas> ().enabled = false;
			isGameStart = false;
			timeupAnim.SetBool ("NoExit", false);
			timeupAnim.SetBool ("Exit", true);
			DeActiveAll (false);
            showAdAction();
		}
	}
	/// <summary>
	/// If damage or time-up ends the game during the three-second delay, LateSuccess's guard makes
	/// it do nothing. It also does nothing if the game is paused when it fires; on a flagged level,
	/// Update then schedules it again on a later frame, since the count is still zero.
	/// </summary>
	public void DiaLogSuccess()
	{
        if (!isGameOver && !IsInvoking("LateSuccess"))
        {
            Invoke("LateSuccess", 3);
            showAdAction();
        }
    }
    /// <summary>
    /// Applies the win only while the game is started, unpaused and not over.
    /// </summary>
    public void LateSuccess()
    {
        if (!isGameOver && !isGamePaused && isGameStart)
        {
            // unlockLevel stores the level number minus two and is only ever raised. Clearing
            // level 5 sets it to 3, unless it is already 3 or more.
            if (PlayerPrefs.GetInt("unlockLevel") < PlayerPrefs.GetInt("Level") - 2)
            {
                PlayerPrefs.SetInt("unlockLevel", PlayerPrefs.GetInt("Level") - 2);
            }
            aud.PlayOneShot(success);
            Invoke("TimeScaleZero", 2);
            rcccan.GetComponent<Canvas>().enabled = false;
            Success = true;
            Debug.Log("hoiii");
            isGameOver = true;
            isGameStart = false;
            sucessDiaAnim.SetBool("NoExit", false);
            sucessDiaAnim.SetBool("Exit", true);
            DeActiveAll(false);
            PlayerPrefs.SetInt("TotalEarning", PlayerPrefs.GetInt("TotalEarning") + Score);
        }
    }
	/// <summary>
	/// Pauses only a running game. Clearing isGameStart stops the clock and blocks the damage,
	/// time-up and success dialogs until BtnResume. Time stops two seconds after the pause
	/// animation starts.
	/// </summary>
	public void BtnPause()
	{
		if(!isGameOver && !isGamePaused && isGameStart)
		{
			aud.PlayOneShot (clp);
			Pauseanim.SetBool ("NoExit", false);
			Pauseanim.SetBool ("Exit", true);
			Invoke ("TimeScaleZero", 2);
			isGamePaused = true;
			isGameStart = false;
			DeActiveAll (false);
			rcccan.GetComponent<Canvas> ().enabled = false;
		}
	}
	/// <summary>
	/// Reverses each change BtnPause made and sets the time scale back to 1 straight away.
	/// </summary>
	public void BtnResume()
	{
		aud.PlayOneShot(clp);
		Pauseanim.SetBool ("NoExit", true);
		Pauseanim.SetBool ("Exit", false);
		rcccan.GetComponent<Canvas> ().enabled = true;
		isGamePaused = false;
		isGameStart = true;
		Time.timeScale = 1;
		DeActiveAll (true);
	}
	/// <summary>
	/// Reloads the current scene. Like the other scene-loading buttons, it calls the ShowAds
	/// interstitial setup only when the shared GameManager count is even.
	/// </summary>
	public void BtnRestart()
	{
		aud.PlayOneShot(clp);
		rcccan.GetComponent<Canvas> ().enabled = true;
		Time.timeScale = 1;
        Application.LoadLevel(Application.loadedLevel);
        loading.SetActive(true);
        if (GameManager.Instance.adcount % 2 == 0)
        {
            Debug.Log("ad initialized with count:" + GameManager.Instance.adcount);
            ShowAds.Instance.InitializeAdmobInterstitial();
        }
    }
	public void BtnMenu()
	{
		aud.PlayOneShot (clp);
		rcccan.GetComponent<Canvas> ().enabled = true;
		Time.timeScale = 1;
        Application.LoadLevel(0);
        loading.SetActive(true); if (GameManager.Instance.adcount % 2 == 0)
        {
            Debug.Log("ad initialized with count:" + GameManager.Instance.adcount);
            ShowAds.Instance.InitializeAdmobInterstitial();
        }
    }
	public void BtnLevels()
	{
		Time.timeScale = 1;
        Application.LoadLevel(2);
		aud.PlayOneShot(clp);
		rcccan.GetComponent<Canvas> ().enabled = true;
        loading.SetActive(true);
        if (GameManager.Instance.adcount % 2 == 0)
        {
            Debug.Log("ad initialized with count:" + GameManager.Instance.adcount);
            ShowAds.Instance.InitializeAdmobInterstitial();
        }
    }
	/// <summary>
	/// Below level 10, this reloads the scene and raises the "Level" pref, so the next Start picks
	/// the following case, for example 7 to 8. At level 10 it loads scene 1 instead and leaves the
	/// pref at 10.
	/// </summary>
	public void BtnNext()
	{
		rcccan.GetComponent<Canvas> ().enabled = true;
		Time.timeScale = 1;
		if (PlayerPrefs.GetInt ("Level") != 10) {
            
            Application.LoadLevel (Application.loadedLevel);
			PlayerPrefs.SetInt ("Level", PlayerPrefs.GetInt ("Level") + 1);
			} 
		else {
			Application.LoadLevel (1);
		}
		aud.PlayOneShot (clp);
		loading.SetActive (true);
        if (GameManager.Instance.adcount % 2 == 0)
        {
            Debug.Log("ad initialized with count:" + GameManager.Instance.adcount);
            ShowAds.Instance.InitializeAdmobInterstitial();
        }
        // Unlike the other buttons, this calls ShowUnityAd on every use.
        ShowAds.Instance.ShowUnityAd();
	}
	public void ScorePlus()
	{
		Score += 200;
	}
	public void ParkScore()
	{
		Score += 1000;
	}
	/// <summary>
	/// Called by name through Invoke, two seconds after each pause or end dialog opens.
	/// </summary>
	public void TimeScaleZero()
	{
		Time.timeScale = 0;
    }
    public void ScoreMinus()
	{
		Score -= 200;
	}
	/// <summary>
	/// Closes the start dialog and sets isGameStart, which starts the clock and opens the guards on
	/// pause and the end dialogs.
	/// </summary>
	public void StartOk()
	{
		aud.PlayOneShot (clp);
		rcccan.GetComponent<Canvas> ().enabled = true;
		startDiaanim.SetBool ("NoExit", true);
		startDiaanim.SetBool ("Exit", false);
		isGameStart = true;
		DeActiveAll (true);
	}
	public void CraneContOk()
	{
		aud.PlayOneShot (clp);
	}
	/// <summary>
	/// Forwards the objective confirmation to the ParkingScript on the Player-tagged object.
	/// </summary>
	public void ParkingObjective()
	{
		GameObject.FindGameObjectWithTag ("Player").GetComponent<ParkingScript> ().ObjectiveOK ();
	}
	/// <summary>
	/// Called by name from the Invoke in Start.
	/// </summary>
	void Deactive()
	{
		DeActiveAll (false);
	}
	public void BtnDown()
	{
		Debug.Log ("hahaha");
	}
    /// <summary>
    /// Increments the shared count first, then alternates: an even result calls
    /// ShowAdmobInterstitial and an odd one calls ShowChartboost. For example, a count of 3 becomes
    /// 4 and takes the first branch.
    /// </summary>
    public void showAdAction()
    {
        GameManager.Instance.adcount++;
        if (GameManager.Instance.adcount % 2 == 0)
        {
            ShowAds.Instance.ShowAdmobInterstitial();
        }
        else
        {
            ShowAds.Instance.ShowChartboost();
        }
    }
}
