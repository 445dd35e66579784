// Stand-in for the OLE DB provider, which Mono does not implement ("OleDb is not implemented"):
// only the members this site calls, handing on to Mono's System.Data.Odbc and the MariaDB ODBC
// driver, as the MSDASQL provider does on Windows. The OLE DB connection string names the ODBC
// driver; its Provider= part is dropped. ODBC errors surface as OleDbException.
using System.Data.Odbc;
using System.Text.RegularExpressions;

namespace System.Data.OleDb
{
    public class OleDbException : Exception
    {
        public OleDbException(OdbcException inner) : base(inner.Message, inner) { }

        internal static T Wrap<T>(Func<T> call)
        {
            try { return call(); }
            catch (OdbcException err) { throw new OleDbException(err); }
        }
    }

    /// <summary>
    /// Unlike the library's OleDbConnection, this class is not IDisposable, so it cannot be used in
    /// a using block.
    /// </summary>
    public class OleDbConnection
    {
        internal readonly OdbcConnection Odbc;

        public OleDbConnection(string connectionString)
        {
            Odbc = new OdbcConnection(Regex.Replace(connectionString, @"Provider\s*=[^;]*;?", "", RegexOptions.IgnoreCase));
        }

        public void Open() { OleDbException.Wrap(() => { Odbc.Open(); return 0; }); }

        public void Close() { Odbc.Close(); }

        public OleDbTransaction BeginTransaction()
        {
            return new OleDbTransaction(OleDbException.Wrap(() => Odbc.BeginTransaction()));
        }
    }

    public class OleDbTransaction
    {
        internal readonly OdbcTransaction Odbc;

        internal OleDbTransaction(OdbcTransaction odbc) { Odbc = odbc; }

        public void Commit() { OleDbException.Wrap(() => { Odbc.Commit(); return 0; }); }

        public void Rollback() { OleDbException.Wrap(() => { Odbc.Rollback(); return 0; }); }
    }

    public class OleDbParameterCollection
    {
        private readonly OdbcParameterCollection mOdbc;

        internal OleDbParameterCollection(OdbcParameterCollection odbc) { mOdbc = odbc; }

        /// <summary>
        /// Returns nothing here, unlike the library's AddWithValue, which returns the new
        /// OleDbParameter.
        /// </summary>
        public void AddWithValue(string parameterName, object value) { mOdbc.AddWithValue(parameterName, value); }
    }

    public class OleDbCommand
    {
        internal readonly OdbcCommand Odbc;

        public OleDbCommand(string cmdText, OleDbConnection connection)
        {
            Odbc = new OdbcCommand(cmdText, connection.Odbc);
            Parameters = new OleDbParameterCollection(Odbc.Parameters);
        }

        public OleDbParameterCollection Parameters { get; private set; }

        /// <summary>
        /// Set-only here; the library's OleDbCommand.Transaction also has a getter.
        /// </summary>
        public OleDbTransaction Transaction { set { Odbc.Transaction = value.Odbc; } }

        public OleDbDataReader ExecuteReader() { return new OleDbDataReader(OleDbException.Wrap(() => Odbc.ExecuteReader())); }

        public object ExecuteScalar() { return OleDbException.Wrap(() => Odbc.ExecuteScalar()); }

        public int ExecuteNonQuery() { return OleDbException.Wrap(() => Odbc.ExecuteNonQuery()); }
    }

    public class OleDbDataReader
    {
        private readonly OdbcDataReader mOdbc;

        internal OleDbDataReader(OdbcDataReader odbc) { mOdbc = odbc; }

        public object this[string name] { get { return OleDbException.Wrap(() => mOdbc[name]); } }

        public bool Read() { return OleDbException.Wrap(() => mOdbc.Read()); }

        public void Close() { mOdbc.Close(); }
    }

    public class OleDbDataAdapter
    {
        public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection)
        {
            SelectCommand = new OleDbCommand(selectCommandText, selectConnection);
        }

        public OleDbCommand SelectCommand { get; private set; }

        public int Fill(DataSet dataSet, string srcTable)
        {
            return OleDbException.Wrap(() => new OdbcDataAdapter(SelectCommand.Odbc).Fill(dataSet, srcTable));
        }
    }
}
