/*
 * GetPurchaseToken unwraps Payload in two JSON layers: Payload maps to PayloadContent, and its
 * json field is itself a JSON string that is mapped again to read purchaseToken. Any failure along
 * the way is logged through Debugger.LogError and yields string.Empty.
 */
using System;
using UnityEngine;
using U2;
public class IAPReceipt
{
    public string Store;
    public string TransactionID;
    public string Payload;

    public string GetPurchaseToken()
    {
        try
        {
            var payloadContent = LitJson.JsonMapper.ToObject<PayloadContent>(Payload);
            var jsonContent = LitJson.JsonMapper.ToObject<PayloadContent.JsonContent>(payloadContent.json);

            return jsonContent.purchaseToken;
        }
        catch (Exception e)
        {
            Debugger.LogError(e.Message);
            return string.Empty;
        }
    }

    public class PayloadContent
    {
        public string json;
        public string signature;

        public class JsonContent
        {
            public string purchaseToken;
        }
    }
}
