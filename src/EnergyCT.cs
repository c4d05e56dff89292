/*
 * Tracks a regenerating energy pool kept in static fields so every scene shares it. Start loads
 * the value from PlayerPrefs, defaulting to full, and credits offline time reported through
 * Platform.offLineTimeEnergy. Update then adds energy in proportion to frame time and refreshes
 * the slider, the count label and the countdown. The static helpers let other code spend or grant
 * energy. The plus button opens a confirm dialog that spends diamonds to refill the pool. Pause
 * and quit save the value, and quit also schedules a notification for when the pool would be full.
 */
using UnityEngine;

public class EnergyCT : MonoBehaviour {
	
	public static EnergyCT instance;
	public UISlider energySlider;
	public UILabel energyTimeLabel;
	public UILabel energyNumLabel;
	public GameObject energyPlusButton;
	
	/// <summary>
	/// Seconds per energy unit: 5*60 = 300, so one unit comes back every five minutes.
	/// </summary>
	private float oneEnergyTime=5*60; 
	public static float maxEnergy=15;
	/// <summary>
	/// -1 means the value has not been loaded yet; Start, OnApplicationPause and OnApplicationQuit
	/// read PlayerPrefs only while it still holds -1.
	/// </summary>
	public static float currentEnergyNum=-1;
	private static string energyNumKey="energyNumber";
	
	/// <summary>
	/// Adds the amount and clamps it to maxEnergy; the value is written to PlayerPrefs only in the
	/// branch where no clamping happened.
	/// </summary>
	public static void AddEneray (float amount){
		currentEnergyNum+=amount;
		if(currentEnergyNum>maxEnergy){
			currentEnergyNum=maxEnergy;
		}else{
			saveEnergyNum();
		}
	}
	
	// Use this for initialization
	void Start () {
		if(currentEnergyNum==-1){
			currentEnergyNum=PlayerPrefs.GetFloat(energyNumKey,maxEnergy);
		}
		//加载后台数据	
		if(currentEnergyNum<maxEnergy){
			// Offline seconds divided by 300 give units, e.g. 900 s gives 3. The sum is capped at
			// maxEnergy, and the offline time is then zeroed so updateEnergy cannot credit it
			// again.
			float offlineEnergy = Platform.offLineTimeEnergy/oneEnergyTime;
			currentEnergyNum=(currentEnergyNum+offlineEnergy)<=maxEnergy? currentEnergyNum+offlineEnergy:maxEnergy;
			Platform.offLineTimeEnergy=0;			
		}
		
		if(energySlider!=null){			
			energySlider.value=currentEnergyNum/maxEnergy;
			energyNumLabel.text=((int)currentEnergyNum).ToString()+"/"+maxEnergy.ToString();
		}
		
		if(energyPlusButton!=null){
			
			UIEventListener.Get (energyPlusButton).onClick=energyPlusButtonClick;
		}
		
		
		
		
	}
	
	
	// Update is called once per frame
	void Update () {
		updateEnergy();
	}
	
	void updateEnergy(){
		// Handles offline time reported after Start. It is cleared even when the pool is already
		// full, so it never piles up.
		if(Platform.offLineTimeEnergy!=0){
			if(currentEnergyNum<maxEnergy){
				float offlineEnergy=Platform.offLineTimeEnergy/oneEnergyTime;
				currentEnergyNum=(currentEnergyNum+offlineEnergy)<=maxEnergy? currentEnergyNum+offlineEnergy:maxEnergy;
			}
			Platform.offLineTimeEnergy=0;
		}
		
		//在线自动补给体力
		if(currentEnergyNum<maxEnergy){
			float missingEnergy=maxEnergy-currentEnergyNum;
			// Seconds left until the next whole unit. With current 12.5, missing is 2.5, so
			// 2.5*300 = 750; take away a 0.02 s frame to get 749.98, and 749.98 % 300 = 149.98,
			// which shows as 02:29.
			float nextPointTime=(missingEnergy*oneEnergyTime-Time.deltaTime)%oneEnergyTime;
			// Each frame adds deltaTime/300 units, so a 0.02 s frame adds about 0.0000667.
			currentEnergyNum=Mathf.Min(currentEnergyNum+Time.deltaTime/oneEnergyTime,maxEnergy);
			
			if(energySlider!=null){
				displayTime(nextPointTime);
			}
			
		}else{
			if(energySlider!=null){
				displayTime(0);
			}
			
		}
	}
	
