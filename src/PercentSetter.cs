using System;
using UnityEngine;

using Object = UnityEngine.Object;

public class PercentSetter : MonoBehaviour
{
    string acc = "AccurateGroup";
    string speedGroup = "SpeedGroup";

    //slider的OnValueChange事件调用
    public void percentChanged()
    {
        UILabel text = gameObject.GetComponent<UILabel>();
        if (text == null)
        {
            Debug.LogError("text is null, can not set value for text.");
            return;
        }
        if (UIProgressBar.current != null)
        {
            float fillAmount = UIProgressBar.current.value;
            if (transform.parent.parent.name == acc || transform.parent.parent.name == speedGroup)
            { 
                text.text = "" + Mathf.RoundToInt(fillAmount * FourProperty.FULLVALUEACC);
            }
            else
            {
                text.text = "" + Mathf.RoundToInt(fillAmount * FourProperty.FULLVALUE);
            }
        }
    }
}
