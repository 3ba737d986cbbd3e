/*
 * Drives each job of the game through its scripts, one test per job, either by adding components
 * to new objects or by loading a gameplay level. Each test then advances frames or game time and
 * reads back animator flags, PlayerPrefs keys, object activity and the loaded scene index. The
 * gameplay tests mostly go through Play, which loads a level and presses the start dialog's OK, so
 * the level clock is already running when they begin. Picker builds the vehicle picker that two
 * tests share, and the tests read an animator's Exit flag as its dialog being open.
 */
using System.IO;
using CnControls;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test a job, through the scripts as the scene joins them.</summary>
public partial class JobTests : SceneTest
{
    [Fact]
    public void MainMenuOpensSettingsOnFirstRunAndAnswersItsButtons()
    {
        MainMenuScript menu = Add<MainMenuScript>("Menu");
        menu.anim = Add<Animator>("Exit dialog");
        menu.anim2 = Add<Animator>("Settings dialog");
        menu.aud = menu.gameObject.AddComponent<AudioSource>();
        // With PlayerPrefs emptied for each test, one frame is enough for the first-run check to
        // open the settings dialog.
        Frames(1);
        Assert.True(menu.anim2.GetBool("Exit"));
        Input.keysDown.Add(KeyCode.Escape);
        Frames(1);
        Assert.True(menu.anim.GetBool("Exit"));
        menu.NoBtn();
        Assert.False(menu.anim.GetBool("Exit"));
        // Log captures console output during the call, so quitting and opening the store page are
        // checked by their log lines.
        Assert.Contains("Quit", Log(menu.YesBtn));
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=", Log(menu.RateUs));

        // Each steering choice turns the other steering modes off; Buttons turns both off, stores
        // 0 under Steeringcont and closes the settings dialog.
        menu.Tilt();
        Assert.True(RCC_Settings.Instance.useAccelerometerForSteering);
        Assert.False(RCC_Settings.Instance.useSteeringWheelForSteering);
        menu.Steering();
        Assert.True(RCC_Settings.Instance.useSteeringWheelForSteering);
        Assert.Equal(1, PlayerPrefs.GetInt("Steeringcont"));
        menu.Buttons();
        Assert.False(RCC_Settings.Instance.useSteeringWheelForSteering || RCC_Settings.Instance.useAccelerometerForSteering);
        Assert.Equal(0, PlayerPrefs.GetInt("Steeringcont"));
        Assert.False(menu.anim2.GetBool("Exit"));

        menu.Play();
        // The scene change takes effect on the next frame, which is why a frame passes before the
        // scene index is read.
        Frames(1);
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void VehiclePickerStepsWithWrapUnlocksAndSelects()
    {
        VehicleSelection picker = Picker();
        // Car 0 costs 0, so it shows as Mine even before any purchase.
        PlayerPrefs.SetInt("TotalEarning", 800);
        Frames(1);
        Assert.Equal("Mine", picker.price.text);

        picker.Next();
        // Two frames let the picker switch cars and then refresh the price, buttons and sliders.
        Frames(2);
        Assert.True(picker.cars[1].gameObject.activeSelf);
        Assert.False(picker.cars[0].gameObject.activeSelf);
        Assert.Equal("500", picker.price.text);
        Assert.True(picker.unlockbtn.activeSelf);
        // Top speed reads 35, 47 and 59 for cars 0, 1 and 2.
        Assert.Equal(47, picker.topspeed.value);
        picker.Unlock();
        Frames(1);
        // 800 earned minus car 1's price of 500 leaves 300, and the car then counts as owned.
        Assert.Equal(300, PlayerPrefs.GetInt("TotalEarning"));
        Assert.Equal("Mine", picker.price.text);
        Assert.True(picker.selectbtn.activeSelf);

        picker.Next();
        Frames(2);
        // Car 2 costs 1000 and only 300 is left, so the unlock is refused, the cash dialog opens
        // and the balance is unchanged.
        picker.Unlock();
        Assert.True(picker.anim.GetBool("Exit"));
        Assert.Equal(300, PlayerPrefs.GetInt("TotalEarning"));
        picker.Ok();
        Assert.False(picker.anim.GetBool("Exit"));

        // Next from the last car wraps to car 0, and Back from car 0 wraps to car 2.
        picker.Next();
        Frames(2);
        Assert.True(picker.cars[0].gameObject.activeSelf);
        Assert.Equal(35, picker.topspeed.value);
        picker.Back();
        Frames(2);
        Assert.True(picker.cars[2].gameObject.activeSelf);
        Assert.Equal(59, picker.topspeed.value);
        picker.Select();
        Frames(1);
        // Select stores the shown index under SelectedCar and leads to scene 1.
        Assert.Equal(2, PlayerPrefs.GetInt("SelectedCar"));
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void LevelStartShowsTheCarSetsTheLevelAndRunsTheClockToTimeUp()
    {
        // Level 5 uses index 2 for its spawn point, level text and level data, so index is level
        // minus 3 here.
        GameplayScene scene = GameplayScene.Load(5);
        // The player is shown only after a short delay, so it is still hidden right after loading.
        Assert.False(scene.player.activeSelf);
        scene.Wait(0.5f);
        InGameUI ui = scene.ui;
        Assert.True(scene.player.activeSelf);
        Assert.Equal(ui.spawns[2].position, scene.player.transform.position);
        Assert.True(ui.Leveltexts[2].activeSelf && ui.Levelsdata[2].activeSelf);
        Assert.False(ui.Leveltexts[1].activeSelf || ui.Levelsdata[3].activeSelf);
        Assert.Equal(350, ui.TotalGameTime);
        Assert.Equal(1700, ui.targetScore);

        ui.StartOk();
        scene.Wait(0.5f);
        // 350 seconds minus the 0.5 waited leaves 349.5, shown as 5:49.
        Assert.Equal("5:49", ui.TimeRemaining.text);
        ui.TotalGameTime = 0.01f;
        scene.Step();
        // Setting the clock just above zero makes the next step cross it and open the time-up
        // dialog.
        Assert.True(ui.timeupAnim.GetBool("Exit"));
        scene.Wait(1.9f);
        // Game time is stopped about two seconds after time-up: it still runs at 1.9 seconds and
        // is frozen by 2.1.
        Assert.Equal(1, Time.timeScale);
        scene.Wait(0.2f);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void ClearedLevelWinsThreeSecondsLaterAndBanksTheScore()
    {
        GameplayScene scene = Play(3);
        scene.ui.ParkScore();
        scene.bladeSlider.value = 1;
        scene.Step();
        // The ad count is taken before the level clears so the single increment a second after
        // success can be checked.
        int ads = GameManager.Instance.adcount;
        // Every cube is cleared by the lowered blade, which completes level 3.
        foreach (GameObject cube in GameObject.FindGameObjectsWithTag("cube"))
        {
            scene.BladeMeets(cube);
        }
        scene.Wait(2.9f);
        // Success waits three seconds: nothing at 2.9, dialog open at 3.1.
        Assert.False(scene.ui.sucessDiaAnim.GetBool("Exit"));
        scene.Wait(0.2f);
        Assert.True(scene.ui.sucessDiaAnim.GetBool("Exit"));
        Assert.Equal(1, PlayerPrefs.GetInt("unlockLevel"));
        // The level's score is banked into TotalEarning, and level 3 stores 1 as the unlocked
        // level.
        Assert.Equal(1000, PlayerPrefs.GetInt("TotalEarning"));
        scene.Wait(1);
        Assert.Equal(ads + 1, GameManager.Instance.adcount);
    }

    [Fact]
    public void PauseStopsTheClockResumeRestartsItAndSceneButtonsLoadTheirScenes()
    {
        GameplayScene scene = Play(4);
        InGameUI ui = scene.ui;
        scene.Wait(0.5f);
        ui.BtnPause();
        Assert.True(ui.Pauseanim.GetBool("Exit"));
        string shown = ui.TimeRemaining.text;
        // Waiting past two seconds lets the pause freeze game time, after which the shown time
        // must not change.
        scene.Wait(2.1f);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(shown, ui.TimeRemaining.text);
        ui.BtnResume();
        Assert.Equal(1, Time.timeScale);
        scene.Wait(1);
        Assert.NotEqual(shown, ui.TimeRemaining.text);

        GameManager.Instance.adcount = 2;
        // With the ad count at 2, restarting logs an ad being loaded and reloads the gameplay
        // scene as a new instance.
        Assert.Contains("AdMob interstitial loaded", Log(() => { ui.BtnRestart(); Frames(1); }));
        Assert.Equal(GameplayScene.Index, Application.loadedLevel);
        Assert.NotSame(scene, GameplayScene.current);
        ui = GameplayScene.current.ui;
        GameManager.Instance.adcount = 3;
        // With the count at 3, the levels button loads scene 2 and logs no ad at all.
        Assert.DoesNotContain("AdMob", Log(() => { ui.BtnLevels(); Frames(1); }));
        Assert.Equal(2, Application.loadedLevel);
        ui.BtnMenu();
        Frames(1);
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void ScoreCountsBonusParkingAndPenaltyInLevelScore()
    {
        GameplayScene scene = Play(4);
        // Entering the bonus trigger removes the bonus object, so no Bonus-tagged object is left.
        scene.player.SendMessage("OnTriggerEnter", scene.bonus.GetComponent<BoxCollider>());
        Assert.Null(GameObject.FindGameObjectWithTag("Bonus"));
        scene.ui.ParkScore();
        scene.ui.ScoreMinus();
        scene.Step();
        // Bonus, parking score and one penalty together leave 1000 on the level score.
        Assert.Equal("1000", scene.ui.LevelScore.text);
    }

    [Fact]
    public void BladeSliderAtOneLowersTheBladeAndArmsItsCollider()
    {
        GameplayScene scene = Play(4);
        Animator animator = scene.player.GetComponent<Animator>();
        scene.bladeSlider.value = 1;
        scene.Step();
        Assert.True(animator.GetBool("buldown") && !animator.GetBool("bulup"));
        Assert.True(scene.blade.GetComponent<BoxCollider>().enabled);
        // Only a full slider lowers the blade; 0.9 raises it again and disarms the collider.
        scene.bladeSlider.value = 0.9f;
        scene.Step();
        Assert.True(animator.GetBool("bulup") && !animator.GetBool("buldown"));
        Assert.False(scene.blade.GetComponent<BoxCollider>().enabled);

        BulldozerAnim anim = scene.player.GetComponent<BulldozerAnim>();
        // CamTrue and CamFalse switch the second camera on and off.
        anim.CamTrue();
        Assert.True(anim.cam2.activeSelf);
        anim.CamFalse();
        Assert.False(anim.cam2.activeSelf);
    }

    [Fact]
    public void JoysticksTurnLeverAndBladeWithinTheirLimitsWithSoundAndCamera()
    {
        GameplayScene scene = Play(4);
        BulldozerControls controls = scene.player.GetComponent<BulldozerControls>();
        CnInputManager.SetAxis("Horizontal1", 1);
        CnInputManager.SetAxis("Vertical1", -1);
        scene.Wait(1);
        // After one second at full input the lever sits at 350, 10 below zero, and the blade at
        // 10.
        Assert.Equal(350, controls.Lever.transform.localEulerAngles.x, 2);
        Assert.Equal(10, controls.Blade.transform.localEulerAngles.x, 2);
        Assert.True(controls.aud.isPlaying && controls.cam.activeSelf);
        // The engine sound keeps a single voice while the sticks stay held.
        Assert.Equal(1, controls.aud.voices);
        scene.Wait(3);
        // After four seconds the lever stops at its 330 limit and the blade at its 20 limit.
        Assert.Equal(new Vector3(330, 270, 0), controls.Lever.transform.localEulerAngles);
        Assert.Equal(20, controls.Blade.transform.localEulerAngles.x);

        CnInputManager.SetAxis("Horizontal1", 0);
        CnInputManager.SetAxis("Vertical1", 0);
        scene.Step();
        // Releasing both sticks stops the sound and turns the control camera off.
        Assert.False(controls.aud.isPlaying || controls.cam.activeSelf);
    }

    [Fact]
    public void LevelObjectsAreClearedByTheBladeAndTheContainer()
    {
        GameplayScene scene = Play(3);
        scene.bladeSlider.value = 1;
        scene.Step();
        GameObject cube = GameObject.FindGameObjectWithTag("cube");
        scene.BladeMeets(cube);
        // A cube struck by the blade hides its parent object.
        Assert.False(cube.transform.parent.gameObject.activeSelf);

        scene = Play(8);
        scene.bladeSlider.value = 1;
        scene.Step();
        GameObject patch = GameObject.FindGameObjectWithTag("asphalt");
        scene.BladeMeets(patch);
        // An asphalt patch loses its tag and its own renderer while its first child's renderer
        // shows.
        Assert.Equal("Untagged", patch.tag);
        Assert.False(patch.GetComponent<MeshRenderer>().enabled);
        Assert.True(patch.transform.GetChild(0).GetComponent<MeshRenderer>().enabled);

        Play(4);
        GameObject box = GameObject.FindGameObjectWithTag("box");
        // Touching the player leaves a box alone; only the container clears it by removing its
        // tag.
        box.SendMessage("OnCollisionEnter", new Collision { gameObject = GameObject.FindGameObjectWithTag("Player") });
        Assert.Equal("box", box.tag);
        box.SendMessage("OnCollisionEnter", new Collision { gameObject = GameObject.FindGameObjectWithTag("container") });
        Assert.Equal("Untagged", box.tag);
    }

    [Fact]
    public void TrafficShowsNearThePlayerAndHidesFarAfterTheStartDelay()
    {
        GameObject player = new GameObject("Player") { tag = "Player" };
        CarActive traffic = Add<CarActive>("Traffic");
        traffic.maxDis = 50;
        GameObject car = new GameObject("Car");
        car.transform.parent = traffic.transform;
        car.transform.position = new Vector3(0, 0, 100);
        // For the first 90 frames every car stays shown; the 100-unit distance is only checked
        // after that.
        Frames(90);
        Assert.True(car.activeSelf);
        Frames(20);
        Assert.False(car.activeSelf);
        // Moving the player to z 60 puts the car 40 away, inside the 50 limit, so it shows again.
        player.transform.position = new Vector3(0, 0, 60);
        Frames(1);
        Assert.True(car.activeSelf);
    }

    [Fact]
    public void PassengerFacesTheCharacterParkPoint()
    {
        GameObject point = new GameObject("Point") { tag = "character park" };
        point.transform.position = new Vector3(10, 0, 0);
        LookAtTarget passenger = Add<LookAtTarget>("Passenger");
        Frames(1);
        // A point at x 10 from the origin gives a yaw of 90 degrees.
        Assert.Equal(90, passenger.transform.eulerAngles.y, 3);
    }

    [Fact]
    public void ParkingPicksUpAndDropsOffThePassengerThenCompletesTheLevel()
    {
        GameplayScene scene = Play(6);
        GameObject spot = GameObject.FindGameObjectWithTag("Parking");
        GameObject waiting = GameObject.FindGameObjectWithTag("passenger");
        scene.player.transform.position = new Vector3(spot.transform.position.x, 1, spot.transform.position.z);
        // Nineteen steps on the spot are not yet enough; the twentieth parks the car by making its
        // body kinematic and starts the passenger walking.
        Steps(scene, 19);
        Assert.False(scene.player.GetComponent<Rigidbody>().isKinematic);
        scene.Step();
        Assert.True(scene.player.GetComponent<Rigidbody>().isKinematic);
        Assert.True(waiting.GetComponent<CharacterMoveClass>().enabled);
        Assert.True(scene.StepUntil(() => scene.parking.anim.GetBool("Exit"), 10));
        Assert.False(waiting.activeSelf);

        // The objective button frees the car and moves the Parking tag to the second spot.
        scene.ui.ParkingObjective();
        Assert.False(scene.player.GetComponent<Rigidbody>().isKinematic);
        GameObject dropOff = scene.parking.parkings[1];
        Assert.Same(dropOff, GameObject.FindGameObjectWithTag("Parking"));
        scene.DriveTo(dropOff.transform.position);
        Assert.True(dropOff.GetComponent<ParkingIndex>().passenger.activeSelf);
        Assert.Equal("Good job now pick up the passenger from another spot", scene.parking.objectivetext.text);
        Assert.True(scene.StepUntil(() => scene.ui.sucessDiaAnim.GetBool("Exit"), 10));
        Assert.False(scene.parking.anim.GetBool("Exit"));
        // Dropping the passenger off at level 6 stores 4 as the unlocked level.
        Assert.Equal(4, PlayerPrefs.GetInt("unlockLevel"));
        scene.ui.ParkingObjective();
        Assert.False(scene.player.GetComponent<Rigidbody>().isKinematic);
    }

    [Fact]
    public void CalculatorAddsThreeEntriesCountingAnEmptySecondOneAsZero()
    {
        Calculator calculator = Add<Calculator>("Calculator");
        calculator.Show = Add<Text>("Display");
        Frames(1);
        calculator.Btn1("1");
        calculator.Btn1("2");
        calculator.Plus();
        Frames(1);
        // The second Plus comes with no digits between, so that entry counts as zero: 12 plus 0
        // plus 30 gives 42.
        calculator.Plus();
        Frames(1);
        calculator.Btn1("30");
        calculator.Equal();
        Frames(1);
        Assert.Equal("42", calculator.Show.text);
    }

    [Fact]
    public void DraggingATouchTurnsTheCameraWithRollHeldWithinTwentyDegrees()
    {
        Swiper swiper = Add<Swiper>("Swiper");
        swiper.cam = new GameObject("Camera");
        Swiper1 swiper1 = Add<Swiper1>("Swiper1");
        swiper1.cam = new GameObject("Camera 1");
        Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = new Vector2(100, 100) } };
        Frames(1);
        for (int frame = 0; frame < 50; frame++)
        {
            // Dragging from (100, 100) to (60, 300) for 50 frames turns each camera until y and z
            // settle at 340, twenty degrees below zero.
            Input.touches = new[] { new Touch { phase = TouchPhase.Moved, position = new Vector2(60, 300) } };
            Frames(1);
        }
        foreach (GameObject cam in new[] { swiper.cam, swiper1.cam })
        {
            Assert.Equal(340, cam.transform.eulerAngles.z, 3);
            Assert.Equal(340, cam.transform.eulerAngles.y, 3);
        }
    }

    [Fact]
    public void ReturnWritesTheNextFreeScreenshot()
    {
        string directory = Directory.GetCurrentDirectory();
        Directory.SetCurrentDirectory(Directory.CreateTempSubdirectory().FullName);
        try
        {
            // With screenshot1 already present, Return writes screenshot2 and stops there.
            File.WriteAllText("screenshot1.png", "");
            Add<TakeScreenshot>("Camera");
            Input.keysDown.Add(KeyCode.Return);
            Frames(1);
            Assert.True(File.Exists("screenshot2.png"));
            Assert.False(File.Exists("screenshot3.png"));
        }
        finally
        {
            // The working directory is process-wide, so it is put back even if an assertion fails.
            Directory.SetCurrentDirectory(directory);
        }
    }

    static VehicleSelection Picker()
    {
        VehicleSelection picker = Add<VehicleSelection>("Picker");
        // Three cars priced 0, 500 and 1000 give a free car, one affordable after earning 800 and
        // one not.
        picker.cars = new[] { new GameObject("Car 0").transform, new GameObject("Car 1").transform, new GameObject("Car 2").transform };
        picker.prices = new[] { 0, 500, 1000 };
        picker.price = Add<Text>("Price");
        picker.TotalEarning = Add<Text>("Total");
        picker.unlockbtn = new GameObject("Unlock");
        picker.selectbtn = new GameObject("Select");
        picker.topspeed = Add<Slider>("Top speed");
        picker.handling = Add<Slider>("Handling");
        picker.suspension = Add<Slider>("Suspension");
        picker.anim = Add<Animator>("Cash dialog");
        picker.aud = picker.gameObject.AddComponent<AudioSource>();
        return picker;
    }
}
