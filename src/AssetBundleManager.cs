using System.Collections;
using UnityEngine;

/// <summary>
/// Loads the content of the adventure event level, which Unity ships as one asset bundle per event:
/// its atlas, its background and its configuration tables. Here a bundle is the folder
/// Resources/bundles/event_&lt;id&gt;/ (id = the decoration id of the event, see
/// AdventureEventManager.CurrentEventId), holding the same CSV tables a normal level keeps under
/// data/&lt;level&gt;/. LevelManager loads it before switching to the event scene and disposes of it
/// when it switches to a normal level.
/// </summary>
public class AssetBundleManager : Singleton<AssetBundleManager>
{
    private const string EVENT_BUNDLE_PATH = "bundles/event_";

    private EventBundleModel mEventBundleModel;

    public AssetBundleManager()
    {

    }

    /// <summary>
    /// The loaded event bundle; null until LoadEventBundle has finished, and after Dispose.
    /// </summary>
    public EventBundleModel EventBundleModel
    {
        get { return mEventBundleModel; }
    }

    /// <summary>
    /// Loads the bundle of the event, taking a frame as a bundle load does; run it in a coroutine
    /// (yield return). A bundle already loaded for the same event is kept.
    /// </summary>
    public IEnumerator LoadEventBundle(int eventLevelId)
    {
        if (mEventBundleModel != null && mEventBundleModel.EventLevelId == eventLevelId)
        {
            yield break;
        }
        Dispose();

        yield return null;

        EventBundleModel model = new EventBundleModel(eventLevelId, EVENT_BUNDLE_PATH + eventLevelId);
        if (model.ProductConfigAsset == null)
        {
            Debug.LogError("Event bundle " + eventLevelId + " not found at Resources/" + model.BundlePath);
        }
        mEventBundleModel = model;
    }

    /// <summary>
    /// Unloads the event bundle, if one is loaded.
    /// </summary>
    public void Dispose()
    {
        mEventBundleModel = null;
    }
}
