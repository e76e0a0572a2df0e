/*
 * Value-style offer layout. It keeps the value background and discount block visible but hides
 * discount_group. It shows "x" plus multipyCount with the word "Value" and both prices, and moves
 * the diamond label and picture the same way as the discount-block layout.
 */
using UnityEngine;
using System.Collections.Generic;

public class DailyBuyUILoader4 : BaseDailyBuyUI
{
    public DailyBuyUILoader4(Dictionary<string, GameObject> allObjects) : base(allObjects) { }
    protected override void LoadStylishUI(DailyBuyViewModel viewModel)
    {

        GameObject origin_price_bg = allObjects["value_bg"];
        origin_price_bg.SetActive(true);
        GameObject discount_display = allObjects["discount_display"];
        discount_display.SetActive(true);
        GameObject discount_group = allObjects["discount_group"];
        discount_group.SetActive(false);

        UILabel mult_label = GetUILabelByName("mult_label");
        // Concatenation with the int gives, e.g., "x3" for a multipyCount of 3.
        mult_label.text = "x" + viewModel.multipyCount;
        UILabel value_label = GetUILabelByName("value_label");
        value_label.text = "Value";

        UILabel dicount_price = GetUILabelByName("discount_price");
        dicount_price.text = viewModel.price;
        UILabel origin_price = GetUILabelByName("origin_price");
        origin_price.text = viewModel.primePrice;

        GameObject diamondLabelObj = allObjects["diamond_awards_label"];
        diamondLabelObj.transform.localPosition = new Vector3(-72, -150, 0);
        GameObject diamondPictureObj = allObjects["diamond_picture"];
        UILabel diamond_awards_label = diamondLabelObj.GetComponent<UILabel>();
        // The four- and five-character cases ("x500", "x1000") move the picture to -121 and -137;
        // other lengths keep the prefab position.
        if (diamond_awards_label.text.Length == 4)
        {
            diamondPictureObj.transform.localPosition = new Vector3(-121, 3, 0);
        }
        else if (diamond_awards_label.text.Length == 5)
        {
            diamondPictureObj.transform.localPosition = new Vector3(-137, 3, 0);
        }

        //Button
        UILabel button_label = GetUILabelByName("button_label");
        button_label.text = "Buy";
    }
}
