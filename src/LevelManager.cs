/*
 * Maps between scene names and numeric level ids and drives the switch from one level scene to
 * another. GetCurrentLevel works out the id from the active scene's name and caches it in
 * mCurrentLevel. The IsLevel checks and GetCurrentMoneySymbol read that cache, so they reflect the
 * last GetCurrentLevel call rather than the scene at the moment they run. SwitchSences saves user
 * data, loads a loading scene and starts a coroutine. The coroutine pauses, loads event bundles if
 * needed, loads the target scene, waits until it is active, then resets user data and sets the
 * start state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelManager : MonoBehaviour {
    private static volatile LevelManager _Instance;

    /// <summary>
    /// Starts at level_1's id and is rewritten only by GetCurrentLevel.
    /// </summary>
    private int mCurrentLevel = LevelId.level_1;
    const string level_1_sceneName = "MainSences";
    const string level_2_sceneName = "main2Sences";
    const string level_3_sceneName = "main3Sences";
    
    //冒险模式
    const string LEVEL_EVENT_SCENE_MANE = "EventSences" ;
    const string CURRENT_EVENT_LOCAL_DATA_DIRECTORY_NAME = "music_event" ;//当前冒险模式的数据资源本地存储的文件名
    
    public class LevelId
    {
        /// <summary>
        /// The ids do not follow scene order: level_1 is 3, level_2 is 1, level_3 is 2, and the
        /// event level is 102. The fields are static and writable, so every lookup below uses their
        /// current values.
        /// </summary>
        static public int level_1 = 3;
        static public int level_2 = 1;
        static public int level_3 = 2;
	    static public int level_event=102;
    }

    // The three level ids in their first order, from which InitView sets LevelId for either kind of install.
    public class LeveListVarify
    {
        static public int level_1_1 = 3;
        static public int level_2_2 = 1;
        static public int level_3_3 = 2;
    }

	public static LevelManager Instance
	{
		get
		{
			if (_Instance == null)
			{
				_Instance = FindObjectOfType<LevelManager>();
			}
 
			return _Instance;
		}
	}
 
	private void Awake()
	{
		// Destroy(this) removes only this duplicate component and leaves its GameObject in place.
		if (_Instance != null && _Instance != this) {
			Destroy(this);
		}else{
			_Instance = this;
		}
	}

	// Use this for initialization
	void  Start () {
	
	}

    // 把场景的名称转换为场景的id
    public int GetCurrentLevel()
    {
	    // Any name that is not recognized, including the loading scene used during a switch, maps
	    // to level_1's id.
	    string sceneName = SceneManager.GetActiveScene().name;
	    if (sceneName == level_1_sceneName) {
		    mCurrentLevel = LevelId.level_1;
	    } else if (sceneName == level_2_sceneName) {
		    mCurrentLevel = LevelId.level_2;
	    } else if (sceneName == level_3_sceneName) {
		    mCurrentLevel = LevelId.level_3;
	    } else if (sceneName == LEVEL_EVENT_SCENE_MANE) {
		    mCurrentLevel = LevelId.level_event;
	    } else {
		    mCurrentLevel = LevelId.level_1;
	    }
		
	    return mCurrentLevel;
    }
    
    //获取当前levelId文件夹名(比如冒险里的是101或102或103，正常levelId为1或2或3)
    public string GetLevelDirectoryName()
    {
    	// Returns the id as text for the three normal scenes (for example "3" for the first
    	// scene), but a fixed folder name for the event scene. Unknown scenes fall back to
    	// level_1's id, and mCurrentLevel is left unchanged.
    	string levelId = string.Empty ;
    	string sceneName = SceneManager.GetActiveScene().name;
	    switch(sceneName){
	    	case level_1_sceneName:
	    		levelId = LevelManager.LevelId.level_1.ToString() ;
	    		break ;

	    	case level_2_sceneName:
	    		levelId = LevelManager.LevelId.level_2.ToString() ;
	    		break ;

	    	case level_3_sceneName:
	    		levelId = LevelManager.LevelId.level_3.ToString() ;
	    		break ;

	    	case LEVEL_EVENT_SCENE_MANE:
	    		levelId = CURRENT_EVENT_LOCAL_DATA_DIRECTORY_NAME ;
	    		break ; 

	    	default:
	    		levelId = LevelManager.LevelId.level_1.ToString() ;
	    		break ;	    	
	    }
    	
    	return levelId ;
    }

    // 把场景的id转换为场景的名称
    private string GetLevelName(int mId)
    {
	    // An id matching none of the four gives an empty name, which LoadScene passes straight to
	    // SceneManager.LoadScene.
	    string levelName = string.Empty;
	    if (mId == LevelId.level_1) {
		    levelName = level_1_sceneName;
	    } else if (mId == LevelId.level_2) {
		    levelName = level_2_sceneName;
	    } else if (mId == LevelId.level_3) {
		    levelName = level_3_sceneName;
	    } else if (mId == LevelId.level_event) {
		    levelName = LEVEL_EVENT_SCENE_MANE;
	    }

	    return levelName;
    }

    // 判断是否为level_1
    public bool IsLevel_1()
    {
	    if (mCurrentLevel == LevelId.level_1) {
		    return true;
	    } else {
		    return false;
	    }
    }

    // 判断是否为level_2
    public bool IsLevel_2()
    {
	    if (mCurrentLevel == LevelId.level_2) {
		    return true;
	    } else {
		    return false;
	    }
    }

    // 判断是否为level_3
    public bool IsLevel_3()
    {
	    if (mCurrentLevel == LevelId.level_3) {
		    return true;
	    } else {
		    return false;
	    }
    }

    // 判断是否为level_event
    public bool IsLevelEvent()
    {
	    if (mCurrentLevel == LevelId.level_event) {
		    return true;
	    } else {
		    return false;
	    }
    }

    //获取当前level货币单位
    public string GetCurrentMoneySymbol()
    {
    	// Event levels take the symbol from the current event's decoration model, falling back to
    	// "$" when none is loaded. Any id outside the four also gets "$".
    	if (mCurrentLevel == LevelId.level_1) {
			return "$" ;
		}else if(mCurrentLevel == LevelId.level_2){
			return "Ω" ;
		}else if(mCurrentLevel == LevelId.level_3){
			return "€" ;
		}else if(mCurrentLevel == LevelId.level_event){
			if (AdventureEventManager.Instance.CurrentEventDecorationModel != null) {
				return AdventureEventManager.Instance.CurrentEventDecorationModel.currency_mark ;
			} else {
				return "$" ;
			}	
		}

		//default
		return "$" ;
    }

	//  转换场景
	public void SwitchSences(int level)
	{
		U2.Debugger.Log("SwitchSences !!!") ;

		int currentLevel = GetCurrentLevel();
		if (currentLevel == level) {
			return;
		}

		//清除缓存数据
		Singleton<AngelManager>.Instance.ClearCacheData() ;	
			
		// An exit time of 0 is treated as no exit time saved yet, so one is recorded only in that
		// case, before the rest of the data is saved.
		if (Singleton<UserDataManager>.Instance.GetUserLastExitTime () == 0) {
			Singleton<UserDataManager>.Instance.SaveUserExitTime();
		}

		//切场景早内存数据存储到本地
		Singleton<UserDataManager>.Instance.SavePlayPrefsData();

		//删除资源缓存
		Resources.UnloadUnusedAssets();
	
		// GotoNextSences returns as soon as the coroutine starts, so the event below is logged
		// before the target scene has loaded.
		GotoNextSences(level);

		if (level == LevelManager.LevelId.level_event) {
			EventLogger.Instance.LogEventTotal("enter_event","action","enter");
		}
	}

	void GotoNextSences(int level)
	{
		GameManager.Instance.SwitchGameState(EGameState.GS_Loading);
		SceneManager.LoadScene("LoadingSences");
 		StartCoroutine(DestoryBeforeSence(level));
	}

	IEnumerator DestoryBeforeSence(int level)
	{
        GameUIUtils.ClearAllWindow();
        Resources.UnloadUnusedAssets();
		// This is a fixed 1.5 second pause in scaled time, so a timeScale of 0, as set by
		// FacebookManager.OnHideUnity, holds the switch here.
		yield return new WaitForSeconds(1.5f);
		yield return LoadScene(level,this);
		int lastLevel = GetCurrentLevel();
	}

	IEnumerator LoadScene(int level, LevelManager manager)
	{
		// For the event level, the event's asset bundle is awaited first and its config text is
		// logged. Every other level calls Dispose on the asset bundle manager instead.
		if (level == LevelId.level_event) {
			int eventLevelId = AdventureEventManager.Instance.CurrentEventId ;

			//等待资源被加载完成
			yield return AssetBundleManager.Instance.LoadEventBundle (eventLevelId);

			TextAsset eventConfigAsset = AssetBundleManager.Instance.EventBundleModel.ManagerConfigAsset ;
			Debug.Log (eventConfigAsset.text) ;
		} else {
			AssetBundleManager.Instance.Dispose() ;
		}

		SceneManager.LoadScene(GetLevelName(level));
		
	    // SceneManager.LoadScene takes effect on a later frame, so this loop checks once per frame
	    // until the active scene maps to the requested id.
	    while(level != manager.GetCurrentLevel())
	    {
	        yield return new WaitForEndOfFrame();
	    }

	    //等待场景加载用户数据初始化完毕
	    yield return new WaitForEndOfFrame ();

		// The GS_Loading state set in GotoNextSences lasts until the reset and the switch to
		// GS_Start at the end of this coroutine.
		UserDataManager.Instance.ClearCurrentDataAndReset();
		
	    //设置gameState为GS_Start
	    GameManager.Instance.SwitchGameState(EGameState.GS_Start);
	}
}
