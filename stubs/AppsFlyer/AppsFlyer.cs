// Stand-in for the AppsFlyer Unity plugin (its static AppsFlyer class). The install is attributed as
// organic, or, when the setting APPSFLYER_MEDIA_SOURCE names a paid channel, as non-organic from it:
// loadConversionData sends the conversion data {"af_status":"Organic"} or
// {"af_status":"Non-organic","media_source":"..."} (JSON text) in the next frame, on the engine's main
// thread, to the game object of the given name, whose behaviours receive it in
// didReceiveConversionData(string) (GameObject.SendMessage). Tracked events are written to the console.
using System;
using System.Collections.Generic;
using System.Text.Encodings.Web;
using System.Text.Json;
using UnityEngine;

public static class AppsFlyer
{
    public const string ConversionDataMethod = "didReceiveConversionData";

    // JSON text with quotes escaped as \" rather than \u0022: plain to read on the console.
    private static readonly JsonSerializerOptions sJson = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

    public static void init(string devKey)
    {
        Log("init with dev key '" + devKey + "'");
    }

    public static void loadConversionData(string callbackObject)
    {
        Log("conversion data goes to game object '" + callbackObject + "'");
        string mediaSource = Environment.GetEnvironmentVariable("APPSFLYER_MEDIA_SOURCE");
        var conversion = new Dictionary<string, string> { { "af_status", "Organic" } };
        if (!string.IsNullOrEmpty(mediaSource))
        {
            conversion["af_status"] = "Non-organic";
            conversion["media_source"] = mediaSource;
        }
        string data = JsonSerializer.Serialize(conversion, sJson);
        Engine.Post(() =>
        {
            GameObject target = GameObject.Find(callbackObject);
            if (target == null)
            {
                Log("conversion data not delivered: no game object '" + callbackObject + "'");
                return;
            }
            Log("conversion data " + data + " to " + callbackObject + "." + ConversionDataMethod);
            target.SendMessage(ConversionDataMethod, data);
        });
    }

    public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues)
    {
        var values = new List<string>();
        if (eventValues != null)
        {
            foreach (var pair in eventValues)
            {
                values.Add(pair.Key + "=" + pair.Value);
            }
        }
        Log("event " + eventName + " {" + string.Join(", ", values) + "}");
    }

    private static void Log(string text)
    {
        Console.WriteLine("[AppsFlyer] " + text);
    }
}
