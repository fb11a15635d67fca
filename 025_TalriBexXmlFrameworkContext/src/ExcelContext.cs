/*
 * Writes a sequence of objects to a worksheet named "sheet1" and reads them back, using reflection
 * over the public properties of T. Export puts property names in row 1 and one object per
 * following row, one property per column. Import skips the first used row and maps each column
 * back to a property by position, not by header text, so both directions rely on GetProperties
 * returning the same order. SetProperty converts each cell value according to the property's type
 * code.
 */
using OfficeOpenXml;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace TalriBex.Xml.Framework.Context
{
    public class ExcelContext
    {
        public void Exportar<T>(string diretorio, IEnumerable<T> objs)
        {
            var file = new FileInfo(diretorio);

            // Deleting first makes the export start from an empty workbook instead of adding a
            // second "sheet1" to the existing file.
            if (file.Exists)
                file.Delete();

            var excelPackage = new ExcelPackage(file);
            var sheet = excelPackage.Workbook.Worksheets.Add("sheet1");
            var properties = typeof(T).GetProperties();

            for (var i = 0; i < properties.Length; ++i)
                sheet.Cells[1, i + 1].Value = properties[i].Name;

            var row = 1;
            // row starts at 1 and is incremented before writing, so the first object lands in row
            // 2 and the third in row 4.
            foreach (var obj in objs)
            {
                row++;

                for (var j = 0; j < properties.Length; ++j)
                {
                    var value = properties[j].GetValue(obj, null);
                    // DateTime values are written as invariant-culture text of their date part,
                    // and other values go in unchanged.
                    sheet.Cells[row, j + 1].Value = ((value as DateTime?)?.Date.ToString(CultureInfo.InvariantCulture) ?? value);
                }
            }
            excelPackage.Save();
        }

        public IEnumerable<T> Obter<T>(string diretorio)
        {
            using (var excelPackage = new ExcelPackage(new FileInfo(diretorio)))
            {
                var objs = new List<T>();
                var sheet = excelPackage.Workbook.Worksheets["sheet1"];

                // Starting one past the first used row skips the header, and column j + 1 feeds
                // properties[j].
                for (var i = sheet.Dimension.Start.Row + 1; i <= sheet.Dimension.End.Row; i++)
                {
                    var obj = Activator.CreateInstance<T>();
                    var properties = typeof(T).GetProperties();

                    for (var j = 0; j < typeof(T).GetProperties().Length; j++)
                        SetProperty(properties[j], obj, sheet.Cells[i, j + 1].Value);

                    objs.Add(obj);
                }
                return objs;
            }
        }

        public static void SetProperty<T>(PropertyInfo property, T obj, object value)
        {
            var type = Type.GetTypeCode(property.PropertyType);

            switch (type)
            {
                case TypeCode.Decimal:
                    property.SetValue(obj, Convert.ToDecimal(value));
                    break;
                case TypeCode.Boolean:
                    property.SetValue(obj, Convert.ToBoolean(value));
                    break;
                case TypeCode.DateTime:
                    DateTime date;
                    // Tries US formatting first, then Brazilian, and if both fail, date keeps
                    // default(DateTime).
                    if (!DateTime.TryParse(value.ToString(), new CultureInfo("en-US", true), DateTimeStyles.None, out date))
                        DateTime.TryParse(value.ToString(), new CultureInfo("pt-BR", true), DateTimeStyles.None, out date);
                    property.SetValue(obj, date);
                    break;
                // Enums backed by int also report Int32 here, so they are parsed from the cell
                // text by name or number.
                case TypeCode.Int32:
                    property.SetValue(obj, property.PropertyType.IsEnum ? Enum.Parse(property.PropertyType, value.ToString()) : Convert.ToInt32(value));
                    break;
                default:
                    property.SetValue(obj, Convert.ToString(value));
                    break;
            }
        }
    }
}
