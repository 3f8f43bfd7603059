using FirebirdSql.Data.FirebirdClient;
using Daldadex.Reporting ;
using Daldadex.Common.Entity;
using DevExpress.XtraEditors;

namespace Daldadex.Reporting
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Windows.Forms;

    /// <summary>
    /// SQLHelper
    /// </summary>
    public class SQLHelper
    {
        #region Properties

        private string conStr;

        /// <summary>
        /// Set NameDatabase
        /// </summary>
        public string NameDatabase
        {
            set
            {
                // Set-only, and the only place conStr is built, so it must be assigned before
                // GetDataTable or Execute runs. ServerType=1 selects the embedded Firebird server,
                // so the value is a local database file path. Pooling=false: each using block detaches
                // its own attachment, so none is left for the pool to detach on another thread at exit.
                conStr = "User=sysdba;" + "Password=masterkey;" + "Database=" + value + ";" + "Dialect=3;" +
                          "ServerType=1;" + "Charset=UTF8;" + "Pooling=false;";
            }
        }

        /// <summary>
        /// The connection string NameDatabase built; SQLAssistant opens the database with it.
        /// </summary>
        internal string ConnectionString
        {
            get { return conStr; }
        }

        #endregion

        #region Method

        /// <summary>
        /// GetDataTable
        /// </summary>
        /// <param name="sql">The sql</param>
        /// <returns>The System.Data.DataTable</returns>
        public DataTable GetDataTable(string sql)
        {
            DataTable table = new DataTable();
            using (FbConnection cnn = new FbConnection(conStr))
            {
                FbCommand cmd = new FbCommand(sql, cnn) { CommandType = CommandType.Text };
                FbDataAdapter fda = new FbDataAdapter(cmd);
                // Any failure to open or fill is shown to the user in a modal box and swallowed.
                // The caller then gets an empty or partly filled table, never an exception.
                try
                {
                    cnn.Open();
                    fda.Fill(table);
                }
                catch (Exception e)
                {
                    XtraMessageBox.Show(
                        "Không thể mở được file dữ liệu.!" + e.Message,
                        Application.ProductName,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation);
                }
                finally
                {
                    if (cnn.State == ConnectionState.Open)
                    {
                        cnn.Close();
                    }
                    cnn.Dispose();
                }
            }

            return table;
        }

        /// <summary>
        /// CheckConnect
        /// </summary>
        /// <param name="ss">The ss</param>
        /// <returns>The System.Boolean</returns>
        public bool CheckConnect(string ss)
        {
            using (FbConnection cnn = new FbConnection(ss))
            {
                // Uses the string passed in, not the one NameDatabase built. Any exception from
                // Open is reported as false, and the using block disposes the connection either
                // way.
                try
                {
                    cnn.Open();
                    return true;
                }
                catch
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// GetHistory
        /// </summary>
        /// <returns>The System.Collections.Generic.IList{Daldadex.Common.Entity.TB_HistoryBackup}</returns>
        public IList<TB_HistoryBackup> GetHistory()
        {
            // If the query fails, this gets an empty table and returns an empty list. A null ID
            // makes new Guid throw FormatException, and nothing here catches it.
            DataTable dt = GetDataTable("select * from TB_HISTORYBACKUP");
            var lst = dt.Rows.Cast<DataRow>().Select(myRow => new TB_HistoryBackup()
                                                                  {
                                                                      ID = new Guid(myRow["ID"].ToString()),
                                                                      UserName = myRow["USERNAME"].ToString(),
                                                                      DuongDan = myRow["DuongDan"].ToString(),
                                                                      TenFile = myRow["TenFile"].ToString(),
                                                                      ThoiGian = ToDate(myRow["ThoiGian"]),
                                                                      Loai = ToBool(myRow["Loai"])
                                                                  }).ToList();
            return lst;
        }

        /// <summary>
        /// GetDonVi
        /// </summary>
        /// <returns>The System.Collections.Generic.IList{Daldadex.Common.Entity.DM_DonVi}</returns>
        public IList<DM_DonVi> GetDonVi()
        {
            // Same pattern as GetHistory: a failed query gives an empty list, while a null or
            // malformed ID throws.
            DataTable dt = GetDataTable("select * from DM_DonVi");
            var lst = dt.Rows.Cast<DataRow>().Select(myRow => new DM_DonVi()
                                                                  {
                                                                      ID = new Guid(myRow["ID"].ToString()),
                                                                      Ma = myRow["MA"].ToString(),
                                                                      TenDonVi = myRow["TENDONVI"].ToString(),
                                                                      DiaChi = myRow["DIACHI"].ToString(),
                                                                      MaSoThue = myRow["MASOTHUE"].ToString(),
                                                                  }).ToList();
            return lst;
        }
        #endregion

        #region The Method

        /// <summary>
        /// The Execute
        /// </summary>
        /// <param name="query">The query</param>
        public void Execute(string query)
        {
            using(FbConnection cnn = new FbConnection(conStr))
            {
                // Unlike GetDataTable, errors here reach the caller and no message box is shown.
                cnn.Open();
                FbCommand command = new FbCommand(query, cnn){CommandType = CommandType.Text};
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// The To Bool
        /// </summary>
        /// <param name="ob">The object</param>
        /// <returns>The System.Boolean</returns>
        public bool ToBool(object ob)
        {
            bool temp = false;
            // Only "true" or "false" text parses, in any letter case. Anything else, such as
            // DBNull or the number 1, gives false, and a null argument throws before parsing.
            bool.TryParse(ob.ToString(), out temp); 
            return temp;
        }    
        /// <summary>
        /// The To Date
        /// </summary>
        /// <param name="ob">The object</param>
        /// <returns>The System.DateTime</returns>
        public DateTime ToDate(object ob)
        {
            DateTime temp = new DateTime();
            // Parses with the current culture. Text that does not parse, including DBNull, gives
            // DateTime.MinValue.
            DateTime.TryParse(ob.ToString(),out temp);
            return temp;
        }
        #endregion
    }
}
