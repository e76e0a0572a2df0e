using System;
using System.Collections.Generic;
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
