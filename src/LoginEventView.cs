/*
 * Enables the event button in the table view when the adventure event manager reports an active
 * event, and switches to the event level when the button is clicked. Nothing is enabled on level 1
 * before any claim, or while already in the event level.
 */
using System.Collections.Generic;
using UnityEngine;

public class LoginEventView
{
	private Dictionary<string, GameObject> allObjects;

    LoginTableView _TableView;

    private List<AdventureEventModel> adventureEventModelList;

    public LoginEventView(Dictionary<string, GameObject> allObjects)
    {
        this.allObjects = allObjects;
        adventureEventModelList = Singleton<AdventureEventManager>.Instance.AdventureEventModelList;
        InitView();
    }

    private void InitView()
    {
        _TableView = allObjects["UI_table"].GetComponent<LoginTableView>();

        UIEventListener.Get(_TableView.EventBtn).onClick = ShowEventView;

        UpdateEventState();
    }

	public void UpdateEventState()
    {
        // This method can only turn the button on, never off.
        if ((LevelManager.Instance.IsLevel_1() && Singleton<UserDataManager>.Instance.GetClaimTimes() == 0) ||
            LevelManager.Instance.IsLevelEvent())
        {
            return;
        }

        if(Singleton<AdventureEventManager>.Instance.BeginEventActiv){
            _TableView.ChangeButtonState(LoginTableView.IconName.Event, true);    
        }
    }
	private void ShowEventView(GameObject obj)
	{
		if (Singleton<AdventureEventManager>.Instance.HadNewEvent)
		{
			// Clicking clears the new-event flag before the scene switch.
			Singleton<AdventureEventManager>.Instance.HadNewEvent = false;
		}
        Singleton<SoundManager>.Instance.playButtonClip();
        LevelManager.Instance.SwitchSences(LevelManager.LevelId.level_event);
	}
}
