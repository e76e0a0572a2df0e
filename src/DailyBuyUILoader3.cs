/*
 * Discount-block offer layout, the one the daily-offer mediator creates. It hides the value
 * background and shows the discount block with the discount text and "OFF". It also shows the sale
 * price next to the original price and moves the diamond label to (-72, -150).
 */
using UnityEngine;
using System.Collections.Generic;


public class DailyBuyUILoader3 : BaseDailyBuyUI
{
    public DailyBuyUILoader3(Dictionary<string, GameObject> allObjects) : base(allObjects) { }
    protected override void LoadStylishUI(DailyBuyViewModel viewModel)
    {
        GameObject origin_price_bg = allObjects["value_bg"];
        origin_price_bg.SetActive(false);
        GameObject discount_display = allObjects["discount_display"];
        discount_display.SetActive(true);
        UILabel discount_mult_label = GetUILabelByName("discount_mult_label");
        discount_mult_label.text = viewModel.discount;
        UILabel discount_value_label = GetUILabelByName("discount_value_label");
        discount_value_label.text = "OFF";

        UILabel dicount_price = GetUILabelByName("discount_price");
        dicount_price.text = viewModel.price;
        UILabel origin_price = GetUILabelByName("origin_price");
        origin_price.text = viewModel.primePrice;

        GameObject diamondLabelObj = allObjects["diamond_awards_label"];
        // The label is moved before its length is read. The length depends only on the text set by
        // LoadCommonUI, so the order does not matter here.
        diamondLabelObj.transform.localPosition = new Vector3(-72, -150, 0);
        GameObject diamondPictureObj = allObjects["diamond_picture"];
        UILabel diamond_awards_label = diamondLabelObj.GetComponent<UILabel>();
        // "x750" (4 characters) puts the picture at x = -121, "x1000" (5) at -137, and other
        // lengths leave it unchanged.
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
