/*
 * Parses numeric strings by way of decimal, so fractional text converts too. The integer forms
 * round halves to even, so "2.5" gives 2 and "3.5" gives 4.
 */
using System;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class ConvertUtil
{
    public const char CHAR_RELATE_SPLIT = '_';
    public static long Str2Long(string str)
    {
        return Convert.ToInt64(Convert.ToDecimal(str));
    }

    public static int Str2Int(string str)
    {
        return Convert.ToInt32(Convert.ToDecimal(str));
    }

    public static double Str2Double(string str)
    {
        return Convert.ToDouble(Convert.ToDecimal(str));
    }
}
