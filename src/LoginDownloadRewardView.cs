/*
 * Creates a download-reward popup the first time the manager asks for it, then updates its
 * countdown label on each handleSeconds call. The popup is spawned under the parent of the
 * "Achievement" object, and the manager is told it was shown.
 */
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Patterns;


public class LoginDownloadRewardView
{
	private Dictionary<string, GameObject> allObjects;
    private GameObject popup;
    private UILabel uiText;
    private bool mShow;
    public LoginDownloadRewardView(Dictionary<string, GameObject> allObjects)
	{
		this.allObjects = allObjects;
        mShow = false;
	}

    void initView(){
        NGUITools.AddChild(allObjects["Achievement"].transform.parent.gameObject,ResourceUtils.LoadPrefabs("downloadreward", false));
        // Finds the new instance by Unity's default "(Clone)" name suffix.
        popup = allObjects["Achievement"].transform.parent.Find("downloadreward(Clone)").gameObject;
        uiText = popup.transform.Find("text1").gameObject.GetComponent<UILabel>();
        UIEventListener.Get(popup).onClick = ClickPop;
        // Sets the world position, not the local one.
        popup.transform.position = new Vector3(318, -50, 0);
        popup.transform.localScale = new Vector3(1f, 1f, 1f);
        Singleton<DownloadRewardManager>.Instance.ShowedPopup();
    }

    public void handleSeconds(){
		if(!mShow && Singleton<DownloadRewardManager>.Instance.showPopUp()){
            mShow = true;
            initView();
        }
        if(mShow){
            double _time = Singleton<DownloadRewardManager>.Instance.getTime();
            // At zero or below the popup is hidden, though the label still updates on later calls.
            if(_time <= 0){
                popup.SetActive(false);    
            }
            uiText.text = TimeUtils.getTime(_time);
        }
    }

	public void HidePopup()
	{
		if (popup != null)
		{
			popup.SetActive(false);
		}
	}

    public  void ClickPop(GameObject obj){
        
        GameUIUtils.OnShowWindow(WindowID.WindowID_DownloadReward);
        }
}
