/*
 * Singleton bridge between the game and platform services. Its purchase callback credits coins or
 * diamonds through PlayingData and notifies registered listeners. Other callbacks forward the
 * close of the full-screen video to listeners or set static video-ad flags that other code reads.
 * Instance finds or creates the component and keeps it across scene loads. The class also captures
 * screenshots to disk, and its Start schedules local notifications.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System;
using UnityEngine.SceneManagement;

/// <summary>
/// 支付回调
/// </summary>
public delegate void OnPurcasePackageSuccess(string sku);

/// <summary>
/// 支付界面关闭事件
/// </summary>
public delegate void OnFullSCreenExitClosedListener();

/// <summary>
/// 与Android平台交互
/// </summary>
public class Platform : MonoBehaviour
{

    /// <summary>
    /// coinSkus, coinCount and adsFree are parallel arrays: position i in each describes the same
    /// SKU, so an entry must go at the same index in all three. For example, index 1 is coin_499
    /// with 13000.
    /// </summary>
    public static string[] coinSkus = { "coin_199", "coin_499", "coin_999", "coin_1999",
        "coin_4999", "coin_9999", "gold_199", "gold_499", "gold_999", "gold_1999", "gold_4999",  "gold_9999", "limit_sale"};

    public static int[] coinCount = { 5000, 13000, 30000, 65000, 170000, 350000, 50, 130, 300, 650, 1700, 3500,130 };
    public static bool[] adsFree = { false, true, true, true, true, true, false, true, true, true, true, true,true };

    public static bool isLoaded = false;

    /// <summary>
    /// The Register methods append with +=, so registering the same handler twice makes it run
    /// twice, and this class offers no way to remove one.
    /// </summary>
    OnPurcasePackageSuccess onPurcasePackageSuccess;
    OnFullSCreenExitClosedListener onFullSCreenExitClosed;
    public void RegisterOnPurchaseListener(OnPurcasePackageSuccess listener)
    {
        onPurcasePackageSuccess += listener;
    }

    public void RegisterFullScreenExitClosedListener(OnFullSCreenExitClosedListener action)
    {
        onFullSCreenExitClosed += action;
    }

    public void OnPurchaseSuccess(string skuId)
    {
        Debug.Log("on purchase success: " + skuId);

        if (skuId == null)
        {
            return;
        }

        // Listeners run for any non-null SKU before the table lookup, even when the SKU matches no
        // entry.
        if (onPurcasePackageSuccess != null)
        {
            onPurcasePackageSuccess(skuId);
        }

        //判断哪个
        for (int i = 0; i < coinSkus.Length; i++)
        {
            if (skuId.Equals(coinSkus[i]))
            {
                // The FlurryMap state is computed from the SKU index, so that enum's order must
                // follow coinSkus.
                FlurryMap.flurrySwitch((FlurryMap.flurryState)(44 + i), 0);
                //coin
                if(i <= 5)  PlayingData.addMyCoin(coinCount[i]);
                else if(i==12)
                {
                    //礼包价格变动
                    PlayingData.addMyCoin(13000);
                    PlayingData.addMyDiamond(130);
                    PlayingData.saveStoreTools(1, 8);
                    PlayingData.saveStoreTools(1, 17);
                    PlayingData.saveSaleDone();
                }
                //gold
                else  PlayingData.addMyDiamond(coinCount[i]);
                // Only the first matching SKU is credited.
                break;
            }
        }

        

    }


    //安卓隐藏了最小化视频,回调
    public void HideFullScreenSmallFromAndroid()
    {
        Debug.Log("hide fullScreen small");
        if (onFullSCreenExitClosed != null)
        {
            // With no listener registered, the callback only logs.
            onFullSCreenExitClosed();
        }
    }

    static Platform _instance;

    /// <summary>
    /// Looks first at the cached field, then searches the scene, and only creates a new persistent
    /// GameObject when neither finds one.
    /// </summary>
    public static Platform Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(Platform)) as Platform;
                if (_instance == null)
                {
                    _instance = new GameObject("Platform").AddComponent<Platform>();
                    _instance.Awake();
                    DontDestroyOnLoad(_instance.gameObject);
                }
            }
            return _instance;
        }
    }

    /// <summary>
    /// The first instance survives scene loads. Any later one destroys its own GameObject and
    /// returns before Init and CreateBilling, so those run only for the kept instance.
    /// </summary>
    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (_instance != this)
        {
            Debug.LogWarning("There is already an instance created (" + _instance.name + "). Destroying new one.");
            Destroy(gameObject);
            return;
        }
        Debug.Log("Platform Awake========");
        Init();
        CreateBilling();
    }

	// Use this for initialization
	void Start () {
        // Notifications are rescheduled every time the component starts.
        initNotification();
	}
	
	// Update is called once per frame
	void Update () {
    }

    /// <summary>
    /// Written by AddOffLineTime; it stays 0 until that callback arrives.
    /// </summary>
    public static long offLineTimeEnergy = 0;


    void Init()
    {
    }


    public void CreateBilling()
    {
    }

	public static void Billing(int id){
	}

	public static void ShowFeatureView()
	{
	}

	public static void HideFeatureView()
	{
	}
    

    //视频同时是否准备
	public static bool IsFullScreenSmallReady()
	{
        return true;
    }

    //视频同时是否展示
	public static bool IsFullScreenSmallShowing()
	{
        return false;
    }

    public static void ShowFullScreenExitSmall()
    {
    }

    //播放全屏视频广告
    public static void ShowFullScreenSmall()
    {
    }

    /// <summary>
    /// Hides the full screen small.
    /// </summary>
    public static void HideFullScreenSmall()
    {
    }

    public static void SetAdsFree()
    {
    }

    public static long GetTimeLeft()
    {
        return 0;
    }

	public static void HideFakeLoading()
	{
	}

    public static long GetServerTime()
    {
        return 0;
    }

    public static void Rating()
    {
    }

    public static void FlurryLogEvent(string eventName)
    {
    }

    public static void FlurryLogEventMap(string title,string name,string value)
    {
    }

    public static int GetBonusCount()
    {
        return 1;
    }

    public static void SetBonusCount()
    {
    }

    public static void ShareImage(string imagePath, string text,int extraData)
    {
    }

    public static void ToastLong(string toastString)
    {
    }

    public static void ToastShort(string toastString)
    {
    }

    public void AddOffLineTime(string offLineTime)
    {
        Debug.LogError("offLineTime:" + offLineTime);
        // For example, "90000" gives 90. long.Parse throws on null or non-numeric text, so that
        // input aborts the callback.
        offLineTimeEnergy = long.Parse(offLineTime) / 1000;
    }

    #region IronSource
    //显示插屏视频
    public static void showVideoAds()
    {
    }

    /// <summary>
    /// These flags are only ever set to true in this class; whoever reads them must clear them.
    /// </summary>
    public static bool setVideoNone = false;
    //没有视频
    public void setVideoAdsNone()
    {
        setVideoNone = true;
    }

    public static bool videoCanShow = false;
    //有视频
    public void setVideoAdsShow()
    {
        videoCanShow = true;
    }

    public static bool videoClose = false;
    public void videoFinishReward()
    {
        videoClose = true;
    }
    #endregion


    public IEnumerator TakeScreenshot(System.Action onStart, Action<string> onFinish)
    {
        if (onStart != null)
        {
            onStart();
        }

        // Waiting for the end of the frame lets ReadPixels capture the fully rendered frame
        // instead of a partial one.
        yield return new WaitForEndOfFrame();
        ToastLong("Wait a moment, we are taking a photo..");
        int width = Screen.width;
        int height = Screen.height;
        // RGB24 drops alpha, so the PNG is opaque.
        Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        tex.Apply();

        byte[] screenshot = tex.EncodeToPNG();
        // Once the PNG bytes exist, the texture is destroyed, since Unity textures hold native
        // memory that garbage collection alone does not release.
        Destroy(tex);
        // ToFileTime gives a tick count, so each capture gets a new name unless two share the same
        // tick.
        string imagePath = Application.persistentDataPath + "/" + DateTime.Now.ToFileTime() + ".png";
        File.WriteAllBytes(imagePath, screenshot);

        if (onFinish != null)
        {
            onFinish(imagePath);
        }
    }

    public static void energyStopExit()
    {
    }

    public void OnApplicationQuit()
    {
        energyStopExit();
        Destroy(gameObject);
        // Clearing the cache makes a later Instance lookup search or create again.
        _instance = null;
    }

    #region"Notification Management"
    /// <summary>
    /// Notification 2 is cancelled and rescheduled on every call, while 1 and 3 are set only while
    /// PlayingData.getNotification returns 0.
    /// </summary>
    public static void initNotification()
    {
        cancleNotification_ID(2);
        setNotification(2, 0);
        if (PlayingData.getNotification() == 0)
        {
            setNotification(1, 0);
            setNotification(3, 0);
            PlayingData.saveNotification();
        }
    }
    /// <summary>
    /// 唯一id:[1:体能恢复] [2:连胜重置] [3:体能满了]
    /// </summary>
    public static void setNotification(int id, long delayTime)
    {
    }

    public static void cancleNotification_ID(int id)
    {
    }
    #endregion
}
