using System.Collections.Generic;
using System.Text;

namespace ExcelData
{
    /// <summary>
    /// Comma separated text, first row = column names. Cells may be quoted ("a,b"; "" is a quote
    /// inside quotes). A leading BOM is dropped, CRLF is accepted and blank lines are skipped.
    /// </summary>
    public static class CsvParser
    {
        public static List<CsvLineValue> LoadFromTextAsset(string text)
        {
            List<CsvLineValue> result = new List<CsvLineValue>();
            List<List<string>> rows = SplitRows(text ?? string.Empty);
            // Empty or null text gives no rows, and a header with no data rows gives an empty
            // result.
            if (rows.Count == 0)
            {
                return result;
            }

            List<string> header = rows[0];
            for (int i = 1; i < rows.Count; ++i)
            {
                CsvLineValue line = new CsvLineValue();
                for (int c = 0; c < header.Count; ++c)
                {
                    // A short row is padded with "" up to the header's width, and cells past the
                    // header's width are dropped.
                    line.valueList.Add(new CsvValue(header[c], c < rows[i].Count ? rows[i][c] : string.Empty));
                }
                result.Add(line);
            }
            return result;
        }

        static List<List<string>> SplitRows(string text)
        {
            List<List<string>> rows = new List<List<string>>();
            List<string> row = new List<string>();
            StringBuilder cell = new StringBuilder();
            bool quoted = false;
            bool rowHasText = false;
            // A leading U+FEFF is skipped, so the first column name matches its field name instead
            // of carrying the mark in front of it.
            int i = (text.Length > 0 && text[0] == '\uFEFF') ? 1 : 0;

            for (; i < text.Length; ++i)
            {
                char ch = text[i];
                if (quoted)
                {
                    // Inside quotes a doubled quote is one literal quote; the ++i steps over its
                    // second half so it cannot close the cell.
                    if (ch == '"' && i + 1 < text.Length && text[i + 1] == '"')
                    {
                        cell.Append('"');
                        ++i;
                    }
                    else if (ch == '"')
                    {
                        quoted = false;
                    }
                    else
                    {
                        cell.Append(ch);
                    }
                    continue;
                }

                // A quote opens quoting anywhere in a cell, and text before it stays in the cell.
                // It also marks the row as having text, so a row of just "" is kept as one empty
                // cell.
                if (ch == '"')
                {
                    quoted = true;
                    rowHasText = true;
                }
                else if (ch == ',')
                {
                    row.Add(cell.ToString());
                    cell.Length = 0;
                    rowHasText = true;
                }
                else if (ch == '\r' || ch == '\n')
                {
                    // A row is kept only if it had text or a comma. A blank line adds no row, and
                    // neither does the '\n' of a CRLF, because the '\r' has already closed the
                    // row.
                    if (rowHasText || cell.Length > 0)
                    {
                        row.Add(cell.ToString());
                        rows.Add(row);
                    }
                    row = new List<string>();
                    cell.Length = 0;
                    rowHasText = false;
                }
                else
                {
                    cell.Append(ch);
                    rowHasText = true;
                }
            }

            // The last row may end without a line break.
            if (rowHasText || cell.Length > 0)
            {
                row.Add(cell.ToString());
                rows.Add(row);
            }
            return rows;
        }
    }
}
