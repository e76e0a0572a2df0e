/*
 * Opens the event window, wires its back and start buttons, and shows the active event's level
 * avatar. If no decoration matches the active event, the window closes straight away. Opening it
 * also clears the persisted new-event flag when set.
 */
using System.Collections.Generic;
using UnityEngine;

public class EventViewMediator : WindowMediator
{
	public new const string NAME = "EventViewMediator";

	private GameObject _MonoView;

	private Dictionary<string, GameObject> allObjects;

	public EventViewMediator()
		: base("EventViewMediator")
	{
	}

	public override void OnRegister()
	{
		WindowBridgeView windowBridgeView = ShowCommonWindow(WindowID.WindowID_EventView, "Event/EventViewPanel");
		_MonoView = windowBridgeView.gameObject;
		ViewComponent = _MonoView;
		allObjects = GameUIUtils.CollectAllGameObjects(_MonoView);
		InitView();
		if (Singleton<AdventureEventManager>.Instance.HadNewEvent)
		{
			Singleton<AdventureEventManager>.Instance.HadNewEvent = false;
		}
	}

	private void InitView()
	{
		UIEventListener.Get(allObjects["back_wards"]).onClick = CloseEventView;
		UIEventListener.Get(allObjects["button"]).onClick = LaunchEventScene;
		UISprite avatarSprite = allObjects["avator_event"].GetComponent<UISprite>();
		DecorationModel currentEventDecorationModel = Singleton<AdventureEventManager>.Instance.CurrentEventDecorationModel;
		if (currentEventDecorationModel != null)
		{
			// Uses the Double_People sprite from the event's Level_<id> folder.
			Singleton<AdventureEventManager>.Instance.SetLevelSprite(currentEventDecorationModel.event_name, ref avatarSprite, "Double_People");
		}
		else
		{
			GameUIUtils.OnCloseWindow(WindowID.WindowID_EventView);
		}
	}

	private void CloseEventView(GameObject obj)
	{
		Singleton<SoundManager>.Instance.playButtonClip();
		GameUIUtils.OnCloseWindow(WindowID.WindowID_EventView);
	}

	private void LaunchEventScene(GameObject obj)
	{
		Singleton<SoundManager>.Instance.playButtonClip();
		LevelManager.Instance.SwitchSences(LevelManager.LevelId.level_event);
	}
}
