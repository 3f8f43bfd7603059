// Stand-in for FlexCel's FlexCelReport (the commercial library can't be had here), written for
// this project. It fills .xlsx templates via NPOI by these rules:
//   <#Name>       cell/sheet-name tag, filled from SetValue("Name", ...);
//   <#Table.Col>  makes its row a band, written once per record of AddTable("Table", ...);
//   a sheet whose resulting name begins with "x_" is removed from the output.
// Names match regardless of case; anything never given comes out empty.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;

namespace FlexCel.Report
{
    public class FlexCelReport : IDisposable
    {
        private const int MaxCellText = 32767;
        private static readonly Regex TagRegex = new Regex(@"<#([^<>]*)>", RegexOptions.Compiled);

        private readonly Dictionary<string, object> values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, object> tables = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Creates a report. The flag is ignored by this stand-in.</summary>
        public FlexCelReport(bool ignored)
        {
        }

        /// <summary>Adds (or replaces) a table: a DataTable or an IEnumerable of objects.</summary>
        public void AddTable(string name, object data)
        {
            tables[name ?? ""] = data;
        }

        /// <summary>Adds (or replaces) a single value.</summary>
        public void SetValue(string name, object value)
        {
            values[name ?? ""] = value;
        }

        /// <summary>Fills the .xlsx template and writes the result (always .xlsx) to outputFile.</summary>
        public void Run(string templateFile, string outputFile)
        {
            XSSFWorkbook wb;
            using (var ms = new MemoryStream(File.ReadAllBytes(templateFile)))
            {
                // Only .xlsx templates are read here, through XSSFWorkbook, while FlexCel's own
                // FlexCelReport also opens .xls templates.
                wb = new XSSFWorkbook(ms);
            }
            var records = new Dictionary<string, List<object>>(StringComparer.OrdinalIgnoreCase);
            for (int i = 0; i < wb.NumberOfSheets; i++)
            {
                ISheet sheet = wb.GetSheetAt(i);
                FillSheet(sheet, records);
                string name = sheet.SheetName;
                if (TagRegex.IsMatch(name))
                {
                    name = ReplaceTags(name, null, null);
                    name = Regex.Replace(name, @"[\\/?*\[\]:]", "_").Trim('\'');
                    if (name.Length > 31)
                        name = name.Substring(0, 31);
                    if (name.Length > 0 && wb.GetSheetIndex(name) < 0)
                        wb.SetSheetName(i, name);
                }
            }
            for (int i = wb.NumberOfSheets - 1; i >= 0 && wb.NumberOfSheets > 1; i--)
            {
                if (wb.GetSheetName(i).StartsWith("x_", StringComparison.Ordinal))
                    wb.RemoveSheetAt(i);
            }
            wb.SetForceFormulaRecalculation(true);
            // FileMode.Create overwrites an existing output file whatever flag the constructor
            // received. In FlexCel that flag is AllowOverwritingFiles, and when it is false an
            // existing output file makes Run throw.
            using (var fs = new FileStream(outputFile, FileMode.Create, FileAccess.Write))
            {
                wb.Write(fs);
            }
        }

        public void Dispose()
        {
            values.Clear();
            tables.Clear();
        }

        private void FillSheet(ISheet sheet, Dictionary<string, List<object>> records)
        {
            for (int r = sheet.FirstRowNum; r <= sheet.LastRowNum; r++)
            {
                IRow row = sheet.GetRow(r);
                if (row == null)
                    continue;
                // Template texts of this row, by column, taken before anything is written.
                var texts = new List<KeyValuePair<int, string>>();
                string table = null;
                foreach (ICell cell in row)
                {
                    if (cell.CellType != CellType.String || cell.StringCellValue.IndexOf("<#", StringComparison.Ordinal) < 0)
                        continue;
                    texts.Add(new KeyValuePair<int, string>(cell.ColumnIndex, cell.StringCellValue));
                    foreach (Match m in TagRegex.Matches(cell.StringCellValue))
                    {
                        string tag = m.Groups[1].Value.Trim();
                        if (table == null && tag.IndexOf('.') > 0)
                            table = tag.Substring(0, tag.IndexOf('.')).Trim();
                    }
                }
                if (texts.Count == 0)
                    continue;
                if (table == null)
                {
                    FillRow(row, texts, null, null);
                    continue;
                }
                List<object> list;
                if (!records.TryGetValue(table, out list))
                {
                    list = GetRecords(tables.ContainsKey(table) ? tables[table] : null);
                    records[table] = list;
                }
                if (list.Count == 0)
                {
                    sheet.RemoveRow(row);
                    ShiftBelow(sheet, r--, -1);
                    continue;
                }
                CopyRow(sheet, r, list.Count - 1);
                for (int i = 0; i < list.Count; i++)
                    FillRow(sheet.GetRow(r + i), texts, table, list[i]);
                r += list.Count - 1;
            }
        }

        // Moves the rows below r by n (n = -1 when row r was removed). Merged regions below r are
        // moved here by hand (NPOI's ShiftRows can drop them); one-row merges on a removed row go.
        private static void ShiftBelow(ISheet sheet, int r, int n)
        {
            var moved = new List<CellRangeAddress>();
            var drop = new List<int>();
            for (int i = 0; i < sheet.NumMergedRegions; i++)
            {
                CellRangeAddress a = sheet.GetMergedRegion(i);
                if (a.FirstRow > r)
                    moved.Add(a);
                if (a.FirstRow > r || (n < 0 && a.FirstRow == r && a.LastRow == r))
                    drop.Add(i);
            }
            if (drop.Count > 0)
                sheet.RemoveMergedRegions(drop);
            if (r < sheet.LastRowNum)
                sheet.ShiftRows(r + 1, sheet.LastRowNum, n, true, false);
            foreach (CellRangeAddress a in moved)
                sheet.AddMergedRegionUnsafe(new CellRangeAddress(a.FirstRow + n, a.LastRow + n, a.FirstColumn, a.LastColumn));
        }

