/*
 * Shows one achievement chain in the list and handles collecting its reward. resetMessage fills
 * the labels for a row, sets the item's sort name and hides the collect button unless branch
 * progress meets the target and the row is not yet collected. Clicking collect saves the flag and
 * adds coins or diamonds, depending on the sprite. It then moves to the chain's next tier, or
 * after the third tier marks the item finished, and re-sorts the parent grid. Update keeps the
 * item at 98 percent of the panel's clip width.
 */
using UnityEngine;

public class AchieveShow : MonoBehaviour 
{
    public GameObject collectButton;
    public UILabel childName;
    public UILabel childDescription;
    public UILabel achieveNumber;
    public UISprite rewardType;
    public UILabel rewardNumber;

    private int registNumber;
    private UISprite currentSprite;
    private UIPanel myParentPanel;

    /// <summary>
    /// 金币图片名字
    /// </summary>
    private string jinbi = "2_gold";
   
    /// <summary>
    /// 宝石图片名字
    /// </summary>
    private string baoshi = "2_zuanshi";
    
    /// <summary>
    /// 所有成就与屏幕宽度的比例
    /// </summary>
    private float widthRatio = 0.98f;
	// Use this for initialization
	void Start () 
    {
        // The item is expected to sit two levels below a UIPanel, whose clip region Update reads.
        myParentPanel = transform.parent.parent.GetComponent<UIPanel>();
        currentSprite = GetComponent<UISprite>();
        if (collectButton != null)
        {
            // The handler is attached only when a collect button is assigned.
            UIEventListener.Get(collectButton).onClick = collectButtonClick;
        }
	}
    
    /// <summary>
    /// 成就领取按钮
    /// </summary>
    /// <param name="button">被点击按钮对象</param>
    void collectButtonClick(GameObject button)
    {
        //本地存储成就领取状态
        AchieveCT.instance.saveAchieveGet(registNumber);
        //增加货币
        if (rewardType.spriteName == jinbi)
        {
            // The amount is parsed from the label text that resetMessage set, so that label must
            // hold a number.
            PlayingData.addMyCoin(float.Parse(rewardNumber.text));
            MoneyFlyAction.Instance.addAction(button.transform.position, 50);
        }
        else
        {
            PlayingData.addMyDiamond(float.Parse(rewardNumber.text));
            DiamondFlyAction.Instance.addAction(button.transform.position, 50);
        }
        //刷新面板
        if (registNumber % AchieveCT.achievementNumber < 2)
        {
            registNumber++;
            string[] rwString = PlayingData.achievementData[registNumber].Split(GlobalDefine.Data_Little_Symbol);
            if (int.Parse(rwString[(int)AchieveCT.achieveState.number]) > PlayingData.getAchievementCount(registNumber / AchieveCT.achievementNumber))
            {
                resetMessage(rwString[(int)AchieveCT.achieveState.name],
                            rwString[(int)AchieveCT.achieveState.description],
                            rwString[(int)AchieveCT.achieveState.number],
                            rwString[(int)AchieveCT.achieveState.rewardType],
                            rwString[(int)AchieveCT.achieveState.rewardNum],
                            (registNumber + AchieveCT.achievementNumber * 10).ToString(), registNumber);
            }
            else
            {
                resetMessage(rwString[(int)AchieveCT.achieveState.name], 
                            rwString[(int)AchieveCT.achieveState.description],
                            rwString[(int)AchieveCT.achieveState.number],
                            rwString[(int)AchieveCT.achieveState.rewardType],
                            rwString[(int)AchieveCT.achieveState.rewardNum], 
                            registNumber.ToString(), registNumber);
            }
        }
        else
        {
            // The name must be numeric; +200, as AchieveCT names such a row, moves a fully
            // collected chain to the end of the number sort.
            gameObject.name = (int.Parse(gameObject.name) + 200).ToString();
            collectButton.SetActiveRecursively(false);
        }
        // Re-sorts after the rename, so a collected item moves to its new place in the list.
        transform.parent.GetComponent<UIGrid>().sorting = UIGrid.Sorting.ByNumber;
        transform.parent.GetComponent<UIGrid>().Reposition();
    }

	// Update is called once per frame
	void Update () 
    {
        if (currentSprite != null)
        {
            // Example: a clip width (z of baseClipRegion) of 1000 gives a sprite width of 980.
            currentSprite.width = (int)(myParentPanel.baseClipRegion.z * widthRatio);
        }
	}
    
    /// <summary>
    /// 在成就个数不同时
    /// </summary>
    /// <param name="nameString">成就名字</param>
    /// <param name="description">描述</param>
    /// <param name="number">成就个数</param>
    /// <param name="rewardTypeString">奖励类型</param>
    /// <param name="rewardNum">奖励数量</param>
    public void resetMessage(string nameString, string description, string number, string rewardTypeString, string rewardNum, string gameObjName, int registNum)
    {
        childName.text = nameString;
        childDescription.text = description;
        achieveNumber.text =  PlayingData.getAchievementCount(registNum / AchieveCT.achievementNumber).ToString() + "/" + number;
        rewardNumber.text = rewardNum;
        gameObject.name = gameObjName;
        if (rewardTypeString == "1")
        {
            rewardType.spriteName = jinbi;
        }
        else
        {
            rewardType.spriteName = baoshi;
        }
        // The button is only ever hidden here, never shown again. It stays visible only when
        // progress has reached the target and the row is not flagged collected.
        if (PlayingData.getAchievementCount(registNum / AchieveCT.achievementNumber) < int.Parse(number) || AchieveCT.isAchieveGet[registNum] == 1)
        {
            collectButton.SetActiveRecursively(false);
        }
        else
        {
            MainButtonClick.instance.targetPoint.enabled = true;
        }
        // Stored last so collectButtonClick can continue the chain from this row.
        registNumber = registNum;
    }
}
