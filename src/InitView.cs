/*
 * Loads the main scene in the background while animating a loading bar, then holds the switch
 * until a native value is available or ten seconds pass. The coroutine smooths the reported
 * progress and fills the bar to 100%, then waits on CanEnter. It sets up the level mapping in
 * InitLevelManager and only then lets the scene activate, so the mapping is in place before the
 * new scene starts.
 */
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine;

public class InitView : MonoBehaviour
{
	[SerializeField]
	private UISprite loadingImg;
	[SerializeField]
	private UILabel loadingLabel;

	private float  currentTime;
	/// <summary>
	/// Seconds to wait for CanEnter after the bar is full before entering anyway.
	/// </summary>
	private float MaxWaitTime = 10f;

	private void  Start ()
	{
		StartCoroutine (LoadAsynchronously ("MainSences"));
	}

	//异步加载器，用协程
	private IEnumerator LoadAsynchronously (string scenename)
	{
		UpdateLoadingImpresstion (0);
		//不允许场景切换
		AsyncOperation operation = SceneManager.LoadSceneAsync (scenename);
		// While activation is held, isDone does not turn true, so the loop below ends through its
		// break.
		operation.allowSceneActivation = false;
		float showProgress = 0;
		float actualProgress = 0;
		//resource.progress的最大值是0.9，所以等到progress=0.9的时候要+上后续来达到1.0的效果。
		while (!operation.isDone) {
			if (operation.progress < 0.9f) {
				actualProgress = operation.progress;
			} else {
				// Past 0.9 the real progress is replaced by 0.01 per frame, reaching 1.0 about ten
				// frames later.
				actualProgress += 0.01f;
			}

			// Shown progress moves toward the actual value by a deltaTime fraction of the gap each
			// frame, e.g. about 1.7% of it at 60 fps. The loop leaves once actual is at least 1
			// and shown at least 0.99.
			if (actualProgress < 1f || showProgress < 0.99f) {
				showProgress = Mathf.Lerp (showProgress, actualProgress, Time.deltaTime);
			} else {
				break;
			}

			UpdateLoadingImpresstion (showProgress);
			yield return new WaitForEndOfFrame ();
		}
		// The bar is forced to exactly 100% after the loop.
		UpdateLoadingImpresstion (1f);
		yield return new WaitForEndOfFrame ();

		currentTime = Time.time;
		// Polls once per frame and ends when CanEnter succeeds or after MaxWaitTime, so entering
		// does not wait forever for the value.
		while (Time.time - currentTime < MaxWaitTime) {
			if (CanEnter ()) {
				break;
			}
			yield return new WaitForEndOfFrame ();
		}

		InitLevelManager ();

		operation.allowSceneActivation = true;
	}

	private bool CanEnter ()
	{
		if (!string.IsNullOrEmpty (CommonNativaDataManager.Instance.GetAppFly ())) {
			return true;
		}
		return false;
	}

	private void InitLevelManager ()
	{
		// Sets IsGoodUser only while it is still empty. It takes the GetAppFly value, or
		// "Non-organic" when that is also empty, so a value stored earlier is kept.
		if (string.IsNullOrEmpty (CommonNativaDataManager.Instance.IsGoodUser)) {
			CommonNativaDataManager.Instance.IsGoodUser = CommonNativaDataManager.Instance.GetAppFly ();			
			if (string.IsNullOrEmpty (CommonNativaDataManager.Instance.IsGoodUser)) {
				CommonNativaDataManager.Instance.IsGoodUser = "Non-organic";
			}	
		} 

		// Money users get a rotated mapping: level_1 uses level_2_2, level_2 uses level_3_3 and
		// level_3 uses level_1_1. Other users get the matching entries.
		if (UserDataManager.isMoneyUser) {
			LevelManager.LevelId.level_1 = LevelManager.LeveListVarify.level_2_2;
			LevelManager.LevelId.level_2 = LevelManager.LeveListVarify.level_3_3;
			LevelManager.LevelId.level_3 = LevelManager.LeveListVarify.level_1_1;
		} else {
			LevelManager.LevelId.level_1 = LevelManager.LeveListVarify.level_1_1;
			LevelManager.LevelId.level_2 = LevelManager.LeveListVarify.level_2_2;
			LevelManager.LevelId.level_3 = LevelManager.LeveListVarify.level_3_3;
		}
	}

	private void UpdateLoadingImpresstion (float progress)
	{
		loadingImg.fillAmount = progress;
		// Rounds up, so 0.421 shows as "43%" and any progress above 0 shows at least "1%".
		loadingLabel.text = string.Format ("{0}%", Mathf.CeilToInt (progress * 100));
	}

}