        // Inserts `count` copies of row r right below it (cells, styles, height, one-row merges).
        private static void CopyRow(ISheet sheet, int r, int count)
        {
            if (count <= 0)
                return;
            ShiftBelow(sheet, r, count);
            IRow src = sheet.GetRow(r);
            var merges = new List<CellRangeAddress>();
            for (int i = 0; i < sheet.NumMergedRegions; i++)
            {
                CellRangeAddress a = sheet.GetMergedRegion(i);
                if (a.FirstRow == r && a.LastRow == r)
                    merges.Add(a);
            }
            for (int k = r + 1; k <= r + count; k++)
            {
                IRow dst = sheet.CreateRow(k);
                dst.Height = src.Height;
                if (src.RowStyle != null)
                    dst.RowStyle = src.RowStyle;
                foreach (ICell c in src)
                {
                    ICell d = dst.CreateCell(c.ColumnIndex);
                    d.CellStyle = c.CellStyle;
                    switch (c.CellType)
                    {
                        case CellType.String: d.SetCellValue(c.StringCellValue); break;
                        case CellType.Numeric: d.SetCellValue(c.NumericCellValue); break;
                        case CellType.Boolean: d.SetCellValue(c.BooleanCellValue); break;
                        case CellType.Formula: d.SetCellFormula(c.CellFormula); break;
                    }
                }
                foreach (CellRangeAddress a in merges)
                    sheet.AddMergedRegionUnsafe(new CellRangeAddress(k, k, a.FirstColumn, a.LastColumn));
            }
        }

        private void FillRow(IRow row, List<KeyValuePair<int, string>> texts, string table, object record)
        {
            foreach (var t in texts)
            {
                ICell cell = row.GetCell(t.Key) ?? row.CreateCell(t.Key);
                Match m = TagRegex.Match(t.Value.Trim());
                if (m.Success && m.Length == t.Value.Trim().Length)
                    SetTyped(cell, Lookup(m.Groups[1].Value, table, record));
                else
                    cell.SetCellValue(Cut(ReplaceTags(t.Value, table, record)));
            }
        }

        private string ReplaceTags(string text, string table, object record)
        {
            return TagRegex.Replace(text, m => Convert.ToString(Lookup(m.Groups[1].Value, table, record)) ?? "");
        }

        private object Lookup(string tag, string table, object record)
        {
            tag = tag.Trim();
            int dot = tag.IndexOf('.');
            if (dot < 0)
            {
                object v;
                return values.TryGetValue(tag, out v) ? v : null;
            }
            if (table == null || !string.Equals(tag.Substring(0, dot).Trim(), table, StringComparison.OrdinalIgnoreCase))
                return null;
            return GetField(record, tag.Substring(dot + 1).Trim());
        }

        private static List<object> GetRecords(object data)
        {
            var list = new List<object>();
            if (data is DataTable)
            {
                foreach (DataRow dr in ((DataTable)data).Rows)
                {
                    if (dr.RowState != DataRowState.Deleted)
                        list.Add(dr);
                }
            }
            else if (data is IEnumerable && !(data is string))
            {
                foreach (object o in (IEnumerable)data)
                    list.Add(o);
            }
            return list;
        }

        private static object GetField(object record, string name)
        {
            if (record is DataRowView)
                record = ((DataRowView)record).Row;
            if (record == null)
                return null;
            if (record is DataRow)
            {
                DataRow dr = (DataRow)record;
                DataColumn col = dr.Table.Columns[name];
                return col == null ? null : dr[col];
            }
            Type type = record.GetType();
            foreach (PropertyInfo p in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (p.GetIndexParameters().Length == 0 && p.CanRead && string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase))
                    return p.GetValue(record, null);
            }
            foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase))
                    return f.GetValue(record);
            }
            return null;
        }

        private static void SetTyped(ICell cell, object v)
        {
            if (v == null || v is DBNull)
                cell.SetCellType(CellType.Blank);
            else if (v is bool)
                cell.SetCellValue((bool)v);
            else if (v is DateTime)
                cell.SetCellValue((DateTime)v);
            else if (IsNumber(v))
                cell.SetCellValue(Convert.ToDouble(v, CultureInfo.InvariantCulture));
            else
                cell.SetCellValue(Cut(v.ToString()));
        }

        private static bool IsNumber(object v)
        {
            switch (Type.GetTypeCode(v.GetType()))
            {
                case TypeCode.Byte: case TypeCode.SByte: case TypeCode.Int16: case TypeCode.UInt16:
                case TypeCode.Int32: case TypeCode.UInt32: case TypeCode.Int64: case TypeCode.UInt64:
                case TypeCode.Single: case TypeCode.Double: case TypeCode.Decimal:
                    return !(v is Enum);
            }
            return false;
        }

        private static string Cut(string s)
        {
            return s != null && s.Length > MaxCellText ? s.Substring(0, MaxCellText) : s;
        }
    }
}
