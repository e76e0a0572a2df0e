/*
 * Wraps the Facebook SDK for login and profile sync and links the result to the game account. Init
 * starts the SDK, or signals app activation if it is already running. Login stores the caller's
 * callback and requests read permissions; AuthCallback then saves the Facebook user id and passes
 * the access token to UploadSnsInfo, which binds it to the game user on the server. The stored
 * callback runs only after that bind succeeds, and each login failure sends the
 * facebook_login_fail notification and logs an event. SyncUserInfo separately fetches the Facebook
 * name into local state.
 */
using System.Collections.Generic;
using Facebook.Unity;
using LitJson;
using PureMVC.Patterns;
using UnityEngine;

public class FacebookManager : Singleton<FacebookManager>
{
    public delegate void OnSuccess(string result);
    
    /// <summary>
    /// Holds the callback from the latest Login call; a second Login replaces it. It is not cleared
    /// after it runs.
    /// </summary>
    private OnSuccess loginSuccess;

    public void Init()
    {
        if (!FB.IsInitialized)
        {
            // Initialize the Facebook SDK
            FB.Init ("YOUR_FACEBOOK_APP_ID",null,true,true,true, false, true, null, "en_US", OnHideUnity, InitCallback);

        }
        else
        {
            // Already initialized, signal an app activation App Event
            FB.ActivateApp();
        }
    }

    private void InitCallback ()
    {
        if (FB.IsInitialized) {
            // Signal an app activation App Event
            FB.ActivateApp ();
            Debug.Log (" Facebook SDK  load success!!");
        } else {
            Debug.Log ("Failed to Initialize the Facebook SDK");
        }
    }

    public void Login(OnSuccess callback)
    {
        loginSuccess = callback;
        var perms = new List<string>(){"public_profile", "user_friends","email"};
		FB.LogInWithReadPermissions(perms, AuthCallback);
    }
    
    public void Logout()
    {
        FB.LogOut();
        // Only the local login flag is cleared. The stored Facebook id stays, so HasFacebookId
        // still returns true after logout.
        Singleton<CommonNativaDataManager>.Instance.HasFacebookLogin = false;
    }
     
    public bool HasFacebookId
    {
        get{return !string.IsNullOrEmpty(Singleton<CommonNativaDataManager>.Instance.FacebookId);}
    }
    
    public void UploadSnsInfo(string token )
    {
        Debug.Log("UploadSnsInfo");
        // The bind uses the game user id, the provider name "facebook" and the SDK token. On
        // success, the name parsed from the response becomes the local user name, and the login
        // and name-confirmed flags are set before the caller's callback receives the raw response.
        Singleton<NetworkManager>.Instance.BindSNSService(Singleton<UserDataManager>.Instance.GetUserId(),"facebook",token,(string resp)=>{
            string name = NetworkPaser.ParseUserInfo(resp);
            Singleton<CommonNativaDataManager>.Instance.UserName = name;
            Singleton<CommonNativaDataManager>.Instance.HasFacebookLogin = true;
            Singleton<CommonNativaDataManager>.Instance.HasComfirmName = true;
            
            if(null != loginSuccess)
            {
                loginSuccess(resp);
            }

            EventLogger.Instance.LogEventTotal("connect_facebook","action","upload_success");
        },(ErrorState state,string failMsg)=>{
            // The failure message is appended to the event value, so each distinct message is
            // logged as its own value.
            EventLogger.Instance.LogEventTotal("connect_facebook","action","fail_upload_"+failMsg);
            Facade.Instance.SendNotification("facebook_login_fail");
        });
    }

    public void SyncUserInfo()
    {
        Debug.Log("SyncUserInfo");
        // The Graph request asks only for the name field. A non-empty name updates local state and
        // sends facebook_login_success, while a null result, a null dictionary or an empty name
        // falls through to facebook_login_fail.
        FB.API("me?fields=name", HttpMethod.GET, (IGraphResult result) => {
            Debug.Log("SyncUserInfo result " + result);
            if(result != null && result.ResultDictionary != null)
            {
 		    string realname = result.ResultDictionary["name"].ToString();
                Debug.Log("facebook username: " +realname);
                if(!string.IsNullOrEmpty(realname))
                {
					string user_id = Singleton<UserDataManager>.Instance.GetUserId();
					string oldName = Singleton<UserDataManager>.Instance.UserName;
					string newName = realname;

					
 		            // NameNeedSync acts as a one-time latch: the first sync saves the game's
 		            // current user name as OldName, and later syncs leave OldName alone even
 		            // though UserName is overwritten each time.
 		            if(!Singleton<CommonNativaDataManager>.Instance.NameNeedSync)//fb为用户第一次登录
 		            {
		                Singleton<CommonNativaDataManager>.Instance.NameNeedSync = true;
		                Singleton<CommonNativaDataManager>.Instance.OldName = oldName;
					}
		            Singleton<CommonNativaDataManager>.Instance.UserName = realname;
                    Singleton<CommonNativaDataManager>.Instance.HasFacebookLogin = true;
                    
                    Facade.Instance.SendNotification("facebook_login_success");
                    return;
                }
            }
            Facade.Instance.SendNotification("facebook_login_fail");

        }); 
        
    }

    public void ConfirmLoginReward()
    {
	Singleton<UserDataManager>.Instance.AddUserDiamond("facebook_login" ,20);
    }

    private void OnInitComplete()
	{
        if (FB.IsInitialized) {
            
            // Signal an app activation App Event
            FB.ActivateApp ();
            if(FB.IsLoggedIn)
            {
            	   FB.LogOut ();
            }

        } else {
            Debug.Log ("Failed to Initialize the Facebook SDK");
        }
	}

	/// <summary>
	/// A timeScale of 0 freezes time-scaled updates while the SDK covers the game, and 1 restores
	/// normal speed. Any other scale in use before hiding is not restored.
	/// </summary>
	private void OnHideUnity(bool isGameShown)
	{
        if (!isGameShown) {
            // Pause the game - we will need to hide
            Time.timeScale = 0;
        } else {
            // Resume the game - we're getting focus again
            Time.timeScale = 1;
        }
	}
	
    private void AuthCallback (ILoginResult result) {
        if (FB.IsLoggedIn) {
            // AccessToken class will have session details
            var aToken = AccessToken.CurrentAccessToken;
            // Print current access token's User ID
            Debug.Log("facebook id get:  "+aToken.UserId);
            // The Facebook id is saved before the token upload, so it is kept even if the server
            // bind fails.
            Singleton<CommonNativaDataManager>.Instance.FacebookId = aToken.UserId;
            UploadSnsInfo(aToken.TokenString);
            EventLogger.Instance.LogEventTotal("connect_facebook","action","login_success");
         
        } else {
            // A result carrying an error is logged with that error text. Anything else, with no
            // result or no error, is treated as a user cancel; both paths send
            // facebook_login_fail.
            if(result != null && result.Error != null)
                       {
                           EventLogger.Instance.LogEventTotal("connect_facebook","action","fail_login_"+result.Error);
                           Facade.Instance.SendNotification("facebook_login_fail");
                       }
                       else
                       {
            Debug.Log ("User cancelled login");
                  Facade.Instance.SendNotification("facebook_login_fail");
                         EventLogger.Instance.LogEventTotal("connect_facebook","action","fail_login_cancel");
                       }
        }
    }
}
