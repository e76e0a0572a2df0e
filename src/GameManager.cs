/*
 * The game's root object, kept across scene loads. It reads the remote config (a data file), sets up
 * the PureMVC core (AppFacade), runs the top-level state machine (start, login, loading, battle) and
 * ticks the current state every frame, and its object serves the rest of the code as a coroutine
 * host, the ad SDKs' listener object and the holder of the two audio sources (children bgmusic and
 * buttonMusic). It lives in the main scene:
 * its Start, once that scene is up, starts what nothing else starts (the music as last set, the
 * analytics loggers, the first start's time, the feature switches, the ads, the store's catalogue,
 * the count of starts), enters GS_Start and starts
 * the special offer's daily check; then it has the game service sign the player up (or
 * in again) and, once the user id it answers with is kept, asks the game server for the event feed.
 * Later level switches go through LevelManager, which
 * switches to GS_Loading and back to GS_Start. Going to the background saves the play time and the
 * exit time the offline earnings count from; coming back checks them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    private static GameManager _Instance;

    private Dictionary<EGameState, IGameState> mGameStates;
    private IGameState mCurrentState;

    public static GameManager Instance
    {
        get
        {
            return _Instance;
        }
    }

    private void Awake()
    {
        // A scene loaded again brings its own copy; the first one stays.
        if (_Instance != null)
        {
            Destroy(gameObject);
            return;
        }
        _Instance = this;
        DontDestroyOnLoad(gameObject);

        // The remote config ships as a data file; the proxies the facade makes read it.
        Singleton<UserDataManager>.Instance.mRemoteConfig = LitJson.JsonMapper.ToObject<RemoteConfig>((Resources.Load("data/remote_config") as TextAsset).text);

        // Creating the facade makes it Facade.Instance and registers its commands and proxies.
        new AppFacade();

        mGameStates = new Dictionary<EGameState, IGameState>();
        AddGameState(new StartState());
        AddGameState(new LoginState());
        AddGameState(new LoadingState());
        AddGameState(new BattleState());
    }

    private IEnumerator Start()
    {
        if (_Instance != this)
        {
            yield break;
        }
        // Plays or mutes the background music as the player last set it.
        Singleton<SoundManager>.Instance.BgmStatus();
        // The analytics back-ends (Umeng, Google Analytics, Facebook) that every logged event goes to.
        Singleton<EventLogger>.Instance.Init("YOUR_UMENG_APP_KEY");
        // The first start keeps its time: the days since install count from it (ads-only mode, offers).
        if (Singleton<UserDataManager>.Instance.getFirstInstallTime() == 0)
        {
            Singleton<UserDataManager>.Instance.setFirstInstallTime(TimeUtils.GetCurrentUTSeconds());
        }
        // The feature switches, the free bonus list, the special offer and the download reward: what the remote
        // config brings is saved, and SwitchersManager, FreeBonusProxy, SpecialOfferController and
        // DownloadRewardManager read the saved ones.
        RemoteConfig remoteConfig = Singleton<UserDataManager>.Instance.mRemoteConfig;
        if (!string.IsNullOrEmpty(remoteConfig.SwitchFunctionConfigStr))
        {
            Singleton<CommonNativaDataManager>.Instance.SwitchFunctionConfig = remoteConfig.SwitchFunctionConfigStr;
        }
        if (!string.IsNullOrEmpty(remoteConfig.FreeBonusNewStr))
        {
            Singleton<CommonNativaDataManager>.Instance.FreeBonusNew = remoteConfig.FreeBonusNewStr;
        }
        if (!string.IsNullOrEmpty(remoteConfig.SpecialOfferStr))
        {
            Singleton<CommonNativaDataManager>.Instance.SpecialOffer = remoteConfig.SpecialOfferStr;
        }
        if (!string.IsNullOrEmpty(remoteConfig.DownloadRewardModelStr))
        {
            Singleton<UserDataManager>.Instance.SetDownloadRewardModel(remoteConfig.DownloadRewardModelStr);
        }
        Singleton<SwitchersManager>.Instance.Init();
        Singleton<RewardAdsManager>.Instance.Init();
        Singleton<InterstitialAdsManager>.Instance.Init();
        // Made now, the platform helper sets up the store's catalogue (PurchaseManager.InitIap).
        _ = PlatfromHelper.Instance;
        Singleton<UserDataManager>.Instance.UserOpenGameTimes += 1;

        SwitchGameState(EGameState.GS_Start);
        new SpecialOfferController().CheckShow();

        // The game service answers with the user id (signUpCallback); the game server's requests carry it.
        Singleton<AndroidHelper>.Instance.init();
        Singleton<AndroidHelper>.Instance.signUp();
        while (string.IsNullOrEmpty(Singleton<UserDataManager>.Instance.GetUserId()))
        {
            yield return null;
        }
        Singleton<AdventureEventManager>.Instance.QueryEvent();
    }

    private void AddGameState(IGameState gameState)
    {
        mGameStates[gameState.GetGameState()] = gameState;
    }

    /// <summary>
    /// Leaves the current state (Exit) and enters the given one (Enter).
    /// </summary>
    public void SwitchGameState(EGameState eGameState)
    {
        IGameState nextState;
        if (!mGameStates.TryGetValue(eGameState, out nextState))
        {
            Debug.LogError("GameManager: no game state " + eGameState);
            return;
        }
        if (mCurrentState != null)
        {
            mCurrentState.Exit();
        }
        mCurrentState = nextState;
        mCurrentState.Enter();
    }

    private void Update()
    {
        if (mCurrentState != null)
        {
            mCurrentState.Update(Time.deltaTime);
        }
    }

    private void FixedUpdate()
    {
        if (mCurrentState != null)
        {
            mCurrentState.FixedUpdate(Time.fixedDeltaTime);
        }
    }

    /// <summary>
    /// The phone sends the game to the background (true) or brings it back (false).
    /// </summary>
    private void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            Singleton<UserDataManager>.Instance.OnApplicationPause();
            // The money earned since the main screen's last per-second save.
            Singleton<UserDataManager>.Instance.SaveMoney();
            // The offline earnings on the next start count from here.
            Singleton<UserDataManager>.Instance.SaveUserExitTime();
            Singleton<DownloadRewardManager>.Instance.ApplicationPause();
        }
        else
        {
            Singleton<UserDataManager>.Instance.OnApplicationFocus();
            Singleton<DownloadRewardManager>.Instance.ApplicationResume();
            if (mCurrentState != null && mCurrentState.GetGameState() == EGameState.GS_Start)
            {
                OfflineUtil.IsShouldShowWelcomePanel();
            }
        }
    }

    /// <summary>
    /// The game service's plugin answers the sign-up here with the user id (UnitySendMessage); the game
    /// keeps it and tells the main screen.
    /// </summary>
    private void signUpCallback(string userId)
    {
        Singleton<UserDataManager>.Instance.SetUserId(userId);
        PureMVC.Patterns.Facade.Instance.SendNotification(NotifyConst.CMD_SIGNUP_CALLBACK);
    }

    /// <summary>
    /// AppLovin sends its events to this object (AppLovinAds.RegisterGameobject); the ad managers hand
    /// them to their ads.
    /// </summary>
    private void onAppLovinEventReceived(string ev)
    {
        Singleton<RewardAdsManager>.Instance.SendMsg(ev);
        Singleton<InterstitialAdsManager>.Instance.SendMsg(ev);
    }
}
