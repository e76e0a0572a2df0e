// Stand-in for the Umeng analytics SDK for Unity (Umeng.GA): the calls UmengEventLogger makes. There is
// no Umeng service here: each call writes one line to the console with what it was handed.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Umeng
{
    public static class GA
    {
        private static bool sStarted;

        public static void StartWithAppKeyAndChannelId(string appKey, string channelId)
        {
            sStarted = true;
            Log("start with app key '" + appKey + "', channel '" + channelId + "'");
        }

        // A counted event with one label.
        public static void Event(string eventId, string label)
        {
            Log("event " + eventId + " label '" + label + "'");
        }

        public static void Event(string eventId, Dictionary<string, string> attributes)
        {
            Log("event " + eventId + " " + Text(attributes));
        }

        // A computed event: attributes plus a number that Umeng sums.
        public static void Event(string eventId, Dictionary<string, string> attributes, int value)
        {
            Log("event " + eventId + " " + Text(attributes) + " value " + value);
        }

        // Real money paid for virtual currency.
        public static void Pay(double cash, double coin)
        {
            Log("pay " + Number(cash) + " for " + Number(coin) + " coins");
        }

        // Real money paid for an item.
        public static void Pay(double cash, string item, int amount, double price)
        {
            Log("pay " + Number(cash) + " for " + amount + " x " + item + " at " + Number(price));
        }

        // Virtual currency spent on an item.
        public static void Buy(string item, int amount, double price)
        {
            Log("buy " + amount + " x " + item + " at " + Number(price));
        }

        // Virtual currency given to the player.
        public static void Bonus(double coin, int source)
        {
            Log("bonus " + Number(coin) + " coins from source " + source);
        }

        public static void StartLevel(string level)
        {
            Log("start level " + level);
        }

        public static void FinishLevel(string level)
        {
            Log("finish level " + level);
        }

        public static void ProfileSignIn(string userId)
        {
            Log("profile sign in " + userId);
        }

        public static void ProfileSignOff()
        {
            Log("profile sign off");
        }

        // Umeng's device description (JSON), which its console asks for to register a test device.
        public static string GetDeviceInfo()
        {
            return "{\"device_model\":\"" + UnityEngine.SystemInfo.deviceModel + "\"}";
        }

        private static string Text(Dictionary<string, string> attributes)
        {
            var values = new List<string>();
            if (attributes != null)
            {
                foreach (var pair in attributes)
                {
                    values.Add(pair.Key + "=" + pair.Value);
                }
            }
            return "{" + string.Join(", ", values) + "}";
        }

        private static string Number(double value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        private static void Log(string text)
        {
            Console.WriteLine("[Umeng] " + text + (sStarted ? "" : " (not started)"));
        }
    }
}
