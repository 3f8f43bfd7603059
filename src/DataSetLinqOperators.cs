namespace Daldadex.Reporting
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Reflection;

    /// <summary>
    /// Turns LINQ results into DataTables for the templates.
    /// </summary>
    public static class DataSetLinqOperators
    {
        /// <summary>
        /// One column per public property, typed as the property, and one row per item in order;
        /// null becomes DBNull. An empty source gives the columns and no rows.
        /// </summary>
        public static DataTable CopyToDataTable2<T>(IEnumerable<T> source)
        {
            DataTable table = new DataTable();
            PropertyInfo[] properties = typeof(T).GetProperties();
            foreach (PropertyInfo property in properties)
            {
                table.Columns.Add(property.Name, Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType);
            }
            foreach (T item in source)
            {
                DataRow row = table.NewRow();
                foreach (PropertyInfo property in properties)
                {
                    row[property.Name] = property.GetValue(item, null) ?? DBNull.Value;
                }
                table.Rows.Add(row);
            }
            return table;
        }
    }
}
