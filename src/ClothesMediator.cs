/*
 * Builds the wardrobe window, with a scrolling table of owned outfits, a table of earned badges,
 * and a figure sprite dressed in the current outfit. InitData parses the owned badge and cloth
 * name lists from JSON strings in CommonNativaDataManager. InitView then fills the cloth table and
 * the badge table, dresses the figure and sets its width by level. Each cloth item is named after
 * its suit so a click maps back to that suit, and the chosen suit is stored in CurrentUserCloth,
 * which ChangeCloth and ResetSpriteWidth read. Changing outfits works only on level 1.
 */
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using LitJson;
using UnityEngine;

    public class ClothesMediator : WindowMediator
	{
		public new const string NAME = "ClothesMediator";

        private GameObject _MonoView;
        /// <summary>
        /// Owned badge and suit names, parsed in InitData; each stays an empty list when its stored
        /// string is null or empty.
        /// </summary>
        private List<string> badgeList;
        private List<string> clothList;
        private UISprite _ClosetPeople;
        private UITable _ClothTable;
        private UITable _BadgetTable;
        private UIScrollView _clothScrollView;
        private UIScrollView _badgetScrollView;
        Dictionary<string,GameObject> allObjects;
        /// <summary>
        /// Filled by BadgeUtil.GetBageName through ref and overwritten for every badge.
        /// </summary>
        private string badgesStr = string.Empty;
        private string starStr = string.Empty;

        public ClothesMediator() : base(NAME)
		{
			
		}

		public override void OnRegister()
		{
            var view = ShowCommonWindow(WindowID.WindowID_Clothes, "ClothesPanel");
			this._MonoView = view.gameObject;
			this.ViewComponent = this._MonoView;

              allObjects = GameUIUtils.CollectAllGameObjects(this._MonoView);

              InitData();
              InitView();
		}

        private void InitData()
        {
            badgeList = new List<string>();
            // A null or empty stored string leaves the empty list, so the loops in LoadBadgeIcon
            // and LoadClothIcon find no entries.
            if (null != Singleton<CommonNativaDataManager>.Instance.UserBadgeList && !string.IsNullOrEmpty(Singleton<CommonNativaDataManager>.Instance.UserBadgeList))
            {
                badgeList = JsonMapper.ToObject<List<string>>(Singleton<CommonNativaDataManager>.Instance.UserBadgeList);
            }
            clothList = new List<string>();
            if (null != Singleton<CommonNativaDataManager>.Instance.UserClothList && !string.IsNullOrEmpty(Singleton<CommonNativaDataManager>.Instance.UserClothList))
            {
                clothList = JsonMapper.ToObject<List<string>>(Singleton<CommonNativaDataManager>.Instance.UserClothList);
            }
        }
		
		private void InitView()
		{
            GameObject backBtn = allObjects["backwards"];
            UIEventListener.Get(backBtn).onClick = CloseClothView;
           
            _ClosetPeople = allObjects["closet_people"].GetComponent<UISprite>();
            _ClothTable = allObjects["ClothTable"].GetComponent<UITable>();
            _BadgetTable = allObjects["BadgeTable"].GetComponent<UITable>();
            _clothScrollView = allObjects["ClothScrollView"].GetComponent<UIScrollView>();
            _badgetScrollView = allObjects["BadgeScrollView"].GetComponent<UIScrollView>();
            
            // Items are built before ChangeCloth runs, and the level widths below are applied
            // after it, so on levels 2, 3 and event they override the width that ResetSpriteWidth
            // set.
            LoadClothIcon();
            LoadBadgeIcon();
            ChangeCloth();

            int curLevel = LevelManager.Instance.GetCurrentLevel();
            if (curLevel == LevelManager.LevelId.level_1)
            {
                ResetSpriteWidth();
            }
            else if (curLevel == LevelManager.LevelId.level_2)
            {
                _ClosetPeople.width = 258;
            }
            else if (curLevel == LevelManager.LevelId.level_3)
            {
                _ClosetPeople.width = 162;
            }
            else if (curLevel == LevelManager.LevelId.level_event)
            {
                _ClosetPeople.width = 545;
            }
		}

        /// <summary>
        /// 加载已获得的大头像
        /// </summary>
        private void LoadBadgeIcon()
        {
            // Each badge becomes a horn item named after the badge string, with icon and star
            // sprites taken from BadgeUtil and the text label hidden.
            if (null != badgeList && badgeList.Count != 0)
            {
                foreach (string badgeProgress in badgeList)
                {
                    GameObject badgeObj = NGUITools.AddChild(_BadgetTable.gameObject,ResourceUtils.LoadPrefabs("item/horn", false));
                    badgeObj.name = badgeProgress;
                    var _Objects = GameUIUtils.CollectAllGameObjects(badgeObj);

                    badgeObj.GetComponent<UIDragScrollView>().scrollView = _badgetScrollView;
                    UISprite headIcon = _Objects["horn_icon"].GetComponent<UISprite>();
                    UISprite starIcon = _Objects["star"].GetComponent<UISprite>();
                    GameObject labelObj = _Objects["Label"];

                    BadgeUtil.GetBageName(badgeProgress, ref badgesStr, ref starStr);
                    headIcon.spriteName = badgesStr;
                    starIcon.spriteName = starStr;

                    headIcon.gameObject.SetActive(true);
                    starIcon.gameObject.SetActive(true);
                    labelObj.SetActive(false);
                }
            }
            // One more horn item is always appended, left as the prefab made it, even when there
            // are no badges.
            NGUITools.AddChild(_BadgetTable.gameObject, ResourceUtils.LoadPrefabs("item/horn", false));
        }

        /// <summary>
        /// 加载已获得的衣服
        /// </summary>
        private void LoadClothIcon()
        {
            UIAtlas atlas = ResourceUtils.GetAtlas("RewardAtlas", false);
            string currentCloth = Singleton<CommonNativaDataManager>.Instance.CurrentUserCloth;

            List<DecorationModel> disList = Singleton<ModelManager>.Instance.GetDecorationModel;
            // Walks the decoration models in model order and creates an item only for suits
            // present in clothList, so the table follows model order rather than ownership order.
            for (int i = 0; i < disList.Count; i++) {
                if (clothList.Contains (disList [i].suit_name)) {
                    GameObject clothObj = NGUITools.AddChild( _ClothTable.gameObject ,ResourceUtils.LoadPrefabs("item/cloth", false));
                    // The item name is the suit name; ChangePeopleCloth reads it back from the
                    // clicked icon's parent.
                    clothObj.name = disList [i].suit_name;
                    UIDragScrollView dragView = clothObj.GetComponent<UIDragScrollView>();
                    dragView.scrollView = _clothScrollView;
                    var _objects = GameUIUtils.CollectAllGameObjects(clothObj);
                    // Both the item and its icon get the scroll view, so dragging on either one
                    // scrolls the table.
                    _objects["cloth_icon"].GetComponent<UIDragScrollView>().scrollView = _clothScrollView;
                    GameObject clothHook = _objects ["cloth_hook"];
                    UISprite clothIcon = _objects ["cloth_icon"].GetComponent<UISprite>();
                    clothIcon.atlas = atlas;
                    clothIcon.width = 98;
                    clothIcon.height = 98;
                    clothIcon.spriteName = disList [i].suit_sprite_name;
                    // += adds this handler alongside any already attached to the icon.
                    UIEventListener.Get (clothIcon.gameObject).onClick += ChangePeopleCloth;
                    // The hook marks the suit matching CurrentUserCloth; with no current cloth,
                    // all hooks are off.
                    if (!string.IsNullOrEmpty (currentCloth) && currentCloth.Equals (disList [i].suit_name)) {
                        clothHook.SetActive (true);
                    } else {
                        clothHook.SetActive (false);
                    }
                }
            }
            // The plus item is appended last, then Reposition lays out the table and ResetPosition
            // moves the scroll view back to its start.
            LoadExtraEmptyClothIcon();
            _ClothTable.Reposition();
            allObjects["ClothScrollView"].GetComponent<UIScrollView>().ResetPosition();
        }

        /// <summary>
        /// 加载‘+’icon
        /// </summary>
        private void LoadExtraEmptyClothIcon()
        {
            // Builds the trailing plus item from the same cloth prefab but with another atlas and
            // a smaller icon; it gets no click handler.
            UIAtlas atlas = ResourceUtils.GetAtlas("Clothes", true);

            GameObject clothObj = NGUITools.AddChild(_ClothTable.gameObject, ResourceUtils.LoadPrefabs("item/cloth", false));

            var _objects = GameUIUtils.CollectAllGameObjects(clothObj);

            UISprite clothIcon = _objects["cloth_icon"].GetComponent<UISprite>();
            _objects["cloth_icon"].GetComponent<UIDragScrollView>().scrollView = _clothScrollView;
            clothIcon.atlas = atlas;
            clothIcon.spriteName = "Career_Suits_Icon";
            clothIcon.width = 86;
            clothIcon.height = 62;
            clothObj.GetComponent<UIDragScrollView>().scrollView = _clothScrollView;
        }

        private void ResetSpriteWidth()
        {
            string currentCloth = Singleton<CommonNativaDataManager>.Instance.CurrentUserCloth;
            List<DecorationModel> disList = Singleton<ModelManager>.Instance.GetDecorationModel;
            // Width depends on where the current suit sits in the model list: index 1 gives 350,
            // index 2 or later gives 545, and index 0 or no match gives 174. The list needs at
            // least two entries.
            if (disList[1].suit_name == currentCloth)
            {
                _ClosetPeople.width = 350;
            }
            else
            {
                for (int i = 2; i < disList.Count; i++)
                {
                    if (disList[i].suit_name == currentCloth)
                    {
                        _ClosetPeople.width = 545;
                        return;
                    }
                }
                _ClosetPeople.width = 174;
            }
        }

        /// <summary>
        /// 首次进入新手关卡 使用装扮
        /// </summary>
	    private void ChangeCloth()
        {
            // On a first visit to level 1 with ChangeuserCloth set, music_dress is stored as the
            // current suit and the flag is cleared, so the branch below then dresses the figure in
            // it.
            if (LevelManager.Instance.IsLevel_1() && Singleton<CommonNativaDataManager>.Instance.ChangeuserCloth)
            {
                Singleton<ResourceHelper>.Instance.SetSpriteByLevel(ref _ClosetPeople, "Career_People_cloth");
                Singleton<CommonNativaDataManager>.Instance.CurrentUserCloth = "music_dress";
                Singleton<CommonNativaDataManager>.Instance.ChangeuserCloth = false;
            }
            // On level 1 with a current suit, the figure sprite comes from
            // SuitUtils.GetDressedSuitName; otherwise the plain figure sprite is used.
            if (LevelManager.Instance.IsLevel_1() && !string.IsNullOrEmpty(Singleton<CommonNativaDataManager>.Instance.CurrentUserCloth))
            {
                string currentCloth = Singleton<CommonNativaDataManager>.Instance.CurrentUserCloth;
                Singleton<ResourceHelper>.Instance.SetSpriteByLevel(ref _ClosetPeople, SuitUtils.GetDressedSuitName(currentCloth));
            }
            else
            {
                Singleton<ResourceHelper>.Instance.SetSpriteByLevel(ref _ClosetPeople, "Career_People");
            }
            ResetSpriteWidth();
        }

        /// <summary>
        /// Linear search by suit name; returns the first match or null.
        /// </summary>
        private DecorationModel GetDecorationModelByName(string name) {
            List<DecorationModel> disList = Singleton<ModelManager>.Instance.GetDecorationModel;	
            for (int i = 0; i < disList.Count; i++) {
                if (disList [i].suit_name == name) {
                    return disList [i];		
                }	
            }	
            return null;
        }

        private void ChangePeopleCloth(GameObject obj) {	
            // Outside level 1, clicks do nothing, not even the click sound.
            if (!LevelManager.Instance.IsLevel_1())return;	
            Singleton<SoundManager>.Instance.playButtonClip();	
            string clothName = obj.transform.parent.gameObject.name;	
            Singleton<CommonNativaDataManager>.Instance.CurrentUserCloth = clothName;	
            // Every child of the cloth table is scanned, including the plus item, and only the
            // child whose name equals the clicked suit keeps its hook on.
            int childCount = _ClothTable.gameObject.transform.childCount;	
            for (int i = 0; i < childCount; i++) {	
                GameObject childObj = _ClothTable.gameObject.transform.GetChild(i).gameObject;	
                var _objects = GameUIUtils.CollectAllGameObjects(childObj);	
                if (childObj.name.Equals(clothName)) {	
                    _objects["cloth_hook"].SetActive(true);	
                } else {	
                    _objects["cloth_hook"].SetActive(false);	
                }	
            }	
            ChangeCloth();	
        }	

		/// <summary>
		/// 关闭装扮界面
		/// </summary>
		private void CloseClothView(GameObject obj)
        {
			Singleton<SoundManager> .Instance.playButtonClip();
            GameUIUtils.OnCloseWindow(WindowID.WindowID_Clothes);
		}
	}
