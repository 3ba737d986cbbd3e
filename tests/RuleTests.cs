/*
 * Pins the boundary rules the jobs rest on: clamping angles across zero, the strict price test on
 * unlock, a crash cancelling a pending success, Next after the last level, the parking slider
 * reset and the alternation of ads.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules the jobs rest on, each a case that would catch a real fault.</summary>
public partial class JobTests
{
    [Fact]
    public void ClampAngleHoldsLimitsThatSpanZero()
    {
        BulldozerControls controls = Add<BulldozerControls>("Bulldozer");
        // With limits 330 to 30 spanning zero, 350 lies inside and stays, while 300 is held at
        // 330.
        Assert.Equal(350, controls.ClampAngle(350, 330, 30));
        Assert.Equal(330, controls.ClampAngle(300, 330, 30));
    }

    [Fact]
    public void UnlockWithExactlyThePriceIsRefused()
    {
        VehicleSelection picker = Picker();
        PlayerPrefs.SetInt("TotalEarning", 500);
        picker.Next();
        Frames(2);
        // Earnings equal to the price of 500 are refused, so the price must be exceeded.
        picker.Unlock();
        Assert.True(picker.anim.GetBool("Exit"));
        Assert.Equal(500, PlayerPrefs.GetInt("TotalEarning"));
        Assert.Equal(0, PlayerPrefs.GetInt("Unlocked1"));
    }

    [Fact]
    public void CrashInsideTheThreeSecondsBeforeSuccessLeavesNoSuccess()
    {
        GameplayScene scene = Play(4);
        foreach (GameObject box in GameObject.FindGameObjectsWithTag("box"))
        {
            box.SendMessage("OnCollisionEnter", new Collision { gameObject = GameObject.FindGameObjectWithTag("container") });
        }
        // Late enough that LateSuccess comes before the crash's TimeScaleZero freezes game time.
        scene.Wait(2);
        // Clearing every box schedules success three seconds later, and the crash two seconds in
        // must stop it, leaving nothing unlocked.
        scene.ui.DiaDamaged();
        Assert.True(scene.ui.damegedanim.GetBool("Exit"));
        scene.Wait(3);
        Assert.False(scene.ui.sucessDiaAnim.GetBool("Exit"));
        Assert.Equal(0, PlayerPrefs.GetInt("unlockLevel"));
    }

    [Fact]
    public void NextSavesTheNextLevelAndReloadsButAfterLevelTenGoesToSceneOne()
    {
        Play(5).ui.BtnNext();
        Frames(2);
        // Next from level 5 stores 6 and reloads, showing level text index 3; from level 10 it
        // goes to scene 1 and leaves 10 stored.
        Assert.Equal(6, PlayerPrefs.GetInt("Level"));
        Assert.Equal(GameplayScene.Index, Application.loadedLevel);
        Assert.True(GameplayScene.current.ui.Leveltexts[3].activeSelf);

        Play(10).ui.BtnNext();
        Frames(1);
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal(10, PlayerPrefs.GetInt("Level"));
    }

    [Fact]
    public void ParkingSliderGoesBackToFullWhenTheCarLeavesBeforeParking()
    {
        GameplayScene scene = Play(7);
        Vector3 spawn = scene.player.transform.position;
        Vector3 spot = GameObject.FindGameObjectWithTag("Parking").transform.position;
        Slider slider = scene.parking.parkslider.GetComponent<Slider>();
        scene.player.transform.position = new Vector3(spot.x, 1, spot.z);
        Steps(scene, 10);
        // Ten steps on the spot take the slider halfway from 100.
        Assert.Equal(50, slider.value);
        Assert.True(slider.gameObject.activeSelf);
        scene.player.transform.position = spawn;
        scene.Step();
        Assert.Equal(100, slider.value);
        Assert.False(slider.gameObject.activeSelf);
    }

    [Fact]
    public void AdsAlternateAdMobOnEvenCountsAndChartboostOnOdd()
    {
        InGameUI ui = Add<InGameUI>("GameUI");
        GameManager.Instance.adcount = 1;
        // Starting from a count of 1, the first call shows the even-count ad and the second the
        // odd-count one.
        Assert.Contains("AdMob interstitial shown", Log(ui.showAdAction));
        Assert.Contains("Chartboost shown", Log(ui.showAdAction));
    }
}
