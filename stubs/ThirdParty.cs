// Stand-ins for the two bought assets and the ad networks, which can't be had here: CN Controls'
// input manager (axis values that its on-screen joystick sets), Realistic Car Controller's settings
// asset, and ShowAds, which shows no ad and logs which one was asked for.
using System.Collections.Generic;
using UnityEngine;

namespace CnControls
{
    public static class CnInputManager
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;
        /// <summary>What the on-screen joystick does when moved or released.</summary>
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;
    }
}

public class RCC_Settings
{
    public static readonly RCC_Settings Instance = new RCC_Settings();
    public bool useSteeringWheelForSteering;
    public bool useAccelerometerForSteering;
}

public class ShowAds
{
    public static readonly ShowAds Instance = new ShowAds();

    public void InitializeAdmobInterstitial() => Debug.Log("ad: AdMob interstitial loaded");
    public void ShowAdmobInterstitial() => Debug.Log("ad: AdMob interstitial shown");
    public void ShowChartboost() => Debug.Log("ad: Chartboost shown");
    public void ShowUnityAd() => Debug.Log("ad: Unity Ads shown");
}
