/*
 * Turns off the BoxCollider on this object for a given duration. Match.addDelayTask re-enables it
 * after the duration, measured in real time when useRealTime is set.
 */
using System;
using UnityEngine;

using Object = UnityEngine.Object;

public class PauseButton : MonoBehaviour
{
    [HideInInspector]
    public BoxCollider collider = null;
    // Use this for initialization
    void Start()
    {
        collider = gameObject.GetComponent<BoxCollider>();
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void disableFor(float duration, bool useRealTime)
    {
        // Before Start has fetched the collider, the call does nothing.
        if (collider != null)
        {
            collider.enabled = false;
            Match.addDelayTask((object o)=>{ collider.enabled = true; }, duration, useRealTime);
        }
    }
}
