using System.Collections.Generic;

/// <summary>
/// A parsed CSV table: the column names of its first line and one record per following line.
/// </summary>
public class CSVTable
{
    private readonly string[] headers;
    private readonly List<CSVRecord> records;

    public CSVTable(string[] headers, List<string[]> lines)
    {
        this.headers = headers;

        Dictionary<string, int> columns = new Dictionary<string, int>();
        for (int i = 0; i < headers.Length; i++)
        {
            if (!columns.ContainsKey(headers[i]))
            {
                columns.Add(headers[i], i);
            }
        }

        records = new List<CSVRecord>(lines.Count);
        foreach (string[] line in lines)
        {
            records.Add(new CSVRecord(columns, line));
        }
    }

    public string[] Headers
    {
        get { return headers; }
    }

    public List<CSVRecord> Records
    {
        get { return records; }
    }
}