	void energyPlusButtonClick (GameObject button){
			// The price is the whole part of the missing energy plus one: current 12.4 leaves 2.6
			// missing, which gives (int)2.6 + 1 = 3 diamonds.
			int need = (int)(maxEnergy-currentEnergyNum)+1;
			if((maxEnergy-currentEnergyNum)==0){
				return;
			}
			if(PlayingData.getMyDiamond()<need){
				return;
			}
			// The dialog is shown on whichever of the two menus exists, and buyConfirmFun is
			// registered as its callback.
			if(MainButtonClick.instance){
				MainButtonClick.instance.myConfirmBuyCT.gameObject.SetActiveRecursively(true);
				MainButtonClick.instance.myConfirmBuyCT.RegisterConfirmBuy(buyConfirmFun);
			}
			
			if(ChooseMenuRoot.instance){
				ChooseMenuRoot.instance.myConfirmBuyCT.gameObject.SetActiveRecursively(true);
				ChooseMenuRoot.instance.myConfirmBuyCT.RegisterConfirmBuy(buyConfirmFun);
			}
	}

	void buyConfirmFun(){
		// The price is worked out again at confirm time, so it reflects any energy that came back
		// after the click.
		int temp = (int)(maxEnergy-currentEnergyNum)+1;
		FlurryMap.flurrySwitch(FlurryMap.flurryState.Store_power_buy,0);
		PlayingData.saveMyDiamond(PlayingData.getMyDiamond()-temp);
		currentEnergyNum=EnergyCT.maxEnergy;			
		saveEnergyNum();		
	}
	
	//使用体力 为真使用成功，假为不成功
	public static bool useEnergy(float amount){
		// Succeeds only for a positive amount that keeps the value at zero or above; nothing is
		// saved here.
		if((currentEnergyNum-amount)>=0 && amount>0){
			currentEnergyNum-=amount;
			
			return true;
		}else{
			return false;
		}
	}
	
	//增加单个体力 为真增加成功，假为不成功
	public static bool addOneEnergy(float amount){
		// Accepts the amount while the sum stays below maxEnergy+1 and then clamps it: 14.5+1 =
		// 15.5 is accepted and becomes 15, while 15+1 = 16 is rejected.
		if((currentEnergyNum+amount)<(maxEnergy+1) && amount>0){
			currentEnergyNum+=amount;
			if(currentEnergyNum>maxEnergy){
				currentEnergyNum=maxEnergy;
			}
			
			return true;
		}else{
			return false;
		}
	}
	
	public static void saveEnergyNum(){
		PlayerPrefs.SetFloat(energyNumKey,currentEnergyNum);
	}
	
	void OnApplicationPause(){
		if(currentEnergyNum==-1){
			currentEnergyNum=PlayerPrefs.GetFloat(energyNumKey,maxEnergy);
		}
		saveEnergyNum();		
	}
	
	void OnApplicationQuit(){
		if(currentEnergyNum==-1){
			currentEnergyNum=PlayerPrefs.GetFloat(energyNumKey,maxEnergy);
		}
		
		saveEnergyNum();
		
		
		//设置后台体力补给
		
		Platform.cancleNotification_ID(4);
		// Milliseconds until full: with current 12, 3*300*1000 = 900000 ms, which is 15 minutes.
		long delayToFull = (long)((maxEnergy-currentEnergyNum)*oneEnergyTime*1000);
		Platform.setNotification(0,delayToFull);
	}
	
	//实时显示写成独立方法
	void displayTime(float showTime){
		
		energySlider.value=currentEnergyNum/maxEnergy;
		energyNumLabel.text=((int)currentEnergyNum).ToString()+"/"+maxEnergy.ToString();	
		
		if(showTime<=0){
			energyTimeLabel.text=string.Empty;
		}else{
			// Splits the seconds for the label, e.g. 149.98 gives 2 minutes and 29 seconds, shown
			// as "02:29".
			int minutes=(int)(showTime/60);
			int seconds=(int)(showTime%60);
			string timeText;
			//为显示整齐，强制数字显示出两位
			if(minutes<10){
				if(seconds<10){
					timeText="0"+minutes+":0"+seconds;	
				}else{
					timeText="0"+minutes+":"+seconds;	
				}
			}else{
				if(seconds<10){
					timeText=minutes+":0"+seconds;	
				}else{
					timeText=minutes+":"+seconds;	
				}
			}
			energyTimeLabel.text=timeText;
		}
	}
	
	
}
