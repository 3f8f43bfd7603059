/*
 * Runs every report query against the Firebird file named by DaldadexStatic.pathDatabase, so that
 * field must be set before the first call, as Program does at start. Each public method passes its
 * arguments unchanged to Store, which turns them into a SELECT over the named selectable
 * procedure. Store and GetDataTable both end in Fill, which opens a fresh connection, binds the
 * values by position and reads every row into a new DataTable. The class keeps no state of its
 * own, so one instance can serve any number of calls.
 */
namespace Daldadex.Reporting
{
    using System;
    using System.Data;
    using System.Linq;
    using Daldadex.Common.Utils;
    using FirebirdSql.Data.FirebirdClient;

    /// <summary>
    /// Runs the report queries and stored procedures on the database DaldadexStatic.pathDatabase
    /// names. Each storeTable... method selects from the named procedure with its arguments as
    /// parameters, in the order given, and returns the rows as a table named tableName. Errors
    /// reach the caller.
    /// </summary>
    public class SQLAssistant
    {
        /// <summary>
        /// Runs sql as given with no parameters; unlike the storeTable... methods, the table it
        /// returns has an empty name.
        /// </summary>
        public DataTable GetDataTable(string sql)
        {
            return Fill(sql, "", new object[0]);
        }

        public DataTable storeTableParameterBangCanDoi(string procName, string tableName, DateTime startDate, DateTime endDate, DateTime startYear, string listTaiKhoan, int capHienThi)
        {
            return Store(procName, tableName, startDate, endDate, startYear, listTaiKhoan, capHienThi);
        }

        public DataTable storeTableParameterBangCanDoiVaKetQuaKD(string procName, string tableName, DateTime startDate, DateTime endDate, DateTime startYear, DateTime startDatePrev, DateTime endDatePrev, DateTime startYearPrev, DateTime endYearPrev, string idReport)
        {
            return Store(procName, tableName, startDate, endDate, startYear, startDatePrev, endDatePrev, startYearPrev, endYearPrev, idReport);
        }

        public DataTable storeTableParameterChiTietThuyetMinh(string procName, string tableName, DateTime startDate, DateTime endDate, DateTime startYear, DateTime startDatePrev, DateTime endDatePrev, DateTime startYearPrev, DateTime endYearPrev, string idReport, int loai, int cot)
        {
            return Store(procName, tableName, startDate, endDate, startYear, startDatePrev, endDatePrev, startYearPrev, endYearPrev, idReport, loai, cot);
        }

        /// <summary>
        /// listMa is bound as one string parameter and is not expanded into several.
        /// </summary>
        public DataTable storeTableParameterGetListMaAo(string procName, string tableName, Guid idNhom, string listMa)
        {
            return Store(procName, tableName, idNhom, listMa);
        }

        public DataTable storeTableParameterGroup1(string procName, string tableName, DateTime startDate, DateTime endDate, string taiKhoan)
        {
            return Store(procName, tableName, startDate, endDate, taiKhoan);
        }

        public DataTable storeTableParameterGroup2(string procName, string tableName, DateTime startDate, DateTime endDate, string taiKhoan, string taiKhoanDU)
        {
            return Store(procName, tableName, startDate, endDate, taiKhoan, taiKhoanDU);
        }

        public DataTable storeTableParameterGroup3(string procName, string tableName, DateTime startDate, DateTime endDate, string tkNo, string tkCo, Guid idNhom)
        {
            return Store(procName, tableName, startDate, endDate, tkNo, tkCo, idNhom);
        }

        public DataTable storeTableParameterGroupSoChiTietSoPhatSinh(string procName, string tableName, DateTime startDate, DateTime endDate, string tkNo, string tkCo, Guid idNhom, string listMa)
        {
            return Store(procName, tableName, startDate, endDate, tkNo, tkCo, idNhom, listMa);
        }

        public DataTable storeTableParameterGuid(string procName, string tableName, string listIDChungTu, string listMa)
        {
            return Store(procName, tableName, listIDChungTu, listMa);
        }

        public DataTable storeTableParameterIDNHOM(string procName, string tableName, Guid idNhom)
        {
            return Store(procName, tableName, idNhom);
        }

