using System;
using System.Data;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using System.Linq;
using PrivoVex.Base;
using PrivoVex.Helper;

/// <summary>
/// SQLite helper for the settings file and the rules database. A method that finds the connection
/// closed opens it for its own work and closes it again; an open connection is left open.
/// </summary>
public sealed class ProfileStore
{
    private string connectionString;
    private SQLiteDataAdapter adapter;

    public ProfileStore()
    {
    }

    public ProfileStore(string sConnectionString)
    {
        connectionString = sConnectionString;
        Connection = new SQLiteConnection(sConnectionString);
    }

    public SQLiteConnection Connection { get; set; }

    /// <summary>
    /// Rows added to its first table are written back to the table by UpdateAdapter.
    /// </summary>
    public DataSet AdapterDataSet { get; private set; }

    public void SetDatabasePath(string sPath)
    {
        connectionString = new SQLiteConnectionStringBuilder { DataSource = sPath }.ConnectionString;
        Connection = new SQLiteConnection(connectionString);
    }

    /// <summary>
    /// Opens the rules database (CompleteDatabase.db unless another file name is given) in the
    /// folder. Extra options are appended to the connection string as they are.
    /// </summary>
    public void OpenFirewallDatabase(string sFolder, bool bReadOnly, bool bFailIfMissing, bool bOpen, string sFileName, string sOptions)
    {
        if (string.IsNullOrEmpty(sFileName))
        {
            var field = typeof(cEnumsAll.UpdateDatabase).GetField(cEnumsAll.UpdateDatabase.CompleteDatabase.ToString());
            sFileName = ((EnumStringAttribute)Attribute.GetCustomAttribute(field, typeof(EnumStringAttribute))).Value;
        }
        var builder = new SQLiteConnectionStringBuilder { DataSource = Path.Combine(sFolder, sFileName), ReadOnly = bReadOnly, FailIfMissing = bFailIfMissing };
        connectionString = builder.ConnectionString + (string.IsNullOrEmpty(sOptions) ? "" : ";" + sOptions);
        Connection = new SQLiteConnection(connectionString);
        if (bOpen)
            Connection.Open();
    }

    public SQLiteConnection GetConnection()
    {
        return Connection;
    }

    public string GetConnectionString()
    {
        return connectionString;
    }

    public int ExecuteQuery(string sQuery)
    {
        return WithOpenConnection(() => CreateCommand(sQuery).ExecuteNonQuery());
    }

    public bool IsTableExists(string sTableName)
    {
        return WithOpenConnection(() =>
        {
            var command = CreateCommand("select count(*) from sqlite_master where type = 'table' and name = @name");
            command.Parameters.AddWithValue("@name", sTableName);
            return Convert.ToInt64(command.ExecuteScalar()) > 0;
        });
    }

    public DataSet ExecuteSelect(string sQuery)
    {
        return WithOpenConnection(() =>
        {
            var dataSet = new DataSet();
            new SQLiteDataAdapter(CreateCommand(sQuery)).Fill(dataSet);
            return dataSet;
        });
    }

    public int GetInteger(string sQuery)
    {
        return WithOpenConnection(() => Convert.ToInt32(CreateCommand(sQuery).ExecuteScalar()));
    }

    public long GetRecordCount(string sTable, string sColumn, string sWhere)
    {
        return WithOpenConnection(() => Convert.ToInt64(CreateCommand(string.Format("select count({0}) from {1} where {2}", sColumn, sTable, sWhere)).ExecuteScalar()));
    }

    /// <summary>
    /// Fills AdapterDataSet from the query and prepares the commands that write its changes back.
    /// </summary>
    public void FillAdapter(string sQuery)
    {
        adapter = new SQLiteDataAdapter(CreateCommand(sQuery));
        new SQLiteCommandBuilder(adapter);
        AdapterDataSet = new DataSet();
        WithOpenConnection(() => adapter.Fill(AdapterDataSet));
    }

    public int UpdateAdapter()
    {
        return WithOpenConnection(() => adapter.Update(AdapterDataSet.Tables[0]));
    }

    /// <summary>
    /// Inserts one row; each value is stored as its field type says.
    /// </summary>
    public int InsertRecord(string sTable, string[] sColumns, byte[] nFieldTypes, string[] sValues)
    {
        return WithOpenConnection(() => BuildInsert(sTable, sColumns, nFieldTypes, sValues).ExecuteNonQuery());
    }

    /// <summary>
    /// Updates the rows that the condition selects; when there are none, inserts a row of the
    /// insert columns instead.
    /// </summary>
    public int UpsertRecord(string sTable, string[] sUpdateColumns, byte[] nUpdateTypes, string[] sUpdateValues, string sWhere,
        string[] sInsertColumns, byte[] nInsertTypes, string[] sInsertValues)
    {
        return WithOpenConnection(() =>
        {
            var update = CreateCommand(string.Format("update {0} set {1} where {2}", sTable,
                string.Join(", ", sUpdateColumns.Select((column, i) => string.Format("[{0}] = @p{1}", column, i))), sWhere));
            AddValues(update, nUpdateTypes, sUpdateValues);
            int count = update.ExecuteNonQuery();
            return count > 0 ? count : BuildInsert(sTable, sInsertColumns, nInsertTypes, sInsertValues).ExecuteNonQuery();
        });
    }

    private SQLiteCommand BuildInsert(string sTable, string[] sColumns, byte[] nFieldTypes, string[] sValues)
    {
        var command = CreateCommand(string.Format("insert into {0} ({1}) values ({2})", sTable,
            string.Join(", ", sColumns.Select(column => "[" + column + "]")),
            string.Join(", ", sColumns.Select((column, i) => "@p" + i))));
        AddValues(command, nFieldTypes, sValues);
        return command;
    }

    private static void AddValues(SQLiteCommand command, byte[] nFieldTypes, string[] sValues)
    {
        for (int i = 0; i < sValues.Length; i++)
            command.Parameters.AddWithValue("@p" + i, ToDatabaseValue((GetDatabaseFieldType)nFieldTypes[i], sValues[i]));
    }

    /// <summary>
    /// A BitField holds "True"/"False" as 1/0 and a number as that number; a counter holds text.
    /// </summary>
    private static object ToDatabaseValue(GetDatabaseFieldType type, string sValue)
    {
        if (sValue == null)
            return DBNull.Value;
        if (type == GetDatabaseFieldType.BitField)
        {
            bool flag;
            long number;
            if (bool.TryParse(sValue, out flag))
                return flag ? 1L : 0L;
            if (long.TryParse(sValue, NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
                return number;
        }
        return sValue;
    }

    private SQLiteCommand CreateCommand(string sQuery)
    {
        return new SQLiteCommand(sQuery, Connection);
    }

    private T WithOpenConnection<T>(Func<T> work)
    {
        bool opened = Connection.State == ConnectionState.Closed;
        if (opened)
            Connection.Open();
        try
        {
            return work();
        }
        finally
        {
            if (opened)
                Connection.Close();
        }
    }
}
