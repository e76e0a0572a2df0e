/*
 * Holds the discount button and its countdown label; UpdateCountOffTime shows what remains of a
 * 60-second window, e.g. time 45 displays 15 seconds.
 */
using System.Collections.Generic;
using UnityEngine;

public class LoginCountOffView
{
    public const int TOTAL_TMP_COUNT_OFF_TIME = 60;
    Dictionary<string, GameObject> allObjects;

    GameObject _CountOffBtn;
    UILabel _TimeLabel;

    public LoginCountOffView(Dictionary<string, GameObject> allObjects)
    {
        this.allObjects = allObjects;
    }

    public void Init()
    {
        InitView();
    }

    private void InitView()
    {
        _CountOffBtn = allObjects["Discount_button"];
        _TimeLabel = allObjects["time_label"].GetComponent<UILabel>();
    }

    public void ShowCountOffBtn()
    {
        _CountOffBtn.SetActive(true);
    }

    public void HideCountOffBtn()
    {
        _CountOffBtn.SetActive(false);
    }

    public void UpdateCountOffTime(float time)
    {
       // A time above 60 passes a negative value to TimeUtils.getTime.
       _TimeLabel.text = TimeUtils.getTime(TOTAL_TMP_COUNT_OFF_TIME - time);
    }
}
