/*
 * Holds the seven login-table buttons assigned in the inspector and turns them on or off by
 * IconName, making the UITable lay out again after each change. Start caches the UITable and fills
 * the IconName-to-object map, so any ChangeButtonState call made before Start finds no key and
 * does nothing. Start also places the table higher on event levels.
 */
using System.Collections.Generic;
using UnityEngine;

public class LoginTableView : MonoBehaviour
{
    /// <summary>
    /// These values serve only as keys into IconDic here; no code in this class reads the numbers
    /// themselves.
    /// </summary>
    public enum IconName
    {
        FreeBonus = 1,
        DailyBonus = 2,
        DailyBuy = 3,
        CashExpress = 4,
        SpeedUp = 5,
        Event = 6,
        Rank = 7,
    }

    [SerializeField]
    private GameObject _FreeBonus;
    public GameObject FreeBonusBtn
    {
        get { return _FreeBonus; }
    }

    [SerializeField]
    private GameObject _DailyBonus;
    public GameObject DailyBonusBtn
    {
        get { return _DailyBonus; }
    }

    [SerializeField]
    private GameObject _DailyBuy;
    public GameObject DailyBuyBtn
    {
        get { return _DailyBuy; }
    }

    [SerializeField]
    private GameObject _CashExpress;
    public GameObject CashExpressBtn
    {
        get { return _CashExpress; }
    }

    [SerializeField]
    private GameObject _SpeedUp;
    public GameObject SpeedUpBtn
    {
        get { return _SpeedUp; }
    }

    [SerializeField]
    private GameObject _Event;
    public GameObject EventBtn
    {
        get { return _Event; }
    }

    [SerializeField]
    private GameObject _Rank;
    public GameObject RankBtn
    {
        get { return _Rank; }
    }

    private UITable _UITable;

    private List<GameObject> IconList = new List<GameObject>();

    /// <summary>
    /// Filled only in Start; until then, ChangeButtonState ignores every call.
    /// </summary>
    Dictionary<IconName, GameObject> IconDic = new Dictionary<IconName, GameObject>();

    void Start()
    {
        // Event levels move the table up 180 units; all other levels put it at the parent's
        // origin.
        if (LevelManager.Instance.IsLevelEvent())
        {
            gameObject.transform.localPosition = new Vector3(0f, 180f, 0f);
        }
        else
        {
            gameObject.transform.localPosition = Vector3.zero;
        }
        _UITable = gameObject.GetComponent<UITable>();

        IconDic[IconName.FreeBonus]     = _FreeBonus;
        IconDic[IconName.DailyBonus]    = _DailyBonus;
        IconDic[IconName.DailyBuy]      = _DailyBuy;
        IconDic[IconName.CashExpress]   = _CashExpress;
        IconDic[IconName.SpeedUp]       = _SpeedUp;
        IconDic[IconName.Event]         = _Event;
        IconDic[IconName.Rank]          = _Rank;
    }

    public void ChangeButtonState(IconName icon, bool isActive)
    {
        if (IconDic.ContainsKey(icon))
        {
            // This compares against activeInHierarchy, so under an inactive parent a request for
            // true still calls SetActive and Reposition.
            if (IconDic[icon].activeInHierarchy == isActive)
                return;
            IconDic[icon].SetActive(isActive);
            // Reposition runs only when the state really changed, so repeated calls with the same
            // value cost nothing.
            _UITable.Reposition();
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

}
