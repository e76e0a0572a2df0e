/*
 * Saves and reads typed values in Unity PlayerPrefs under keys that can be scoped to the current
 * level or event. Save and GetValue dispatch on the runtime type of the value or default and route
 * to private overloads. Every overload passes the key through GetCurrenLevelKey, so a read and a
 * write with the same key and flag resolve to the same stored name. PlayerPrefs holds only int,
 * float and string, so bool is kept as an int, and double and long as strings.
 */
using UnityEngine;
using System;

public class CustomPlayerPrefs : Singleton<CustomPlayerPrefs>
{
    public void Save<T>(string key, T value, bool isCommonData = true)
    {
        object boxedValue = value;
        
        // A bool is stored as 1 for true and 0 for false; types not listed here are ignored and
        // nothing is saved.
        if (boxedValue is int || boxedValue is bool)
        {
            Save(key, System.Convert.ToInt32(boxedValue), isCommonData);
        }
        else if (boxedValue is float)
        {
            Save(key, System.Convert.ToSingle(boxedValue), isCommonData);
        }
        else if (boxedValue is string)
        {
            Save(key, System.Convert.ToString(boxedValue), isCommonData);
        }
        else if (boxedValue is double)
        {
            // Double and long go through text because PlayerPrefs has no slot for them; GetValue
            // parses them back.
            Save(key, System.Convert.ToString(boxedValue), isCommonData);
        }
        else if (boxedValue is long)
        {
            Save(key, System.Convert.ToString(boxedValue), isCommonData);
        }
    }

    public T GetValue<T>(string key, T defaultValue, bool isCommonData = true)
    {
        object boxedDefault = defaultValue;

        // The default's runtime type picks the reader, so a null string default falls through and
        // is returned unchanged, as are defaults of unlisted types.
        if (boxedDefault is int)
        {
            return (T)GetIntValue(key, Convert.ToInt32(boxedDefault), isCommonData);
        }
        else if (boxedDefault is bool)
        {
            // Reads back as true only when the stored int is exactly 1.
            return (T)GetBooleanValue(key, Convert.ToInt32(boxedDefault), isCommonData);
        }
        else if (boxedDefault is float)
        {
            return (T)GetFloatValue(key, Convert.ToSingle(boxedDefault), isCommonData);
        }
        else if (boxedDefault is string)
        {
            return (T)GetStringValue(key, Convert.ToString(boxedDefault), isCommonData);
        }
        else if (boxedDefault is double)
        {
            // Convert parses the stored text and throws if it is not a valid number.
            return (T)(object)Convert.ToDouble(GetStringValue(key, Convert.ToString(boxedDefault), isCommonData));

        }
        else if (boxedDefault is long)
        {
            return (T)(object)Convert.ToInt64(GetStringValue(key, Convert.ToString(boxedDefault), isCommonData));
        }


        return defaultValue;
    }

    private string GetCurrenLevelKey(string key, bool isCommonData)
    {
        // Common data uses the raw key. Otherwise the key is prefixed with the event id or the
        // level number, e.g. level 3 and key coin give 3_coin, while level 1 keeps the raw key.
        if (isCommonData)
        {
            return key;
        }

        int level = LevelManager.Instance.GetCurrentLevel();
        // 回到首页时也这样处理
        if (level == 1)
        {
            return key;
        }

        if (LevelManager.Instance.IsLevelEvent())
        {
            return string.Format("{0}_{1}", Singleton<CommonNativaDataManager>.Instance.CurrentEventID, key);
        }
        else
        {
            return string.Format("{0}_{1}", level, key);
        }
    }

    private void Save(string key, int value, bool isCommonData)
    {
        PlayerPrefs.SetInt(GetCurrenLevelKey(key, isCommonData), value);
        // Each write is flushed to disk immediately.
        PlayerPrefs.Save();
    }

    private void Save(string key, float value, bool isCommonData)
    {
        PlayerPrefs.SetFloat(GetCurrenLevelKey(key, isCommonData), value);
        PlayerPrefs.Save();
    }

    private void Save(string key, string value, bool isCommonData)
    {
        PlayerPrefs.SetString(GetCurrenLevelKey(key, isCommonData), value);
        PlayerPrefs.Save();
    }

    private object GetIntValue(string key, int nDefaultValue, bool isCommonData)
    {
        return PlayerPrefs.GetInt(GetCurrenLevelKey(key, isCommonData), nDefaultValue);
    }

    private object GetFloatValue(string key, float fDefaultValue, bool isCommonData)
    {
        return PlayerPrefs.GetFloat(GetCurrenLevelKey(key, isCommonData), fDefaultValue);
    }

    private object GetStringValue(string key, string strDefaultValue, bool isCommonData)
    {
        return PlayerPrefs.GetString(GetCurrenLevelKey(key, isCommonData), strDefaultValue);
    }

    private object GetBooleanValue(string key, int defaultValue, bool isCommonData)
    {
        return PlayerPrefs.GetInt(GetCurrenLevelKey(key, isCommonData), defaultValue) == 1;
    }
}
