/*
 * Ties a PureMVC mediator's lifetime to a GameObject: when the object is destroyed, the bound
 * mediator is removed from the facade by its name.
 */
using UnityEngine;
using PureMVC.Patterns;

public class BridgeView : MonoBehaviour
{
	private Mediator _Mediator;

	private void Awake()
	{
	}

	public void BindMediator(Mediator mediator)
	{
		_Mediator = mediator;
	}
	
	public void UnbindMediator()
	{
		Facade.Instance.RemoveMediator(_Mediator.MediatorName);
	}

    private void OnDestroy()
    {
        U2.Debugger.Log("=== BridgeView " + _Mediator.MediatorName + " OnDestroy ===");
        UnbindMediator();
    }
}
