/*
 * Offer settings; product_id and diamond feed the purchase request in SpecialOfferMediator.
 */
using UnityEngine;
public class SpecialOfferModel
{
    public bool enable;//开启关闭
    public int startdays;//激活时间
    public int diffdays;//间隔时间
    public int showtime;//显示次数
    public int diamond;//钻石
    public string product_id;//商品ID
}
