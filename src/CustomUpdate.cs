using System;
using UnityEngine;

/// <summary>
/// Gives a plain class a per-frame callback: AddCustomUpdate adds this component to the owner, and
/// its Update calls the callback once a frame while the owner is active, until the owner is
/// destroyed.
/// </summary>
public class CustomUpdate : MonoBehaviour
{
    private Action mUpdate;

    public static void AddCustomUpdate(GameObject owner, Action update)
    {
        CustomUpdate customUpdate = owner.AddComponent<CustomUpdate>();
        customUpdate.mUpdate = update;
    }

    private void Update()
    {
        if (mUpdate != null)
        {
            mUpdate();
        }
    }

    private void OnDestroy()
    {
        mUpdate = null;
    }
}
