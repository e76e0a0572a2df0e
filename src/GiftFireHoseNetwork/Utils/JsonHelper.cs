/*
 * Turns lists of records into JSON text and back with LitJson: a plain JSON array of objects whose
 * keys are the records' public fields. Empty or missing text reads as an empty list.
 */
using System.Collections.Generic;
using LitJson;

namespace GiftFireHoseNetwork.Utils
{
    public static class JsonHelper
    {
        public static string listToJson<T>(List<T> list)
        {
            return JsonMapper.ToJson(list ?? new List<T>());
        }

        public static List<T> jsonToList<T>(string json)
        {
            if (string.IsNullOrEmpty(json))
            {
                return new List<T>();
            }
            List<T> list = JsonMapper.ToObject<List<T>>(json);
            return list ?? new List<T>();
        }
    }
}