        public DataTable storeTableParameterIDNhom_TK(string procName, string tableName, DateTime startDate, DateTime endDate, Guid idNhom, string listTaiKhoan)
        {
            return Store(procName, tableName, startDate, endDate, idNhom, listTaiKhoan);
        }

        public DataTable storeTableParameterListTKDU(string procName, string tableName, string listIDChungTu, string listMa, int huong)
        {
            return Store(procName, tableName, listIDChungTu, listMa, huong);
        }

        public DataTable storeTableParameterSoDu(string procName, string tableName, DateTime date, string taiKhoan)
        {
            return Store(procName, tableName, date, taiKhoan);
        }

        public DataTable storeTableParameterSoDuDau(string procName, string tableName, DateTime startDate, string taiKhoan)
        {
            return Store(procName, tableName, startDate, taiKhoan);
        }

        public DataTable storeTableParameterSoTHCTTaiKhoan(string procName, string tableName, DateTime startDate, DateTime endDate, DateTime startYear, string taiKhoan, Guid idNhom)
        {
            return Store(procName, tableName, startDate, endDate, startYear, taiKhoan, idNhom);
        }

        public DataTable storeTableParameterStartDateEndDate(string procName, string tableName, DateTime startDate, DateTime endDate)
        {
            return Store(procName, tableName, startDate, endDate);
        }

        public DataTable storeTableParameterSupportSoChiTietTKtai(string procName, string tableName, DateTime startDate, Guid idNhom, string maAo, string taiKhoan)
        {
            return Store(procName, tableName, startDate, idNhom, maAo, taiKhoan);
        }

        public DataTable storeTableParameterTheTSCD(string procName, string tableName, DateTime startDate, DateTime endDate, string taiKhoan, string maAo)
        {
            return Store(procName, tableName, startDate, endDate, taiKhoan, maAo);
        }

        public DataTable storeTableParameterThueGTGT(string procName, string tableName, DateTime startDate, DateTime endDate, string taiKhoan, int coSoHoaDon)
        {
            return Store(procName, tableName, startDate, endDate, taiKhoan, coSoHoaDon);
        }

        public DataTable storeTableParameterThueTuKyTruoc(string procName, string tableName, DateTime startDate)
        {
            return Store(procName, tableName, startDate);
        }

        public DataTable storetableBangKeChiTietNhapXuat(string procName, string tableName, DateTime startDate, DateTime endDate, string taiKhoan, string taiKhoanDU, Guid idNhom, int huong, string listMa)
        {
            return Store(procName, tableName, startDate, endDate, taiKhoan, taiKhoanDU, idNhom, huong, listMa);
        }

        public DataTable storetableSoCTTaiKhoan(string procName, string tableName, DateTime startDate, DateTime endDate, string taiKhoan, Guid idNhom, string listMa)
        {
            return Store(procName, tableName, startDate, endDate, taiKhoan, idNhom, listMa);
        }

        private DataTable Store(string procName, string tableName, params object[] values)
        {
            // These placeholder names must match the "@p" + i names that Fill gives the
            // parameters; changing one side alone leaves the values unbound.
            string parameters = string.Join(", ", Enumerable.Range(0, values.Length).Select(i => "@p" + i));
            return Fill("SELECT * FROM " + procName + "(" + parameters + ")", tableName, values);
        }

        private DataTable Fill(string sql, string tableName, object[] values)
        {
            DataTable table = new DataTable(tableName);
            // Only the connection string is taken from SQLHelper. Because pathDatabase is read
            // here on every call, a change to it takes effect on the next query.
            SQLHelper helper = new SQLHelper { NameDatabase = DaldadexStatic.pathDatabase };
            // The connection and the command are both disposed when Fill returns or throws. The
            // connection is never opened here because a DataAdapter's Fill opens a closed
            // connection itself and closes it again afterwards.
            using (FbConnection cnn = new FbConnection(helper.ConnectionString))
            using (FbCommand cmd = new FbCommand(sql, cnn))
            {
                for (int i = 0; i < values.Length; i++)
                {
                    // A null argument is sent as DBNull.Value, so the procedure receives SQL NULL
                    // for it.
                    cmd.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
                }
                // The adapter adds the result's columns and one row per result row; an empty
                // result gives the columns and no rows.
                new FbDataAdapter(cmd).Fill(table);
            }
            return table;
        }
    }
}
