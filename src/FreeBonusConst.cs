/*
 * Defines bonus kinds Money = 1, Angel = 2, Random = 3, and an instant-cash type number.
 */
using System;

public class FreeBonusConst
{
    public enum BonusType
    {
        Money = 1,
        Angel,
        Random
    }

    public const int InstantCashType = 2;
}
