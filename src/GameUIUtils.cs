/*
 * Provides helpers for the window system. Opening a window creates its WindowMediator class by
 * name from UIResourceDefine.windowKeyClass and registers it with the facade. Closing hides the
 * window, playing its reverse scale tween when one exists, then removes the mediator. Other
 * helpers walk a GameObject hierarchy to index objects by name or gather UILabel components, query
 * window state, and parse hex colour strings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class GameUIUtils
{
    private const string WINDOW_SCALE = "WindowScale";

    public static Dictionary<string, GameObject> CollectAllGameObjects(GameObject rootGameObject)
    {
        Dictionary<string, GameObject> objectMap = new Dictionary<string, GameObject>();
        CollectAllGameObject(objectMap, rootGameObject);
        return objectMap;
    }

    public static void CollectAllGameObject(Dictionary<string, GameObject> objectMap, GameObject gameObject)
    {
        // Names need not be unique; an object visited later in depth-first order replaces an
        // earlier one with the same name.
        if (objectMap.ContainsKey(gameObject.name)) {
            objectMap[gameObject.name] = gameObject;
        } else {
            objectMap.Add(gameObject.name, gameObject);
        }

        for (int i = 0; i < gameObject.transform.childCount; i++) {
            CollectAllGameObject(objectMap, gameObject.transform.GetChild(i).gameObject);
        }
    }

    public static List<UILabel> CollectAllUILabel(GameObject rootGameObject) {
        List<UILabel> labelList = new List<UILabel>();
        CollectAllUILabel(labelList, rootGameObject);
        return labelList;
    }

    public static void CollectAllUILabel(List<UILabel> list, GameObject gameObject) {
        // Collects depth-first, so a parent's label comes before its children's labels.
        if (gameObject.GetComponent<UILabel>() != null) {
            list.Add(gameObject.GetComponent<UILabel>());
        }
        for (int i = 0; i < gameObject.transform.childCount; i++) {
            CollectAllUILabel(list, gameObject.transform.GetChild(i).gameObject);
        }   
    }

    /// <summary>
    /// 显示窗口.
    /// </summary>
    /// <param name="id">窗口ID.</param>
    public static void OnShowWindow(WindowID id)
    {
        // The indexer throws for an id missing from the map. The named class must derive from
        // WindowMediator and have a public parameterless constructor, because Activator builds it.
        string windowClass = UIResourceDefine.windowKeyClass[id];
        Type type = Type.GetType(windowClass);
        WindowMediator mediator = (WindowMediator)Activator.CreateInstance(type);
        // Registering calls the mediator's OnRegister; for WelcomeMediator, that is where the
        // window is built and shown.
        Facade.Instance.RegisterMediator(mediator);

        Singleton<UserDataManager>.Instance.SavePlayPrefsData();
    }

    /// <summary>
    /// 关闭窗口.
    /// </summary>
    public static void OnCloseWindow(WindowID id)
    {
        // Unknown ids are ignored here, unlike in OnShowWindow and OnHideWindow.
        if (!UIResourceDefine.windowKeyClass.ContainsKey(id)) {
            return;
        }
		
        string windowClass = UIResourceDefine.windowKeyClass[id];

        // Only a shown window is closed, but the mediator is removed in either case.
        if (UICenterMasterManager.Instance.IsShow(id)) {
            CloseWindow(id);
        }

        if (Facade.Instance.HasMediator(windowClass)) {
            Facade.Instance.RemoveMediator(windowClass);
        }
    }

    private static void CloseWindow(WindowID id)
    {
        UIWindowBase windowBase = UICenterMasterManager.Instance.GetGameWindow(id);
        Dictionary<string, GameObject> map = CollectAllGameObjects(windowBase.gameObject);
        // A window with an object named WindowScale plays that object's TweenScale backwards and
        // closes after the tween duration; other windows close at once.
        if (map.ContainsKey(WINDOW_SCALE))
        {
            GameObject tweenObj = map[WINDOW_SCALE];
            TweenScale tween = tweenObj.GetComponent<TweenScale>();
            tween.PlayReverse();

            // The coroutine runs on the window itself, so deactivating or destroying the window
            // before the delay ends stops the delayed close.
            windowBase.StartCoroutine(OnAnimFinish(tween.duration, id));
        }
        else
        {
            UICenterMasterManager.Instance.CloseWindow(id);
        }

        // Runs immediately, before any delayed close has happened.
        Resources.UnloadUnusedAssets();
    }

    private static IEnumerator OnAnimFinish(float duration, WindowID id)
    {
        yield return new WaitForSeconds(duration);
        UICenterMasterManager.Instance.CloseWindow(id);
    }

    /// <summary>
    /// 窗口是否已经显示.
    /// </summary>
    /// <returns><c>true</c>, if show window was ised, <c>false</c> otherwise.</returns>
    /// <param name="id">Identifier.</param>
    public static bool IsShowWindow(WindowID id)
    {
        return UICenterMasterManager.Instance.IsShow(id);
    }

    /// <summary>
    /// Login, shop and leaderboard windows count as full windows, and ShowCommonWindow does not
    /// shrink them on pad screens.
    /// </summary>
    public static bool IsFullWindow(WindowID id)
    {
        return id == WindowID.WindowID_Login || id == WindowID.WindowID_Shop || id == WindowID.WindowID_Leaderboard;
    }

    /// <summary>
    /// 隐藏窗口.
    /// </summary>
    public static void OnHideWindow(WindowID id)
    {        
        // Hides rather than closes the window, and throws for ids missing from the map.
        string windowClass = UIResourceDefine.windowKeyClass[id];
			
        UICenterMasterManager.Instance.HideWindow(id, null);
                
        Facade.Instance.RemoveMediator(windowClass);        
    }

    /// <summary>
    /// 清理所有窗体.
    /// </summary>
    public static void ClearAllWindow()
    {
        UICenterMasterManager.Instance.ClearAllWindow();
        foreach (string windowClass in UIResourceDefine.windowKeyClass.Values)
        {
            Facade.Instance.RemoveMediator(windowClass);
        }
    }

    public static void ClearAllWindow(UIWindowType type)
    {
        UICenterMasterManager.Instance.ClearAllWindow(type);
    }

    /// <summary>
    /// 判断是否有弹出窗口显示.
    /// </summary>
    /// <returns><c>true</c> 有弹出窗口显示, <c>false</c>没有弹出窗口显示.</returns>
    public static bool HasPopupWindow()
    {
        return UICenterMasterManager.Instance.isHasPopupWindow();
    }

    public static Color GetColorFromString(string input)
    {
        Color output = Color.white;
        // Expects "#RRGGBB". Text without a leading '#', or with short or bad hex, yields white,
        // and anything after the sixth hex digit is ignored. For example, "#FF8000" gives (1,
        // 128/255 ≈ 0.502, 0).
        if (input.StartsWith("#"))
        {
            try
            {
                float Red = Convert.ToInt32(input.Substring(1, 2), 16) * 1F / 255;
                float Green = Convert.ToInt32(input.Substring(3, 2), 16) * 1F / 255;
                float Blue = Convert.ToInt32(input.Substring(5, 2), 16) * 1F / 255;
                output = new Color(Red, Green, Blue);
            }
            catch
            {
            }
        }

        return output;
    }
}
