/*
 * Name-change dialog. The confirm button and the input's submit both call ChangeName. Each text
 * change switches the confirm button between disabled and normal, and shows the placeholder only
 * while the text is empty. ChangeName ignores an empty name. Otherwise it stores the new name,
 * keeps the name from before the first unsynced change, asks the network manager to sync and
 * closes the dialog.
 */
using PureMVC.Patterns;
using UnityEngine;
using System.Collections.Generic;

public class ChangeNameMediator : WindowMediator
{
	public new const string NAME = "ChangeNameMediator";
	private WindowBridgeView _BridgeView;
	private Dictionary<string, GameObject> allObjects;

	private UIButton confirmBtn;
	private UIInput nameInput;
	private UILabel nameLabel;
	private UILabel placeholder;

	public ChangeNameMediator() : base(NAME)
	{
	}

	public override void OnRegister()
	{
		_BridgeView = ShowCommonWindow (WindowID.WindowID_ChangeName, "ChangeNameView");
		var go = _BridgeView.gameObject;
		ViewComponent = go;
		allObjects = GameUIUtils.CollectAllGameObjects(go);

		InitView ();
	}

	private void InitView()
	{
		confirmBtn = allObjects["OKButton"].GetComponent<UIButton>();
		nameInput = allObjects["inputbg"].GetComponent<UIInput>();
		nameLabel = allObjects["InputName"].GetComponent<UILabel>();
		placeholder = allObjects["placeholder"].GetComponent<UILabel> ();

		// Each list is cleared before adding, so after InitView it holds only this mediator's
		// handler, even if the prefab already had one.
		confirmBtn.onClick.Clear();
		confirmBtn.onClick.Add(new EventDelegate(ChangeName));

		nameInput.onSubmit.Clear();
		nameInput.onSubmit.Add(new EventDelegate(ChangeName));
		nameInput.onChange.Clear();
		nameInput.onChange.Add (new EventDelegate (OnTextChange));
	}

	private void OnTextChange(){
		string content = nameLabel.text;
		// The state is taken from the input's label text; an empty string disables the confirm
		// button.
		UIButtonColor.State state = (string.IsNullOrEmpty (content)) ? UIButtonColor.State.Disabled : UIButtonColor.State.Normal;
		confirmBtn.SetState (state, true);

		placeholder.gameObject.SetActive (string.IsNullOrEmpty (content));
	}

	private void ChangeName()
	{
		string name = nameLabel.text;
		if(!string.IsNullOrEmpty(name))
		{
			string userId = Singleton<UserDataManager>.Instance.GetUserId();
			string oldName = Singleton<UserDataManager>.Instance.UserName;
			string newName = name;

			// Only the first unsynced change records OldName. Renaming A to B and then to C before
			// a sync keeps OldName as A.
			if (!Singleton<CommonNativaDataManager>.Instance.NameNeedSync) {
				Singleton<CommonNativaDataManager>.Instance.NameNeedSync = true;
				Singleton<CommonNativaDataManager>.Instance.OldName = oldName;
			}

			Singleton<UserDataManager>.Instance.UserName = name;

			Singleton<NetworkManager>.Instance.SendNameSync ();
			CloseDialog();
		}
	}

	private void CloseDialog()
	{
		Singleton<SoundManager>.Instance.playButtonClip ();
		GameUIUtils.OnCloseWindow(WindowID.WindowID_ChangeName);
	}
}
