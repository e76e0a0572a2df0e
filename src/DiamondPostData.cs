/// <summary>
/// Purchase request body. transaction_id, package_name and purchase_token start as empty strings,
/// not null, and purchase_data nests four more string fields, is_sandbox included.
/// </summary>
public class DiamondPostData : BasePostData
{
    public string product_id;
    public string language;
    public string transaction_id = string.Empty;
    public string package_name = string.Empty;
    public string purchase_token = string.Empty;
    public string price;

    public PurchaseData purchase_data;

    public class PurchaseData
    {
        public string udid;
        public string is_sandbox;
        public string data;
        public string sec;
    }
}
