/*
 * Singleton Unity component that parses a text asset into parallel arrays of game titles,
 * descriptions and URLs, then shows and hides three panels (game list, quit dialog, pop-up ad)
 * while switching screen orientation. Awake parses the content before the singleton check, so a
 * duplicate parses too before it is destroyed. Banner getters map a slot through specialIdx into
 * the same arrays that normal getters index directly. A flag remembers whether the list was opened
 * from the quit dialog, so closing the list returns there.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

public class MoreGames : MonoBehaviour
{
	public  Texture[] icon_sprite;
	public  Texture[] big_sprite;
	public int[] specialIdx;

	public TextAsset gameInfo;

	public GameObject moreGameObj;
	public GameObject quitGameObj;

	public GameObject popAdObj;


	private Text title;
	private Text des;
	private Button btn;


    string[] moregame_titles;
    string[] moregame_des;
    string[] moregame_url;
    public static int count;
    bool isQuit_More;
    private static MoreGames _instance;
    public static MoreGames Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(MoreGames)) as MoreGames;
            }
            return _instance;
        }

    }

    void Awake()
    {
		SetContents ();
		// Taken from the icon textures rather than the parsed entries, so any index below count
		// also assumes the text asset supplied at least that many entries.
		count = icon_sprite.Length;
        if (_instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            _instance = this;
            DontDestroyOnLoad(this);
        }
    }

    void Start()
    {
        _instance = this;

		HideAllObjs ();
    }

    public void SetContents()
    {
        List<string> titleList = new List<string>();
        List<string> desList = new List<string>();
        List<string> urlList = new List<string>();

        string conText = gameInfo.text;
        // Entries are separated by '|' and each entry's fields by newlines.
        string[] moreGamesArr = conText.Split('|');

        for (int i = 0; i < moreGamesArr.Length; i++)
        {
            // Skips empty segments, such as the one before a leading '|'.
            if (moreGamesArr[i] != null && moreGamesArr[i] != string.Empty)
            {
                string[] contentArr = moreGamesArr[i].Split('\n');

                if (contentArr != null && contentArr.Length >= 3)
                {
					int idx = 0;
					// A four-line entry drops its first line: "\nTitle\nDes\nUrl" splits into ["",
					// "Title", "Des", "Url"], so idx = 1 picks Title. Three lines start at 0, and
					// five or more also start at 0 with the rest ignored.
					if (contentArr.Length == 4)
						idx = 1;
					else
						idx = 0;
                    titleList.Add(contentArr[idx]);
					desList.Add(contentArr[idx+1]);
					urlList.Add(contentArr[idx+2]);
                }
                else
                {
                    Debug.LogError("contents has error.");
                }
            }
        }

        moregame_titles = titleList.ToArray();
        moregame_des = desList.ToArray();
        moregame_url = urlList.ToArray();
    }

    public void HideAllObjs()
    {
        moreGameObj.SetActive(false);
        quitGameObj.SetActive(false);
		popAdObj.SetActive (false);
    }

	public void ShowLocalAd()
	{
		popAdObj.SetActive (true);
		moreGameObj.SetActive (false);
		quitGameObj.SetActive (false);
	}

    public void OpenMoreGames()
    {
        Screen.orientation = ScreenOrientation.Portrait;
        moreGameObj.SetActive(true);
        quitGameObj.SetActive(false);
		popAdObj.SetActive (false);
    }

    public void OpenMoreGamesFromQuit()
    {
        Screen.orientation = ScreenOrientation.Portrait;
        // Set so that CloseMoreGames reopens the quit dialog instead of simply hiding everything.
        isQuit_More = true;
        moreGameObj.SetActive(true);
        quitGameObj.SetActive(false);
    }

    public void CloseMoreGames()
    {
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        moreGameObj.SetActive(false);
        // The flag is cleared once used, so the next close from a plain OpenMoreGames does not
        // bring the quit dialog back.
        if (isQuit_More)
        {
            quitGameObj.SetActive(true);
			isQuit_More = false;
        }
        else
        {
            quitGameObj.SetActive(false);
        }
    }

    public void OpenQuitGame()
    {
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        quitGameObj.SetActive(true);
        moreGameObj.SetActive(false);
		popAdObj.SetActive (false);

    }
    public void CloseQuitGame()
    {
        quitGameObj.SetActive(false);
    }

    public void ClickUrl(int _idx)
    {
        Application.OpenURL(moregame_url[_idx]);
    }
    public void ClickSpecialUrl(int _idx)
    {
        // specialIdx maps a banner slot to an entry index: with specialIdx = {4, 2},
        // ClickSpecialUrl(1) opens moregame_url[2].
        int idx = specialIdx[_idx];
        Application.OpenURL(moregame_url[idx]);
    }

    public Texture GetBannerIconTexture(int _idx)
    {
        int idx = specialIdx[_idx];
        return icon_sprite[idx];
    }
    public string GetBannerTitle(int _idx)
    {
        int idx = specialIdx[_idx];
        return moregame_titles[idx];
    }


    public Texture GetNormalIconTexture(int _idx)
    {
        int idx = _idx;
        return icon_sprite[idx];
    }
    public Texture GetBannerTexture(int _idx)
    {
        int idx = _idx;
        // Indexed directly, not through specialIdx as the other banner getters are.
        return big_sprite[idx];
    }
    public string GetMoreGameTitle(int _idx)
    {
        return moregame_titles[_idx];
    }

    public string GetMoreGameDes(int _idx)
    {
        return moregame_des[_idx];
    }

    void Update()
    {

    }
}
