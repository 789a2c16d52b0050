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
        }

        private void Restore()
        {
            HasPermission(ManageTaskType.DatabaseRestore);
        }

        private void Delete()
        {
            HasPermission(ManageTaskType.DatabaseDelete);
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
            FileSystemInfo dirInfo = new DirectoryInfo(PathUtility.RootPath + folder);
            FileInfo[] fileInfos = ((DirectoryInfo)dirInfo).GetFiles();

            ComponentCollection<Database> dataBases = new ComponentCollection<Database>();
            Database database;

            foreach (FileInfo fileInfo in fileInfos)
            {
                database = new Database();
                database.ElementName = elementName;
                database.FileName = fileInfo.Name;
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
