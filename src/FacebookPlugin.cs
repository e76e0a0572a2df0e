/*
 * Starts the Facebook SDK when the component wakes, or only activates the app if the SDK is
 * already initialized. The callback activates after a successful init.
 */
using Facebook.Unity;
using UnityEngine;

public class FacebookPlugin : MonoBehaviour
{

	public void Awake()
	{
		if (!FB.IsInitialized)
		{
			FB.Init("YOUR_FACEBOOK_APP_ID", null, true, true, true, false, true, null, "en_US", OnHideUnity, InitCallback);
		}
		else
		{
			FB.ActivateApp();
		}
	}


	private void InitCallback()
	{
		if (FB.IsInitialized)
		{
			FB.ActivateApp();
			Debug.Log(" Facebook SDK  load success!!");
		}
		else
		{
			Debug.Log("Failed to Initialize the Facebook SDK");
		}
	}

	private void OnHideUnity(bool isGameShown)
	{
	}


}
