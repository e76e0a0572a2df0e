/*
 * Base mediator for windows. ShowCommonWindow prepares the prefab window through the UI manager,
 * binds this mediator to its WindowBridgeView, shrinks non-full windows to 80% on pad screens,
 * then shows the window. Guide windows load from a Guide/ prefab subpath.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public abstract class WindowMediator : Mediator
{
	private WindowBridgeView _bridgeView;

    public WindowMediator(string mediatorName)
        :base(mediatorName)
    {
        
    }

    public WindowBridgeView ShowCommonWindow(WindowID id, string prefabPath)
    {
		// The cast yields null if the prepared window is not a WindowBridgeView, and the next line
		// then throws.
		_bridgeView = UICenterMasterManager.Instance.ReadyToShowBaseWindow(id, prefabPath, null) as WindowBridgeView;
        _bridgeView.BindMediator(this);
        if (!GameUIUtils.IsFullWindow(id) && Singleton<UserDataManager>.Instance.IsPadScreen())
        {
            _bridgeView.transform.localScale = new Vector3(0.8f, 0.8f, 1);            
        }
		UICenterMasterManager.Instance.RealShowWindow(_bridgeView, id, null);
        return _bridgeView;
    }

    public WindowBridgeView ShowCommonGuideWindow(WindowID id, string prefabPath)
    {
        return ShowCommonWindow(id, "Guide/" + prefabPath);
    }

	public virtual void OnShowWindow() {
	}
}
