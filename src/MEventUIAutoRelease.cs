/*
 * Collects IRelease handles passed to AutoRelease and calls Release on each when this
 * MonoBehaviour is destroyed, so subscriptions tied to a UI object end with it.
 */
using System.Collections.Generic;
using UnityEngine;

public class MEventUIAutoRelease : MonoBehaviour
{
    protected List<IRelease> releaseIDList = new List<IRelease>();

    protected virtual void OnDestroy()
    {
        RemoveAllListener();
    }

    public void AutoRelease(IRelease release)
    {
        releaseIDList.Add(release);
    }


    private void RemoveAllListener()
    {
        foreach (IRelease release in releaseIDList)
        {
            release.Release();
        }
    }
}
