/*
 * Shows and hides a popup made of a backdrop and a panel. Start publishes the component through
 * the static instance and hides the backdrop. showNoEnergyUI reveals the backdrop and plays the
 * attached UIPlayTween forward, and closeNoEnergyUI hides the backdrop and the panel.
 */
using UnityEngine;
using UnityEngine.UI; 

public class NoEnergyUI : MonoBehaviour
{
    public static NoEnergyUI instance;
    UIPlayTween myPlayTween;
    public GameObject back;
    public GameObject myPanel;
    // Use this for initialization
    void Start()
    {
        // instance is only set once Start runs, so callers going through it earlier see null or an
        // older component.
        instance = this;
        myPlayTween = GetComponent<UIPlayTween>();
        back.gameObject.SetActiveRecursively(false);
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void showNoEnergyUI()
    {
        back.gameObject.SetActiveRecursively(true);
        myPlayTween.Play(true);
    }

    public void closeNoEnergyUI()
    {
        back.gameObject.SetActiveRecursively(false);
        myPanel.gameObject.SetActiveRecursively(false);
    }
}
