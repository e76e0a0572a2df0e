using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Reads the game's data tables: CSV text assets found by Resources.Load (data/...) or handed over
/// from an event asset bundle. The first line holds the column names, every other line is one
/// record; a field in double quotes may hold commas, line breaks and doubled quotes (""), lines
/// may end in CRLF or LF, and blank lines are skipped.
/// </summary>
public class CSVLoader
{
    private const char SEPARATOR = ',';
    private const char QUOTE = '"';

    public CSVTable LoadCSV(string path)
    {
        TextAsset textAsset = Resources.Load<TextAsset>(path);
        if (textAsset == null)
        {
            Debug.LogError("CSV not found: " + path);
            return new CSVTable(new string[0], new List<string[]>());
        }
        return Parse(textAsset.text);
    }

    public CSVTable LoadCSV(TextAsset textAsset)
    {
        if (textAsset == null)
        {
            Debug.LogError("CSV text asset is null");
            return new CSVTable(new string[0], new List<string[]>());
        }
        return Parse(textAsset.text);
    }

    private CSVTable Parse(string text)
    {
        List<string[]> lines = SplitLines(text);
        if (lines.Count == 0)
        {
            return new CSVTable(new string[0], lines);
        }

        string[] headers = lines[0];
        for (int i = 0; i < headers.Length; i++)
        {
            headers[i] = headers[i].Trim();
        }
        lines.RemoveAt(0);
        return new CSVTable(headers, lines);
    }

    /// <summary>
    /// Splits the text into lines of fields, honouring quoted fields that span separators and line
    /// breaks. A line with nothing but white space is dropped.
    /// </summary>
    private List<string[]> SplitLines(string text)
    {
        List<string[]> lines = new List<string[]>();
        List<string> fields = new List<string>();
        StringBuilder field = new StringBuilder();
        bool inQuotes = false;
        bool lineHasContent = false;

        int start = (text.Length > 0 && text[0] == '\uFEFF') ? 1 : 0;
        for (int i = start; i < text.Length; i++)
        {
            char c = text[i];
            if (inQuotes)
            {
                if (c == QUOTE)
                {
                    if (i + 1 < text.Length && text[i + 1] == QUOTE)
                    {
                        field.Append(QUOTE);
                        i++;
                    }
                    else
                    {
                        inQuotes = false;
                    }
                }
                else
                {
                    field.Append(c);
                }
            }
            else if (c == QUOTE)
            {
                inQuotes = true;
                lineHasContent = true;
            }
            else if (c == SEPARATOR)
            {
                fields.Add(field.ToString());
                field.Length = 0;
                lineHasContent = true;
            }
            else if (c == '\r' || c == '\n')
            {
                if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n')
                {
                    i++;
                }
                EndLine(lines, fields, field, lineHasContent);
                lineHasContent = false;
            }
            else
            {
                field.Append(c);
                if (!char.IsWhiteSpace(c))
                {
                    lineHasContent = true;
                }
            }
        }
        EndLine(lines, fields, field, lineHasContent);

        return lines;
    }

    private void EndLine(List<string[]> lines, List<string> fields, StringBuilder field, bool lineHasContent)
    {
        if (lineHasContent)
        {
            fields.Add(field.ToString());
            lines.Add(fields.ToArray());
        }
        fields.Clear();
        field.Length = 0;
    }
}
