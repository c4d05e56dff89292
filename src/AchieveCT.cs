/*
 * Builds the achievement list. The rows of the achievement CSV, read into PlayingData once, form
 * chains of three tiers per branch, and Start adds one item per chain. Awake reads the collected
 * flags for 30 rows from PlayerPrefs. Start then shows, for each chain, its first uncollected
 * tier, or its last tier once all three are collected. Each item's GameObject name is a number the
 * grid sorts by: reached but uncollected tiers use the row index, unreached ones the index plus
 * 30, and finished chains the index plus 200.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchieveCT : MonoBehaviour 
{
    /// <summary>
    /// Column indexes within a row split on GlobalDefine.Data_Little_Symbol.
    /// </summary>
    public enum achieveState
    {
        name = 0,
        description,
        number,
        rewardType,
        rewardNum,
    }

    /// <summary>
    /// Set in Awake. AchieveShow uses it to save collected flags.
    /// </summary>
    public static AchieveCT instance;

    public GameObject myPrefab;
    public GameObject myGrid;

    //存储成就信息
    private List<string> achievementData = new List<string>();

    /// <summary>
    /// 成就达成标记
    /// </summary>
    public static int[] isAchieveGet = new int[30];

    /// <summary>
    /// 成就领取与否键值
    /// </summary>
    private string isAchieveKey = "achievementGetKey";
    
    /// <summary>
    /// 每个分支成就个数
    /// </summary>
    public const int achievementNumber = 3;

    /// <summary>
    /// The CSV is loaded only when PlayingData holds no rows yet. Flags are read for indexes 0 to
    /// 29, under keys made of the base key followed by the index.
    /// </summary>
    void Awake()
    {
        instance = this;
        if(PlayingData.achievementData.Count == 0)
        {
            PlayingData.achievementData = GamingData.FileCSV("achievement");
        }
        for(int i=0;i<30;i++)
        {
            isAchieveGet[i] = PlayerPrefs.GetInt(isAchieveKey + i.ToString(), 0);
        }
    }

    void Start()
    {
        for (int i = 0; i < PlayingData.achievementData.Count; i++)
        {
            string[] rwString = PlayingData.achievementData[i].Split(GlobalDefine.Data_Little_Symbol);
            if (isAchieveGet[i] == 0)
            {
                // Compares the progress of branch i / 3 with this tier's target. Example: row 4 is
                // the middle tier of branch 1, and is named 4 if progress meets its target, or 34
                // if not.
                if (int.Parse(rwString[(int)achieveState.number]) > PlayingData.getAchievementCount(i / achievementNumber))
                {
                    NGUITools.AddChild(myGrid, myPrefab).GetComponent<AchieveShow>().resetMessage(rwString[(int)achieveState.name], 
                                                                                                  rwString[(int)achieveState.description], 
                                                                                                  rwString[(int)achieveState.number], 
                                                                                                  rwString[(int)achieveState.rewardType], 
                                                                                                  rwString[(int)achieveState.rewardNum], 
                                                                                                  (i + achievementNumber * 10).ToString(), i);
                }
                else
                {
                    NGUITools.AddChild(myGrid, myPrefab).GetComponent<AchieveShow>().resetMessage(rwString[(int)achieveState.name],
                                                                                                  rwString[(int)achieveState.description],
                                                                                                  rwString[(int)achieveState.number],
                                                                                                  rwString[(int)achieveState.rewardType],
                                                                                                  rwString[(int)achieveState.rewardNum],
                                                                                                  i.ToString(), i);
                }
                // Jumps to the last row of this chain so the loop's increment lands on the next
                // chain: from row 4 this sets 5, and the next row checked is 6.
                i = (i / achievementNumber + 1) * achievementNumber - 1;
            }
            else 
            {
                // A collected tier adds nothing unless it is the last of its chain, which is added
                // with name i + 200 so it sorts after all the others.
                if ((i + 1) % achievementNumber == 0)
                    NGUITools.AddChild(myGrid, myPrefab).GetComponent<AchieveShow>().resetMessage(rwString[(int)achieveState.name],
                                                                                                  rwString[(int)achieveState.description],
                                                                                                  rwString[(int)achieveState.number],
                                                                                                  rwString[(int)achieveState.rewardType],
                                                                                                  rwString[(int)achieveState.rewardNum],
                                                                                                  (i + 200).ToString(), i);
            }
        }
        resetSort();
    }

    /// <summary>
    /// Sorts the grid by the numeric item names and lays it out again.
    /// </summary>
    public void resetSort()
    {
        myGrid.GetComponent<UIGrid>().sorting = UIGrid.Sorting.ByNumber;
        myGrid.GetComponent<UIGrid>().Reposition();
    }

    /// <summary>
    /// Writes only the PlayerPrefs flag; isAchieveGet is left unchanged until it is read again in
    /// Awake.
    /// </summary>
    public void saveAchieveGet(int index)
    {
        PlayerPrefs.SetInt(isAchieveKey + index.ToString(), 1);
    }
    
	void Update () 
    {
	
	}
}
