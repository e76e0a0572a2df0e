/*
 * Plays the fly-to-counter animation after a diamond purchase. On register it opens the window,
 * picks how many diamond objects to show from the amount stored in CommonNativaDataManager,
 * activates them and starts a coroutine on the window's view. The coroutine tweens each diamond
 * toward a fixed point with staggered delays and sends the title animation notification when the
 * first one lands. It then closes the window and resets the stored amount.
 */
using System.Collections;
using System.Collections.Generic;
using PureMVC.Patterns;
using UnityEngine;

public class DiamondAnimMediator : WindowMediator
{
	public enum DiamondNum
	{
		Little = 1,
		Medium,
		Much
	}

	private const float ANIMATION_DURATION = 0.6f;

	private Dictionary<string, GameObject> allObjects;

	public new const string NAME = "DiamondAnimMediator";

	private WindowBridgeView _BridgeView;

	private List<GameObject> diamondItemList;

	private int diamondNumber;

	private string diamondName = "DiamondAnimItem{0}";

	private int LITTLE_DIAMOND = 500;

	private int MUCH_DIAMOND = 1500;

	private int itemNumber = 3;

	public DiamondAnimMediator()
		: base("DiamondAnimMediator")
	{
	}

	public override void OnRegister()
	{
		_BridgeView = ShowCommonWindow(WindowID.WindowID_DiamondAnim, "DiamondAnimPanel");
		GameObject windowObject = _BridgeView.gameObject;
		ViewComponent = windowObject;
		allObjects = GameUIUtils.CollectAllGameObjects(windowObject);
		diamondItemList = new List<GameObject>();
		InitData();
		InitView();
	}

	private void InitData()
	{
		diamondNumber = Singleton<CommonNativaDataManager>.Instance.CurrentBuyDiamondNumber;
		// Up to 500 diamonds gives 3, up to 1500 gives 6, more gives 9; e.g. 800 gives 6.
		if (diamondNumber <= LITTLE_DIAMOND)
		{
			itemNumber = 3;
		}
		else if (diamondNumber <= MUCH_DIAMOND)
		{
			itemNumber = 6;
		}
		else
		{
			itemNumber = 9;
		}
	}

	private void InitView()
	{
		// Loops from 0 to itemNumber inclusive, so itemNumber 6 activates DiamondAnimItem0 to
		// DiamondAnimItem6, seven objects; each name must exist in the window.
		for (int i = 0; i <= itemNumber; i++)
		{
			GameObject diamondItem = allObjects[string.Format(diamondName, i)];
			diamondItem.SetActive(true);
			diamondItemList.Add(diamondItem);
		}
		_BridgeView.StartCoroutine(PlayAnim());
	}

	private IEnumerator PlayAnim()
	{
		yield return new WaitForSeconds(0.5f);
		foreach (GameObject diamondItem in diamondItemList)
		{
			int index = diamondItemList.IndexOf(diamondItem);
			TweenScale tweenScale = diamondItem.AddComponent<TweenScale>();
			TweenPosition tweenPosition = diamondItem.AddComponent<TweenPosition>();
			tweenScale.duration = ANIMATION_DURATION;
			tweenPosition.duration = ANIMATION_DURATION;
			tweenScale.from = Vector3.one;
			tweenPosition.from = diamondItem.transform.localPosition;
			tweenScale.to = new Vector3(0.1f, 0.1f, 0.1f);
			if (Singleton<UserDataManager>.Instance.IsPadScreen())
			{
				tweenPosition.to = new Vector3(-295f, 472f, 0f);
			}
			else
			{
				tweenPosition.to = new Vector3(-175f, 472f, 0f);
			}
			// The first four start 0.1 s apart (0, 0.1, 0.2, 0.3); later ones go in pairs, indices
			// 4-5 at 0.3, 6-7 at 0.4, 8-9 at 0.5.
			if (index < 4)
			{
				tweenScale.delay = index * 0.1f;
				tweenPosition.delay = index * 0.1f;
			}
			else
			{
				tweenScale.delay = 0.3f + Mathf.Floor((index - 4) / 2f) * 0.1f;
				tweenPosition.delay = 0.3f + Mathf.Floor((index - 4) / 2f) * 0.1f;
			}
		}
		// One-shot and attached only to the first diamond's position tween, so the title
		// notification is sent once.
		EventDelegate.Add(diamondItemList[0].GetComponent<TweenPosition>().onFinished, DiamondOneFinish, true);
		// The close is timed from here, not tied to tween completion; the stored amount is reset
		// afterwards.
		yield return new WaitForSeconds(1f);
		GameUIUtils.OnCloseWindow(WindowID.WindowID_DiamondAnim);
		Singleton<CommonNativaDataManager>.Instance.CurrentBuyDiamondNumber = 0;
	}

	private void DiamondOneFinish()
	{
		Facade.Instance.SendNotification("cmd_diamond_title_animation");
	}
}
