/*
 * Builds the daily-offer window from a DailyBuyViewModel. LoadData first fills the shared
 * countdown and diamond label, then lets a subclass style the rest, then spawns one item prefab
 * per inner item under the package area. The countdown is the time left until the next local
 * midnight, shown as text and as the fill of both a sprite and a texture. RefreshTimeUI recomputes
 * it and needs LoadData to have run first, because it writes to widgets that LoadCommonUI looks
 * up. Every widget is found by name in the map passed to the constructor, so a missing name throws
 * KeyNotFoundException.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public abstract class BaseDailyBuyUI
{

    private const string DAILY_BUY_ITEM_PATH = "item/Daily_Buy_Item";

    /// <summary>
    /// Seconds in one day (86400), the denominator for both fill amounts; for example, 6 hours left
    /// gives 21600 / 86400 = 0.25.
    /// </summary>
    private const long TOTAL_TIME = 24 * 60 * 60;

    private UILabel _EndTimeLabel;
    private UISprite _TimeSlider;
    private UITexture _TimeTexure;
    private GameObject _InnerRootView;
    protected Dictionary<string, GameObject> allObjects;
    TimeSpan leftTime;
    private double mCurrentTime;
    private DailyBuyViewModel dailyBuyViewModel;
    public BaseDailyBuyUI(Dictionary<string, GameObject> allObjects)
    {
        this.allObjects = allObjects;
    }

    public void LoadData(DailyBuyViewModel viewModel)
    {
        dailyBuyViewModel = viewModel;
        // The common UI must load before the subclass hook, because every subclass reads the
        // length of diamond_awards_label's text, which LoadCommonUI sets.
        LoadCommonUI();
        LoadStylishUI(dailyBuyViewModel);


        _InnerRootView = allObjects["package_description"];

        // Items are spawned only for counts of 1, 2 or 3. An empty list, or one with more than
        // three items, leaves the package area with no items. Each layout fans its items with
        // fixed local positions and z-rotations; for example, two items tilt +10 and -12 degrees.
        int count = dailyBuyViewModel.innerItems.Count;

        if (count == 1)
        {
            // NGUITools.AddChild instantiates the loaded prefab as a child of the package root,
            // and the lines below then override its placement.
            GameObject itemObj = NGUITools.AddChild(_InnerRootView.gameObject, ResourceUtils.LoadPrefabs(DAILY_BUY_ITEM_PATH, false));
            itemObj.transform.localPosition = new Vector3(0, 172, 0);
            itemObj.transform.rotation = Quaternion.identity;
            LoadInnerData(itemObj, dailyBuyViewModel.innerItems[0]);
        }

        if (count == 2)
        {
            GameObject itemObj = NGUITools.AddChild(_InnerRootView.gameObject, ResourceUtils.LoadPrefabs(DAILY_BUY_ITEM_PATH, false));
            itemObj.transform.localPosition = new Vector3(-115, 150, 0);
            itemObj.transform.rotation = Quaternion.Euler(0, 0, 10);
            LoadInnerData(itemObj, dailyBuyViewModel.innerItems[0]);

            GameObject itemObj2 = NGUITools.AddChild(_InnerRootView.gameObject, ResourceUtils.LoadPrefabs(DAILY_BUY_ITEM_PATH, false));
            itemObj2.transform.localPosition = new Vector3(108, 150, 0);
            itemObj2.transform.rotation = Quaternion.Euler(0, 0, -12);
            LoadInnerData(itemObj2, dailyBuyViewModel.innerItems[1]);
        }

        if (count == 3)
        {
            GameObject itemObj = NGUITools.AddChild(_InnerRootView.gameObject, ResourceUtils.LoadPrefabs(DAILY_BUY_ITEM_PATH, false));
            itemObj.transform.localPosition = new Vector3(-170, 132, 0);
            itemObj.transform.rotation = Quaternion.Euler(0, 0, 30);
            LoadInnerData(itemObj, dailyBuyViewModel.innerItems[0]);

            GameObject itemObj2 = NGUITools.AddChild(_InnerRootView.gameObject, ResourceUtils.LoadPrefabs(DAILY_BUY_ITEM_PATH, false));
            itemObj2.transform.localPosition = new Vector3(5, 172, 0);
            itemObj2.transform.rotation = Quaternion.identity;
            LoadInnerData(itemObj2, dailyBuyViewModel.innerItems[1]);

            GameObject itemObj3 = NGUITools.AddChild(_InnerRootView.gameObject, ResourceUtils.LoadPrefabs(DAILY_BUY_ITEM_PATH, false));
            itemObj3.transform.localPosition = new Vector3(180, 135, 0);
            itemObj3.transform.rotation = Quaternion.Euler(0, 0, -27);
            LoadInnerData(itemObj3, dailyBuyViewModel.innerItems[2]);
        }

    }

    /// <summary>
    /// Expects the item prefab to have children named "icon" (UISprite) and "name_label" (UILabel).
    /// Copies the item's atlas, sprite name, pixel size and description onto them.
    /// </summary>
    private void LoadInnerData(GameObject itemObj, DailyBuyViewModel.InnerItemModel innerItem)
    {
        UISprite icon = itemObj.transform.Find("icon").gameObject.GetComponent<UISprite>();
        UILabel name_label = itemObj.transform.Find("name_label").gameObject.GetComponent<UILabel>();
        icon.atlas = innerItem.Atlas;
        icon.spriteName = innerItem.SpriteName;
        icon.width = innerItem.SpriteWidth;
        icon.height = innerItem.SpriteHeight;
        name_label.text = innerItem.Describe;
    }

    private void LoadCommonUI()
    {
        _EndTimeLabel = allObjects["limit_time_label"].GetComponent<UILabel>();
        // DateTime.Today.AddDays(1) is the next local midnight. At 18:00, leftTime is 6 h, the
        // text reads "06 h 00 min 00 sec", and both fills are 0.25.
        leftTime = DateTime.Today.AddDays(1) - DateTime.Now;
        mCurrentTime = Time.time;
        _EndTimeLabel.text = GetRemainTimeString(leftTime);

        UILabel diamond_awards_label = GetUILabelByName("diamond_awards_label");
        // Text is "x" plus the count, e.g. "x500". Its length (4 for three digits, 5 for four)
        // decides where the subclasses place the diamond picture.
        diamond_awards_label.text = "x" + dailyBuyViewModel.diamondCount.ToString();


        _TimeSlider = allObjects["TimeSlider"].GetComponent<UISprite>();
        _TimeSlider.fillAmount = (float)leftTime.TotalSeconds / TOTAL_TIME;

        _TimeTexure = allObjects["TimeTexture"].GetComponent<UITexture>();
        _TimeTexure.fillAmount = (float)leftTime.TotalSeconds / TOTAL_TIME;

    }

    protected UILabel GetUILabelByName(string name)
    {
        return allObjects[name].GetComponent<UILabel>();
    }

    /// <summary>
    /// Driven by the mediator's refresh notifications. It recomputes from the wall clock each time
    /// instead of counting down, so missed calls cause no drift.
    /// </summary>
    public void RefreshTimeUI()
    {
        leftTime = DateTime.Today.AddDays(1) - DateTime.Now;
        _EndTimeLabel.text = GetRemainTimeString(leftTime);
        _TimeSlider.fillAmount = (float)leftTime.TotalSeconds / TOTAL_TIME;
        _TimeTexure.fillAmount = (float)leftTime.TotalSeconds / TOTAL_TIME;
    }

    /// <summary>
    /// Hook that fills the style-specific labels and toggles. It runs after LoadCommonUI, so the
    /// diamond label text is already set when it executes.
    /// </summary>
    protected abstract void LoadStylishUI(DailyBuyViewModel viewModel);

    /// <summary>
    /// D2 pads each part to two digits; 5 h 3 min 9 s reads "05 h 03 min 09 sec".
    /// </summary>
    private string GetRemainTimeString(TimeSpan _time)
    {
        return string.Format("{0:D2} h {1:D2} min {2:D2} sec", _time.Hours, _time.Minutes, _time.Seconds);
    }
}

/// <summary>
/// Offer content type codes, display texts, sprite names and an atlas name. FORMAT_EXTRA and
/// TEXT_CASH_BOOST are format strings that take one argument.
/// </summary>
public class DailyBuyConst
{
    public const string FORMAT_EXTRA = "{0}";
    public const int TYPE_CASH_INSTANT = 1;
    public const int TYPE_CASH_BOOST = 2;
    public const int TYPE_EXTRA_SUNGLASS = 3;
    public const int TYPE_EXTRA_BIRD = 4;

    public const string TEXT_CASH_BOOST = "x{0} Boost";
    public const string TEXT_EXTRA_SUNGLASS = "Sunglasses";
    public const string TEXT_EXTRA_BIRD = "Twt Bird";

    public const string SPRITE_CASH_INSTANT = "Skip_0";
    public const string SPRITE_CASH_BOOST = "Shop_Icon_0";
    public const string SPRITE_EXTRA_SUNGLASS = "Glasses";
    public const string SPRITE_EXTRA_BIRD = "Twi";

    public const string ATLAS_EXTRA_SUNGLASS = "ShopAtlas";
}
