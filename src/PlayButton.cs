/*
 * playClicked switches screens by activating chooseMenu and deactivating mainMenu;
 * testButtonClicked only writes a log line.
 */
using System;
using UnityEngine;

using Object = UnityEngine.Object;

public class PlayButton : MonoBehaviour
{
    public SceneSwitch sceneSwitch;
    public GameObject chooseMenu;
    public GameObject mainMenu;
	public void playClicked()
    {

        chooseMenu.SetActiveRecursively(true);
        mainMenu.SetActiveRecursively(false);
    }

    public void testButtonClicked()
    {
        Debug.Log("testbutton");
    }
}
