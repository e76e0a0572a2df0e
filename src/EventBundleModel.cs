using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What one event bundle holds (see AssetBundleManager): the event atlas (sprites named
/// Level_Event/&lt;name&gt;), the main screen background, and the event level's tables in the normal
/// levels' CSV formats: taptap (products), manager, upgrade, upgrade_angel, archieve/&lt;business
/// id&gt; (all for id 99) and milestone/&lt;name&gt;. The four main tables, the atlas and the background
/// are loaded with the bundle; achievement and milestone tables when first asked for. A table the
/// bundle lacks is null.
/// </summary>
public class EventBundleModel
{
    private const int ALL_BUSINESS_ID = 99;

    private readonly Dictionary<int, TextAsset> mAchievementAssets = new Dictionary<int, TextAsset>();
    private readonly Dictionary<string, TextAsset> mMilestoneAssets = new Dictionary<string, TextAsset>();

    public EventBundleModel(int eventLevelId, string bundlePath)
    {
        EventLevelId = eventLevelId;
        BundlePath = bundlePath;

        EventAtlas = Resources.Load<UIAtlas>(bundlePath + "/EventAtlas");
        EventBackground = Resources.Load<Material>(bundlePath + "/EventBackground");
        ProductConfigAsset = Resources.Load<TextAsset>(bundlePath + "/taptap");
        ManagerConfigAsset = Resources.Load<TextAsset>(bundlePath + "/manager");
        UpgradeConfigAsset = Resources.Load<TextAsset>(bundlePath + "/upgrade");
        UpgradeAngelConfigAsset = Resources.Load<TextAsset>(bundlePath + "/upgrade_angel");
    }

    public int EventLevelId { get; private set; }

    /// <summary>
    /// The bundle's folder under Resources.
    /// </summary>
    public string BundlePath { get; private set; }

    public UIAtlas EventAtlas { get; private set; }

    public Material EventBackground { get; private set; }

    public TextAsset ProductConfigAsset { get; private set; }

    public TextAsset ManagerConfigAsset { get; private set; }

    public TextAsset UpgradeConfigAsset { get; private set; }

    public TextAsset UpgradeAngelConfigAsset { get; private set; }

    /// <summary>
    /// The achievements of one business (1..10), or of all businesses (99).
    /// </summary>
    public TextAsset ProductAchievementTextAsset(int id)
    {
        TextAsset asset;
        if (!mAchievementAssets.TryGetValue(id, out asset))
        {
            string name = id == ALL_BUSINESS_ID ? "all" : id.ToString();
            asset = Resources.Load<TextAsset>(BundlePath + "/archieve/" + name);
            mAchievementAssets[id] = asset;
        }
        return asset;
    }

    /// <summary>
    /// One milestone table: everything, expand, freebonus, skip, angel, claim or revenue.
    /// </summary>
    public TextAsset MilestoneTextAsset(string name)
    {
        TextAsset asset;
        if (!mMilestoneAssets.TryGetValue(name, out asset))
        {
            asset = Resources.Load<TextAsset>(BundlePath + "/milestone/" + name);
            mMilestoneAssets[name] = asset;
        }
        return asset;
    }
}
