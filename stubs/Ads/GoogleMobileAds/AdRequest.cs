// Stand-in for the Google Mobile Ads (AdMob) Unity plugin: AdRequest and its Builder, and the event
// arguments its ads hand to their events (AdFailedToLoadEventArgs, Reward).
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        private readonly List<string> mKeywords;

        private AdRequest(List<string> keywords)
        {
            mKeywords = keywords;
        }

        public override string ToString()
        {
            return mKeywords.Count == 0 ? "no keywords" : "keywords: " + string.Join(", ", mKeywords);
        }

        public class Builder
        {
            private readonly List<string> mKeywords = new List<string>();

            public Builder AddKeyword(string keyword)
            {
                mKeywords.Add(keyword);
                return this;
            }

            public AdRequest Build()
            {
                return new AdRequest(new List<string>(mKeywords));
            }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class Reward : EventArgs
    {
        public string Type { get; set; }

        public double Amount { get; set; }
    }
}
