/*
 * Multiplier-style offer layout. It shows "x" plus multipyCount, labels the button "Buy", hides
 * the discount block, and shifts the diamond picture left as the diamond label grows.
 */
using UnityEngine;
using System.Collections.Generic;


public class DailyBuyUILoader1 : BaseDailyBuyUI
{
    public DailyBuyUILoader1(Dictionary<string, GameObject> allObjects) : base(allObjects) { }

    protected override void LoadStylishUI(DailyBuyViewModel viewModel)
    {
        UILabel mult_label = GetUILabelByName("mult_label");
        mult_label.text = string.Format("x{0}", viewModel.multipyCount);
        UILabel button_label = GetUILabelByName("button_label");
        button_label.text = "Buy";
        GameObject discount_display = allObjects["discount_display"];
        discount_display.SetActive(false);

        //Divide X picture
        GameObject diamondLabelObj = allObjects["diamond_awards_label"];
        GameObject diamondPictureObj = allObjects["diamond_picture"];
        UILabel diamond_awards_label = diamondLabelObj.GetComponent<UILabel>();
        // The length includes the "x": "x500" (4) moves the picture to -121 and "x1000" (5) to
        // -137. Any other length keeps the prefab's position.
        if (diamond_awards_label.text.Length == 4)
        {
            diamondPictureObj.transform.localPosition = new Vector3(-121, 3, 0);
        }
        else if (diamond_awards_label.text.Length == 5)
        {
            diamondPictureObj.transform.localPosition = new Vector3(-137, 3, 0);
        }
    }
}
