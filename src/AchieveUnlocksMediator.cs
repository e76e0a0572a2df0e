/*
 * Shows a window announcing a newly unlocked product. The window displays an earnings and
 * play-time summary together with a randomized rank. On registration it builds the view, finds its
 * controls by name and lays out a figure sprite and a product icon according to the current level.
 * It also takes a snapshot of the player's total time and money. When the unlock notification
 * arrives with a product index, it sets the product icon and fills in the message text. Clicking
 * the background closes the window.
 */
using System.Collections.Generic;
using UnityEngine;

public class AchieveUnlocksMediator : WindowMediator
{    
     //当前窗口名
     public new const string NAME= "AchieveUnlocksMediator";

     GameObject _MonoView;

     /// <summary>
     /// Maps object names to the objects in the window's hierarchy and is filled in OnRegister.
     /// Every control is looked up here by name, so a name missing from the prefab throws
     /// KeyNotFoundException.
     /// </summary>
     Dictionary<string, GameObject> allObjects;

     UILabel mRank;

     /// <summary>
     /// Holds the formatted play time and total money, taken once at registration. The message
     /// built in HandleNotification uses these snapshots, not the live values.
     /// </summary>
     string mTime;
     string mEarned;

     public AchieveUnlocksMediator():base(AchieveUnlocksMediator.NAME)
     {

     }

     public override void OnRegister()
     {
        WindowBridgeView bridgeView = ShowCommonWindow(WindowID.WindowID_AchieveUnlocks , "achieve_unlocks_pannel");
        _MonoView = bridgeView.gameObject;
        base.ViewComponent = _MonoView;
        // The lookup must be built before BindControl runs, because BindControl finds every
        // control through it.
        allObjects = GameUIUtils.CollectAllGameObjects(_MonoView);
        BindControl();
        InitControl();
     }

     private void BindControl()
     {
         mRank = allObjects["achieve_unlocks_label"].GetComponent<UILabel>();
         GameObject  backgroundObj = allObjects["bg"];
         UIEventListener.Get(backgroundObj).onClick = CloseWindows;

     UISprite People_sprite = allObjects["People_sprite"].GetComponent<UISprite>();
     GameObject productIcon = allObjects["product_icon"];


Singleton<ResourceHelper>.Instance.SetSpriteByLevel(ref People_sprite, "Unlocks_people");

        int level = LevelManager.Instance.GetCurrentLevel();


        // The figure size and icon offset are fixed for each level. For example, level 2 gives a
        // 286x384 figure with the icon at (-5,-54,0). Any level other than 1 to 3 keeps the sizes
        // and positions from the prefab.
        if (level == 1)
        {
            People_sprite.width = 292;
            People_sprite.height = 338;
            productIcon.transform.localPosition = new Vector3(-5, -76, 0);
        }
        else if (level == 2)
        {
            People_sprite.width = 286;
            People_sprite.height = 384;
            productIcon.transform.localPosition = new Vector3(-5, -54, 0);
        }
        else if (level == 3)
        {
            People_sprite.width = 286;
            People_sprite.height = 384;
            productIcon.transform.localPosition = new Vector3(-93, 0, 0);
        }
       
       
     }
     private void InitControl()
     {
         mTime = TimeUtils.GetTimeFormat(Singleton<UserDataManager>.Instance.GetUserTotalTime());
         mEarned = Singleton<UserDataManager>.Instance.GetTotalMoney().ToStringNumberTotal();
     }

     public override IEnumerable<string> ListNotificationInterests
     {

         get
         {
             return new List<string>() { 
                 NotifyConst.CMD_POST_ACHIEVE_UNLOCKS
             };
         }

     }

     public override void HandleNotification(PureMVC.Interfaces.INotification notification)
     {
         switch (notification.Name)
         {
             case NotifyConst.CMD_POST_ACHIEVE_UNLOCKS:
                 // The notification body is a zero-based product index. It indexes mainList
                 // directly and is increased by one to pick the icon sprite, so index 0 shows
                 // group_1.
                 int index = (int)notification.Body;
                 UISprite productIcon = allObjects["product_icon"].GetComponent<UISprite>();
                 UserProductModel[] mProductList = Singleton<UserDataManager>.Instance.UserData.mainList;
                  Singleton<ResourceHelper>.Instance.SetSpriteByLevel(ref productIcon, "group_" + (index + 1));

                 // The bracketed hex codes are NGUI color tags, and [-] returns to the previous
                 // color. The rank is rolled again every time this notification arrives.
                 mRank.text = "[572C0C]Earned [168B00]" + mEarned + "[-] with [168B00]" + mTime +
                     "[-],\r\nand ranked at [168B00]NO." + GetRank(mProductList[index]).ToString() + "[-]\r\nHurry Up! Earn Money Faster!\r\nRank higher to prove you're the smaetest businessman! ";

                 break;

         }
     }
     
     /// <summary>
     /// The rank is a base number for each product ID plus Random.Range(0, 200), which for ints
     /// returns 0 to 199. For example, ID 7 gives 2542 to 2741. IDs other than 5 to 10 give 0.
     /// </summary>
     private int GetRank(UserProductModel productModel)
     {
         int rank = 0;
         switch (productModel.ID)
         {
             case 5:
                 rank = 3557 + UnityEngine.Random.Range(0, 200);
                 break;
             case 6:
                 rank = 2228 + UnityEngine.Random.Range(0, 200);
                 break;
             case 7:
                 rank = 2542 + UnityEngine.Random.Range(0, 200);
                 break;
             case 8:
                 rank = 1953 + UnityEngine.Random.Range(0, 200);
                 break;
             case 9:
                 rank = 1539 + UnityEngine.Random.Range(0, 200);
                 break;
             case 10:
                 rank = 1027 + UnityEngine.Random.Range(0, 200);
                 break;
         }

         return rank;
     }

     private void CloseWindows(GameObject obj)
     {
         Singleton<SoundManager>.Instance.playButtonClip();
         GameUIUtils.OnCloseWindow(WindowID.WindowID_AchieveUnlocks);
     }
}
