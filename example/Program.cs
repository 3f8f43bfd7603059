namespace Daldadex.Reporting.Example
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using Daldadex.Common.Entity;
    using Daldadex.Common.Utils;

    /// <summary>
    /// Shows how a caller starts the library: run from the repository's root, it opens the
    /// database file given (or sample.fdb, made from db/ with the sample company when missing),
    /// sets DaldadexStatic, runs the general journal of January 2024 and prints its path.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            string root = Environment.CurrentDirectory;
            string database = Path.GetFullPath(args.Length > 0 ? args[0] : "sample.fdb");
            if (!File.Exists(database))
            {
                Process create = Process.Start("bash", "db/create.sh \"" + database + "\" db/sample.sql");
                create.WaitForExit();
                if (create.ExitCode != 0)
                {
                    return create.ExitCode;
                }
            }

            DaldadexStatic.pathDatabase = database;
            DaldadexStatic.pathTemplate = Path.Combine(root, "templates") + Path.DirectorySeparatorChar;
            DaldadexStatic.pathInfoForm = Path.Combine(root, "InfoForm.xml");
            DaldadexStatic.QD = QD.QD_15;
            DM_DonVi donVi = new SQLHelper { NameDatabase = database }.GetDonVi().First();
            DaldadexStatic.Company.TenCongTy = donVi.TenDonVi;
            DaldadexStatic.Company.DiaChi = donVi.DiaChi;
            DaldadexStatic.Company.DonViTien = "VNĐ";

            ReportFunction report = new ReportFunction();
            Console.WriteLine(report.SoNhatKyChung(new DateTime(2024, 1, 1), new DateTime(2024, 1, 31)));
            return 0;
        }
    }
}
