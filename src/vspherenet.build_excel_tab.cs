/*
 * Writes one table of records to a new worksheet in the given workbook, named by what, and returns
 * it. The first row holds the headers; each entry of data becomes one row below. Each entry's
 * value is read as a dictionary keyed by header names. Each cell's value is chosen by its column
 * name and value type. Finally the first row and column are bolded, columns are sized to fit, and
 * that row and column are frozen.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Diagnostics;

namespace SDDCHub
{
    public partial class vspherenet
    {
        public ClosedXML.Excel.IXLWorksheet build_excel_tab(string what, List<string> headers, Dictionary<object, object> data, ClosedXML.Excel.IXLWorkbook workbook)
        {
            ClosedXML.Excel.IXLWorksheet ws = workbook.Worksheets.Add(what);
            int row = 1;
            int column = 1;
            foreach(string col in headers)
            {
                ws.Cell(1, column).Value = col;
                ws.Cell(1, column).Style.Fill.BackgroundColor = ClosedXML.Excel.XLColor.LightBlue;
                ws.Cell(1, column).Style.Border.OutsideBorder = ClosedXML.Excel.XLBorderStyleValues.Thin;
                column++;
            }
            row = 2;
            column = 1;
            // Rows follow the dictionary's enumeration order and the entry key is never written; a
            // header missing from an entry leaves that cell blank.
            foreach (KeyValuePair<object, dynamic> kvp in data)
            {
                column = 1;
                foreach(string col in headers)
                {
                    if (kvp.Value.ContainsKey(col))
                    {
                        // Name columns are checked before the type test, so their raw values,
                        // strings included, are always replaced by the entry mapped in
                        // hosts_id_map, dvs_id_map or vms_id_map.
                        if (col == "Host Name")
                        {
                            ws.Cell(row, column).Value = hosts_id_map[kvp.Value[col]];
                        }
                        else if (col == "Switch name")
                        {
                            ws.Cell(row, column).Value = dvs_id_map[kvp.Value[col]];
                        }
                        else if (col == "VM Name")
                        {
                            ws.Cell(row, column).Value = vms_id_map[kvp.Value[col]];
                        }
                        else if(kvp.Value[col] is string || kvp.Value[col] is int || kvp.Value[col] is DateTime || kvp.Value[col] is long || kvp.Value[col] is bool)
                        {
                            ws.Cell(row, column).Value = kvp.Value[col];
                        }
                        else if (col == "arguments")
                        {
                            if (kvp.Value[col] != null)
                            {
                                List<string> args = new List<string>();
                                foreach (dynamic arg in kvp.Value[col])
                                {
                                    // Each argument needs key and value members, so {key "a",
                                    // value 1} becomes "a: 1".
                                    args.Add(arg.key + ": " + arg.value);
                                }
                                ws.Cell(row, column).Value = string.Join(", ", args);
                            }
                        }
                        else
                        {
                            // A null value leaves the cell empty, and a value that fails to
                            // serialize is written as an empty string.
                            if (kvp.Value[col] != null)
                            {
                                try
                                {
                                    ws.Cell(row, column).Value = Newtonsoft.Json.JsonConvert.SerializeObject(kvp.Value[col]);
                                }
                                catch (Exception)
                                {
                                    ws.Cell(row, column).Value = "";
                                }
                            }
                        }
                    }
                    // Every data row's first cell is styled like the header, even when left empty.
                    if(column == 1)
                    {
                        ws.Cell(row, column).Style.Fill.BackgroundColor = ClosedXML.Excel.XLColor.LightBlue;
                        ws.Cell(row, column).Style.Border.OutsideBorder = ClosedXML.Excel.XLBorderStyleValues.Thin;
                    }
                    column++;
                }
                row++;
            }
            ws.Row(1).Style.Font.Bold = true;
            ws.Column(1).Style.Font.Bold = true;
            ws.Columns().AdjustToContents();
            ws.SheetView.Freeze(1, 1);
            return ws;
        }
    }
}
