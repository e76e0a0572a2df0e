/*
 * Builds a JSON object by setting keys on a wrapped LitJson JsonData, and getJsonString turns it
 * into text. The scalar encode overloads assign values directly. The list overload writes a JSON
 * array with a JsonWriter, element by element through writeToAry, then parses that text back into
 * JsonData under the key.
 */
using System;
using System.Collections.Generic;
using LitJson;

public class JsonObject
{
    private LitJson.JsonData m_jsonData = new JsonData();

    public JsonObject() {

    }

    /// <summary>
    /// Wraps the given data; if it is null, every scalar encode is skipped and getJsonString
    /// returns null.
    /// </summary>
    public JsonObject(LitJson.JsonData data){
        m_jsonData = data;
    }

	public void encode(string key, int value)
	{
        if (m_jsonData != null) {
            m_jsonData[key] = value;
        }
	}

	public void encode(string key, uint value)
	{
        if (m_jsonData != null) {
            m_jsonData[key] = value;
        }
	}

	public void encode(string key, long value)
	{
        if (m_jsonData != null)
        {
            m_jsonData[key] = value;
        }
	}

	public void encode(string key, float value)
	{
        if (m_jsonData != null)
        {
            m_jsonData[key] = value;
        }
	}

	public void encode(string key, double value)
	{
        if (m_jsonData != null) {
            m_jsonData[key] = value;
        }
	}

    public void encode(string key, string value) {
        if (m_jsonData != null) {
            m_jsonData[key] = value;
        }
    }

	public void encode(string key, bool value)
	{
        if (m_jsonData != null) {
            m_jsonData[key] = value;
        }
	}

	public void encode<T>(string key, List<T> values)
	{
        // Null elements are dropped, and so are elements whose type writeToAry does not handle, so
        // the array can be shorter than the list.
        JsonWriter writer = new JsonWriter();
        writer.WriteArrayStart();
        foreach (T x in values)
        {
            if (x != null)
            {
                writeToAry(writer, x);
            }
        }
        writer.WriteArrayEnd();
        // Parsing the written text back yields a JsonData array that can be stored under the key.
        m_jsonData[key] = JsonMapper.ToObject(writer.ToString());
	}
    void writeToAry<T>(JsonWriter writer, T obj)
    {
        object boxed = obj;
        // Dispatches on the runtime type name: short and ushort widen to int, uint to long, char
        // to its code and float to double; other types write nothing.
        switch (obj.GetType().FullName)
        {
            case "System.Int16":
                writer.Write((int)((short)boxed));
                break;
            case "System.Int32":
                writer.Write((int)boxed);
                break;
            case "System.Int64":
                writer.Write((long)boxed);
                break;
            case "System.UInt16":
                writer.Write((int)((ushort)boxed));
                break;
            case "System.UInt32":
                writer.Write((long)((uint)boxed));
                break;
            case "System.UInt64":
                writer.Write((ulong)boxed);
                break;
            case "System.Single":
                writer.Write((double)((float)boxed));
                break;
            case "System.Double":
                writer.Write((double)boxed);
                break;
            case "System.Boolean":
                writer.Write((bool)boxed);
                break;
            case "System.String":
                writer.Write((string)boxed);
                break;
            case "System.Char":
                writer.Write((int)((char)boxed));
                break;
            case "System.Decimal":
                writer.Write((decimal)boxed);
                break;
            default:
                break;
        }
    }


	public string getJsonString()
	{
        if (m_jsonData != null) {
            return m_jsonData.ToJson();
        }

		return null;
	}
}
