/*
 * Manages the blog's file database. The live file is App_Data/TelriNia.db, and backups sit in
 * App_Data/Backup. The Action value routes to list, backup, restore, delete or close. Each action
 * first checks its own ManageTaskType permission. Backup copies the live file to a new timestamped
 * name. Restore and Delete resolve the requested backup through RequestedBackup. Restore closes
 * the blog data connection and then overwrites the live file.
 */
using System;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.IO;
using System.Web.UI;

using TelriNia.Framework.Component;
using TelriNia.Framework.Utility;
using TelriNia.Core;
using TelriNia.Core.UI;
using TelriNia.Core.Component;
using TelriNia.Core.Business;

namespace TelriNia.Web.WebManage
{
    /// <summary>
    /// 数据库管理UI
    /// </summary>
    public class DatabaseForm : ManagePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            StyleSheet = "Database.xslt";

            switch (ServerContext.Action)
            {
                case WebAction.Default://列出当前可用的本地数据库
                    List();
                    break;
                case WebAction.Backup://备份
                    Backup();
                    break;
                case WebAction.Restore://恢复
                    Restore();
                    break;
                case WebAction.Delete://删除
                    Delete();
                    break;
                case WebAction.Quit://关闭当前数据连接
                    CloseDataConnection();
                    break;
                default:
                    List();
                    break;
            }
        }

        private void CloseDataConnection()
        {
            // Closing the live connection is part of a restore, so it takes the restore right.
            HasPermission(ManageTaskType.DatabaseRestore);
            SettingBiz.CloseBlogData();
        }

        /// <summary>
        /// 列出数据库
        /// </summary>
        private void List()
        {
            HasPermission(ManageTaskType.DatabaseLoad);

            AddDatabase("App_Data", "Use"); //当前应用程序数据库
            AddDatabase("App_Data/Backup", "Backup"); //备份数据库目录
        }

        private void Backup()
        {
            HasPermission(ManageTaskType.DatabaseBackup);
            // The yyyyMMdd_HHmmss_fff stamp gives a new name down to the millisecond. File.Copy
            // without overwrite throws if that name already exists.
            File.Copy(LiveDatabase, BackupFile("TelriNia_" + DateTime.Now.ToString("yyyyMMdd_HHmmss_fff") + ".db"));
            HttpUtility.Redirect("?");
        }

        private void Restore()
        {
            HasPermission(ManageTaskType.DatabaseRestore);
            string file = RequestedBackup();
            // The requested backup is resolved before the connection is closed, so a missing file
            // leaves the data connection open.
            SettingBiz.CloseBlogData();
            File.Copy(file, LiveDatabase, true);
            HttpUtility.Redirect("?");
        }

        private void Delete()
        {
            HasPermission(ManageTaskType.DatabaseDelete);
            File.Delete(RequestedBackup());
            HttpUtility.Redirect("?");
        }

        private static string LiveDatabase
        {
            get { return PathUtility.RootPath + "App_Data/TelriNia.db"; }
        }

        private static string BackupFile(string name)
        {
            // Path.GetFileName keeps only the last segment of the name, so "x/y.db" resolves to
            // App_Data/Backup/y.db.
            return PathUtility.RootPath + "App_Data/Backup/" + Path.GetFileName(name);
        }

        /// <summary>
        /// The backup named by the File query, taken as a name inside App_Data/Backup; a missing one is refused.
        /// </summary>
        private string RequestedBackup()
        {
            // A missing File parameter becomes an empty name, which resolves to the Backup
            // directory itself. File.Exists is false for a directory, so that request is refused.
            string file = BackupFile(Request.QueryString["File"] ?? string.Empty);
            if (!File.Exists(file))
            {
                EXM.Throw(ErrorType.ContentNotFound, true);
            }
            return file;
        }

        private void Download()
        {
            HasPermission(ManageTaskType.DatabaseDownload);
        }

        /// <summary>
        /// 添加数据库列表
        /// </summary>
        private void AddDatabase(string folder, string elementName)
        {
            DirectoryInfo dirInfo = new DirectoryInfo(PathUtility.RootPath + folder);
            // GetFiles does not descend into subfolders, so the App_Data listing does not repeat
            // the files under App_Data/Backup.
            FileInfo[] fileInfos = dirInfo.GetFiles();

            ComponentCollection<Database> dataBases = new ComponentCollection<Database>();
            Database database;

            foreach (FileInfo fileInfo in fileInfos)
            {
                database = new Database();
                database.ElementName = elementName;
                database.FileName = fileInfo.Name;
                // The first division is on long integers and truncates. Example: 3,000,000 bytes
                // becomes 2929, then 2929 / 1024d gives 2.8603515625 MB.
                database.FileSize = fileInfo.Length / 1024 / 1024d;
                database.WriteTime = fileInfo.LastWriteTime;

                dataBases.Add(database);
            }

            Render(dataBases);
        }

        private void BackupAccess()
        {
        }

        /// <summary>
        /// 未完成的下载数据库文件方法
        /// </summary>
        [Obsolete("未完成的下载数据库文件方法")]
        private void DownloadDatabase()
        {
        }
    }
}
