using System.Collections.Generic;

/// <summary>
/// One line of a CSV table, its fields looked up by column name.
/// </summary>
public class CSVRecord
{
    private readonly Dictionary<string, int> columns;
    private readonly string[] fields;

    public CSVRecord(Dictionary<string, int> columns, string[] fields)
    {
        this.columns = columns;
        this.fields = fields;
    }

    /// <summary>
    /// The field under the column of that name; empty when the line is shorter than the header,
    /// null when the table has no such column.
    /// </summary>
    public string GetField(string header)
    {
        int index;
        if (!columns.TryGetValue(header, out index))
        {
            return null;
        }
        if (index >= fields.Length)
        {
            return string.Empty;
        }
        return fields[index];
    }
}
