/*
 * Writes the value of the progress bar currently raising its change event into this object's
 * UILabel as a rounded whole number. The scale factor depends on the name of the grandparent
 * object.
 */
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
        // Bails out with an error log when the component sits on an object without a UILabel.
        UILabel label = gameObject.GetComponent<UILabel>();
        if (label == null)
        {
            Debug.LogError("text is null, can not set value for text.");
            return;
        }
        // When no progress bar is current, the label is left unchanged.
        if (UIProgressBar.current != null)
        {
            float fillAmount = UIProgressBar.current.value;
            // The two named groups scale by FULLVALUEACC; any other grandparent uses FULLVALUE.
            if (transform.parent.parent.name == acc || transform.parent.parent.name == speedGroup)
            { 
                label.text = "" + Mathf.RoundToInt(fillAmount * FourProperty.FULLVALUEACC);
            }
            else
            {
                label.text = "" + Mathf.RoundToInt(fillAmount * FourProperty.FULLVALUE);
            }
        }
    }
}
