// Stand-in for the maker's common library: database links, SQLite on Mono.Data.Sqlite.
using System;
using System.Data;
using System.IO;
using Mono.Data.Sqlite;

namespace CZStudio.CommonLibrary.DataBaseService
{
    public enum emDBKind
    {
        SQLITE
    }

    public class DBConfig
    {
    }

    public class DBConfig_Sqlite : DBConfig
    {
        /// <summary>The local database file, beside this assembly.</summary>
        public static string CON_DataBase = Path.Combine(Path.GetDirectoryName(new Uri(typeof(DBConfig_Sqlite).Assembly.CodeBase).LocalPath), "local.db");
    }

    public class DBLinkConfig
    {
        public string DataBase { get; set; }

        public emDBKind DataBaseKind { get; set; }

        public string Password { get; set; }

        public int LogSQLToDB_TimeOut { get; set; }
    }

    /// <summary>A link to one database: statements that fail return false and leave their error here.</summary>
    public abstract class DBLinkObject : IDisposable
    {
        protected IDbConnection connection;

        public string LastDBErrorInfo { get; protected set; }

        public int LastDBErrorCode { get; protected set; }

        public int LastChangedRows { get; protected set; }

        public bool IsConnected
        {
            get { return connection != null && connection.State == ConnectionState.Open; }
        }

        public abstract bool Connect();

        protected abstract IDataAdapter CreateAdapter(IDbCommand command);

        public void Close()
        {
            if (connection != null) connection.Close();
        }

        public void Dispose()
        {
            if (connection != null) connection.Dispose();
            connection = null;
        }

        public bool ExecuteSQL(string sql, ref DataSet ds)
        {
            return Run(sql, command =>
            {
                DataSet result = new DataSet();
                CreateAdapter(command).Fill(result);
                return result;
            }, ref ds);
        }

        public bool ExecuteSQL(string sql)
        {
            DataSet unused = null;
            return Run(sql, command =>
            {
                LastChangedRows = command.ExecuteNonQuery();
                return null;
            }, ref unused);
        }

        public bool DataSetIsEmpty(DataSet ds, bool checkRows)
        {
            return ds == null || ds.Tables.Count == 0 || (checkRows && ds.Tables[0].Rows.Count == 0);
        }

        protected virtual int ErrorCode(Exception ex)
        {
            return -1;
        }

        private bool Run(string sql, Func<IDbCommand, DataSet> action, ref DataSet ds)
        {
            LastDBErrorInfo = string.Empty;
            LastDBErrorCode = 0;
            LastChangedRows = 0;
            try
            {
                using (IDbCommand command = connection.CreateCommand())
                {
                    command.CommandText = sql;
                    DataSet result = action(command);
                    if (result != null) ds = result;
                }
                return true;
            }
            catch (Exception ex)
            {
                LastDBErrorInfo = ex.Message;
                LastDBErrorCode = ErrorCode(ex);
                return false;
            }
        }
    }

    /// <summary>
    /// SQLite link. Debian's libsqlite3 has no encryption codec, so the configured password is
    /// kept but not applied to the file.
    /// </summary>
    public class DBLink_Sqlite : DBLinkObject
    {
        private readonly DBLinkConfig config;

        public DBLink_Sqlite(DBLinkConfig config)
        {
            this.config = config;
        }

        public override bool Connect()
        {
            try
            {
                connection = new SqliteConnection("Data Source=" + config.DataBase + ";Version=3");
                connection.Open();
                return true;
            }
            catch (Exception ex)
            {
                LastDBErrorInfo = ex.Message;
                LastDBErrorCode = ErrorCode(ex);
                return false;
            }
        }

        protected override IDataAdapter CreateAdapter(IDbCommand command)
        {
            return new SqliteDataAdapter((SqliteCommand)command);
        }

        protected override int ErrorCode(Exception ex)
        {
            SqliteException sqlite = ex as SqliteException;
            return sqlite != null ? (int)sqlite.ErrorCode : -1;
        }
    }
}
