// Stand-in for SMO's Backup and Restore (Microsoft.SqlServer.SmoExtended): a full database backup to a
// file and a restore from it, as T-SQL BACKUP / RESTORE DATABASE with STATS, whose "n percent processed."
// messages raise PercentComplete.
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using Microsoft.SqlServer.Management.Common;

namespace Microsoft.SqlServer.Management.Smo
{
    public enum DeviceType
    {
        File
    }

    public enum BackupActionType
    {
        Database
    }

    public enum RestoreActionType
    {
        Database
    }

    /// <summary>
    /// deviceType is ignored and every item is written as DISK. SMO also supports other device
    /// types, such as tape and logical devices.
    /// </summary>
    public class BackupDeviceItem
    {
        private string name;
        private DeviceType deviceType;

        public BackupDeviceItem(string name, DeviceType deviceType)
        {
            this.name = name;
            this.deviceType = deviceType;
        }

        internal string Name
        {
            get { return name; }
        }
    }

    public class BackupDeviceList : List<BackupDeviceItem>
    {
    }

    public class PercentCompleteEventArgs : EventArgs
    {
        private int percent;

        internal PercentCompleteEventArgs(int percent)
        {
            this.percent = percent;
        }

        public int Percent
        {
            get { return percent; }
        }
    }

    public delegate void PercentCompleteEventHandler(object sender, PercentCompleteEventArgs e);

    public abstract class BackupRestoreBase
    {
        private static readonly Regex PercentMessage = new Regex(@"(\d+) percent processed", RegexOptions.IgnoreCase);

        private string database;
        private BackupDeviceList devices = new BackupDeviceList();
        private SqlCommand running;

        public event PercentCompleteEventHandler PercentComplete;

        public string Database
        {
            get { return database; }
            set { database = value; }
        }

        public BackupDeviceList Devices
        {
            get { return devices; }
        }

        /// <summary>
        /// Cancels the statement that is running.
        /// </summary>
        public void Abort()
        {
            SqlCommand command = running;
            if (command != null)
            {
                command.Cancel();
            }
        }

        /// <summary>
        /// "TO DISK = @d0, DISK = @d1 ..." (or FROM) with the device names as parameters.
        /// </summary>
        internal string DeviceClause(List<object> parameters)
        {
            List<string> disks = new List<string>();
            foreach (BackupDeviceItem item in devices)
            {
                string name = "@d" + disks.Count;
                disks.Add("DISK = " + name);
                parameters.Add(name);
                parameters.Add(item.Name);
            }
            return string.Join(", ", disks.ToArray());
        }

        /// <summary>
        /// Runs the statement, raising PercentComplete for each progress message.
        /// </summary>
        internal void Execute(Server server, string sql, List<object> parameters)
        {
            SqlConnection connection = server.ConnectionContext.SqlConnectionObject;
            SqlInfoMessageEventHandler handler = new SqlInfoMessageEventHandler(OnInfoMessage);
            connection.InfoMessage += handler;
            try
            {
                running = server.ConnectionContext.CreateCommand(sql, parameters.ToArray());
                running.ExecuteNonQuery();
            }
            finally
            {
                running = null;
                connection.InfoMessage -= handler;
            }
        }

        private void OnInfoMessage(object sender, SqlInfoMessageEventArgs e)
        {
            foreach (SqlError error in e.Errors)
            {
                Match match = PercentMessage.Match(error.Message);
                if (match.Success && PercentComplete != null)
                {
                    PercentComplete(this, new PercentCompleteEventArgs(int.Parse(match.Groups[1].Value)));
                }
            }
        }
    }

    public class Backup : BackupRestoreBase
    {
        private BackupActionType action;
        private string backupSetName;
        private string backupSetDescription;
        private bool initialize;

        /// <summary>
        /// Action is stored but never read, so this stub always backs up the whole database. SMO
        /// also supports file and log backups.
        /// </summary>
        public BackupActionType Action
        {
            get { return action; }
            set { action = value; }
        }

        public string BackupSetName
        {
            get { return backupSetName; }
            set { backupSetName = value; }
        }

        public string BackupSetDescription
        {
            get { return backupSetDescription; }
            set { backupSetDescription = value; }
        }

        /// <summary>
        /// true: the backup set overwrites the file's earlier sets (INIT).
        /// </summary>
        public bool Initialize
        {
            get { return initialize; }
            set { initialize = value; }
        }

        public void SqlBackup(Server srv)
        {
            List<object> parameters = new List<object>();
            string sql = "BACKUP DATABASE " + ServerConnection.QuoteName(Database) + " TO " + DeviceClause(parameters) +
                " WITH " + (initialize ? "INIT" : "NOINIT") + ", NAME = @name, DESCRIPTION = @description, STATS = 10";
            parameters.Add("@name");
            parameters.Add(backupSetName);
            parameters.Add("@description");
            parameters.Add(backupSetDescription);
            Execute(srv, sql, parameters);
        }
    }

    public class Restore : BackupRestoreBase
    {
        private RestoreActionType action;
        private bool replaceDatabase;

        /// <summary>
        /// Action is stored but never read, so this stub always restores the whole database. SMO
        /// also supports file and log restores.
        /// </summary>
        public RestoreActionType Action
        {
            get { return action; }
            set { action = value; }
        }

        /// <summary>
        /// true: an existing database of that name is overwritten (REPLACE).
        /// </summary>
        public bool ReplaceDatabase
        {
            get { return replaceDatabase; }
            set { replaceDatabase = value; }
        }

        public void SqlRestore(Server srv)
        {
            List<object> parameters = new List<object>();
            string sql = "RESTORE DATABASE " + ServerConnection.QuoteName(Database) + " FROM " + DeviceClause(parameters) +
                " WITH " + (replaceDatabase ? "REPLACE, " : "") + "STATS = 10";
            Execute(srv, sql, parameters);
        }
    }
}
