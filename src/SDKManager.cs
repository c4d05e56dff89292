/*
 * Routes ad requests from game code: interstitials go to the current Android activity through JNI,
 * and videos go to SochoSdk.
 */
using UnityEngine;
using kingdom;
using System;

public class SDKManager : MonoBehaviour
{
    public static SDKManager instance;

    public AndroidJavaClass SJC;
    public AndroidJavaObject SJO;

    private void Awake()
    {
        instance = this;
       
    }

    void Start()
    {
        
   }

    public void ShowInterstitial()
    {
        // The class and activity are looked up again on every call and kept in the public fields.
        SJC = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        SJO = SJC.GetStatic<AndroidJavaObject>("currentActivity");
        if (SJO != null)
        {
            SJO.Call("ShowAdmobs");
        }
    }
    public void ShowVedio(Action callBack)
    {
        SochoSdk.ShowVideoAd(callBack);
    }
}
