/*
 * A trigger volume that shows the renderer of a child named "shadow" on any collider while the
 * collider is inside the trigger, and hides it on exit. Colliders without that child are skipped.
 */
using System;
using UnityEngine;

[System.Serializable]
public class switchShadowsOnOffTrigger : MonoBehaviour
{
    public switchShadowsOnOffTrigger()
    {
    }

    public void OnTriggerEnter(Collider other)
    {
        Transform shadow = other.transform.Find("shadow");
        if (shadow)
        {
            shadow.gameObject.renderer.enabled = true;
        }
    }

    public void OnTriggerExit(Collider other)
    {
        Transform shadow = other.transform.Find("shadow");
        if (shadow)
        {
            shadow.gameObject.renderer.enabled = false;
        }
    }

    public void Main()
    {
    }
}
