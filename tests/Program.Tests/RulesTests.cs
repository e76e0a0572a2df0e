using System;
using System.Collections.Generic;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using Network.Extensions;
using Xunit;

public class RulesTests
{
    private static string Md5(string s)
    {
        return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(s))).ToLowerInvariant();
    }

    [Fact]
    public void RequestSignatureIsMd5OfBodyAndSaltedHash()
    {
        var builder = new UriBuilder("http://127.0.0.1:1/event/score").Encrpt("{\"score\":1}");

        Assert.Equal("?accesskey=" + Md5("{\"score\":1}" + Md5("SALT_PLACEHOLDER")), builder.Query);
    }

    // The server's replies, read on a device whose locale writes 12,5: each field lands in its own, and the
    // score parts keep the server's decimal point.
    [Fact]
    public void ServerRepliesKeepEachFieldAndTheirScoresOnAnyLocale()
    {
        CultureInfo culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            EventLeaderboardItem item = NetworkPaser.ParseEventLeaderboard("{\"top_list\":[{\"user_id\":\"prod_1\",\"reward_desc\":\"Rank 1-3\","
                + "\"rank\":1,\"score_number_part\":\"12.5\",\"score_unit_part\":\"3\"}]}").top_list[0];
            Assert.Equal(("prod_1", "Rank 1-3", 12.5), (item.user_id, item.reward_desc, item.score.number));

            EventRecordModel record = NetworkPaser.ParseEventRecordModel("{\"is_new_high_score\":true,\"user_record\":{\"event_id\":\"music_1\","
                + "\"user_id\":\"prod_1\",\"score_number_part\":\"12.5\",\"score_unit_part\":\"3\"}}");
            Assert.Equal(("music_1", "prod_1", 12.5), (record.EventId, record.UserId, record.Score.number));
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public void RemainingTimeShowsHoursOnlyFromAnHourOn()
    {
        Assert.Equal("59:59", TimeUtils.GetRemainTimeString(3599));
        Assert.Equal("25:00:01", TimeUtils.GetRemainTimeString(90001));
        Assert.Equal("00:00:00", TimeUtils.GetTimeFormat(-5));
    }

    [Fact]
    public void PercentIsTheRatioAcrossUnits()
    {
        Assert.Equal(500f, BigNumber.Percent(new BigNumber(1, 2), new BigNumber(2, 1)));
        Assert.Equal(0.5f, BigNumber.Percent(new BigNumber(500000), new BigNumber(1, 1)), 4);
    }

    [Fact]
    public void SameDayIsTheCalendarDay()
    {
        long midnight = new DateTimeOffset(DateTime.Today).ToUnixTimeSeconds();

        Assert.False(TimeUtils.isSameDay(midnight - 120, midnight + 120));
        Assert.True(TimeUtils.isSameDay(midnight + 60, midnight + 23 * 3600));
    }

    [Fact]
    public void EncodedListIsAJsonArray()
    {
        var json = new JsonObject();
        json.encode("ids", new List<int> { 1, 2 });

        Assert.Equal("{\"ids\":[1,2]}", json.getJsonString());
    }

    [Fact]
    public void WeightedDrawNeverPicksAZeroWeight()
    {
        var list = new List<RandomUtil.RandomObject> { new RandomUtil.RandomObject(0, 7), new RandomUtil.RandomObject(3, 9) };

        for (int i = 0; i < 20; i++)
        {
            Assert.Equal(9, RandomUtil.GetRandomNumberByWeight(list));
        }
    }
}
