// Stand-in for Microsoft's Jet OLE DB 4.0 provider (System.Data.OleDb): Jet is a Windows engine, and
// Mono's own System.Data.OleDb is not implemented. It has only the members that src/ calls. The Data
// Source file is opened as a SQLite database through Mono.Data.Sqlite; where it is missing, it is made
// from the .sql file of the same name beside it. The password is not checked: SQLite has none. Where the
// Extended Properties name Excel, the file is an Excel 97-2003 workbook, read through ExcelDataReader.
using System.IO;
using ExcelDataReader;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    class OleDbConnection : IDisposable
    {
        internal string lujing;
        internal bool excel;
        internal SqliteConnection sqlite;

        public OleDbConnection(string connStr)
        {
            foreach (string bufen in connStr.Split(';'))
            {
                string[] zhi = bufen.Split(new[] { '=' }, 2);
                if (zhi[0].Trim() == "Data Source") lujing = zhi[1].Trim().Trim('\'').Replace('\\', '/');
                if (zhi[0].Trim() == "Extended Properties") excel = zhi[1].Contains("Excel");
            }
        }

        public void Open()
        {
            string jiegou = File.Exists(lujing) ? null : File.ReadAllText(Path.ChangeExtension(lujing, ".sql"));
            sqlite = new SqliteConnection("Data Source=" + lujing);
            sqlite.Open();
            if (jiegou != null) new SqliteCommand(jiegou, sqlite).ExecuteNonQuery();
        }

        public void Close()
        {
            if (sqlite != null) sqlite.Close();
        }

        public void Dispose() { Close(); }

        public OleDbTransaction BeginTransaction()
        {
            // deferred, as Jet: a transaction that is never ended locks nothing until it writes
            return new OleDbTransaction { sqlite = sqlite.BeginTransaction(IsolationLevel.ReadCommitted) };
        }
    }

    class OleDbTransaction
    {
        internal SqliteTransaction sqlite;

        public void Commit() { sqlite.Commit(); }
    }

    class OleDbParameterCollection
    {
        internal SqliteParameterCollection sqlite;

        // "?" is SQLite's nameless placeholder, bound in order; "@name" binds by name
        public void AddWithValue(string name, object value) { sqlite.AddWithValue(name == "?" ? null : name, value); }
    }

    class OleDbCommand
    {
        internal SqliteCommand sqlite;

        public OleDbCommand(string sql, OleDbConnection conn)
        {
            sqlite = new SqliteCommand(sql);
            Parameters = new OleDbParameterCollection { sqlite = sqlite.Parameters };
            Connection = conn;
        }

        public OleDbParameterCollection Parameters { get; private set; }
        public OleDbConnection Connection { get; set; }
        public OleDbTransaction Transaction { get; set; }

        internal SqliteCommand zhunbei()
        {
            sqlite.Connection = Connection.sqlite;
            if (Transaction != null) sqlite.Transaction = Transaction.sqlite;
            return sqlite;
        }

        public int ExecuteNonQuery() { return zhunbei().ExecuteNonQuery(); }
        public OleDbDataReader ExecuteReader() { return new OleDbDataReader { sqlite = zhunbei().ExecuteReader() }; }
        public void Dispose() { sqlite.Dispose(); }
    }

    class OleDbDataReader
    {
        internal SqliteDataReader sqlite;

        public bool Read() { return sqlite.Read(); }
        public object GetValue(int i) { return sqlite.GetValue(i); }
        public void Close() { sqlite.Close(); }
    }

    class OleDbDataAdapter
    {
        public OleDbDataAdapter(string sql, OleDbConnection conn) : this(new OleDbCommand(sql, conn)) { }
        public OleDbDataAdapter(OleDbCommand cmd) { SelectCommand = cmd; }

        public OleDbCommand SelectCommand { get; set; }

        public int Fill(DataSet ds, string biao)
        {
            if (SelectCommand.Connection.excel) return excel(ds, biao);
            using (SqliteDataAdapter da = new SqliteDataAdapter(SelectCommand.zhunbei())) return da.Fill(ds, biao);
        }

        public void Dispose() { }

        // the sheet named in "[name$]" of the SELECT; its first row gives the column names (HDR=Yes)
        int excel(DataSet ds, string biao)
        {
            string sql = SelectCommand.sqlite.CommandText;
            int kai = sql.IndexOf('[') + 1;
            string sheet = sql.Substring(kai, sql.IndexOf("$]") - kai);
            DataTable t = ds.Tables.Add(biao);
            using (FileStream fs = File.OpenRead(SelectCommand.Connection.lujing))
            using (IExcelDataReader dr = ExcelReaderFactory.CreateBinaryReader(fs))
            {
                while (dr.Name != sheet)
                    if (!dr.NextResult()) throw new InvalidOperationException("'" + sheet + "$' is not a valid name");
                dr.Read();
                for (int i = 0; i < dr.FieldCount; i++) t.Columns.Add(Convert.ToString(dr.GetValue(i)), typeof(object));
                while (dr.Read())
                {
                    object[] hang = new object[dr.FieldCount];
                    dr.GetValues(hang);
                    t.Rows.Add(hang);
                }
            }
            return t.Rows.Count;
        }
    }
}
