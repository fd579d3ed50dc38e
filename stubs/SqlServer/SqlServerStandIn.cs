// Stand-in for SQL Server, which can't be had here: an ADO.NET provider that hands the
// program's T-SQL on to SQLite (Mono.Data.Sqlite), translating at execution what SQL Server
// does and SQLite doesn't. Connection string: "Data Source=FILE;Esquema=SCRIPT"; opening a
// database that has no tables runs SCRIPT first.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace Stubs.SqlServer
{
    public sealed class SqlServerStandIn : DbProviderFactory
    {
        public static readonly SqlServerStandIn Instance = new SqlServerStandIn();

        public override DbConnection CreateConnection()
        {
            return new StandInConnection();
        }

        public override DbDataAdapter CreateDataAdapter()
        {
            return new StandInDataAdapter();
        }
    }

    public sealed class StandInDataAdapter : DbDataAdapter
    {
    }

    public sealed class StandInConnection : DbConnection
    {
        internal readonly SqliteConnection Interna = new SqliteConnection();
        private string cadena = string.Empty;
        private string esquema;

        public override string ConnectionString
        {
            get { return cadena; }
            // SqlConnection rejects keywords it doesn't know. This one instead takes an Esquema
            // key, keeps it apart and gives SQLite only the rest of the string.
            set
            {
                cadena = value ?? string.Empty;
                DbConnectionStringBuilder partes = new DbConnectionStringBuilder { ConnectionString = cadena };
                object valor;
                esquema = partes.TryGetValue("Esquema", out valor) ? valor.ToString() : null;
                partes.Remove("Esquema");
                Interna.ConnectionString = partes.ConnectionString;
            }
        }

        public override string Database { get { return Interna.Database; } }
        public override string DataSource { get { return Interna.DataSource; } }
        public override string ServerVersion { get { return Interna.ServerVersion; } }
        public override ConnectionState State { get { return Interna.State; } }

        public override void ChangeDatabase(string databaseName)
        {
            Interna.ChangeDatabase(databaseName);
        }

        /// <summary>
        /// Also unlike SQL Server, when Esquema was given and the database has no tables, the whole
        /// script at that path runs once before use.
        /// </summary>
        public override void Open()
        {
            Interna.Open();
            if (esquema == null)
                return;
            using (DbCommand tablas = CreateCommand())
            {
                tablas.CommandText = "SELECT COUNT(*) FROM sqlite_master WHERE type = 'table'";
                if (Convert.ToInt64(tablas.ExecuteScalar()) > 0)
                    return;
                tablas.CommandText = File.ReadAllText(esquema);
                tablas.ExecuteNonQuery();
            }
        }

        public override void Close()
        {
            Interna.Close();
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            return Interna.BeginTransaction(isolationLevel);
        }

        protected override DbCommand CreateDbCommand()
        {
            return new StandInCommand { Connection = this };
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Interna.Dispose();
            base.Dispose(disposing);
        }
    }

    public sealed class StandInCommand : DbCommand
    {
        private readonly SqliteCommand interno = new SqliteCommand();
        private StandInConnection conexion;

        public override string CommandText { get; set; }

        public override int CommandTimeout
        {
            get { return interno.CommandTimeout; }
            set { interno.CommandTimeout = value; }
        }

        public override CommandType CommandType
        {
            get { return interno.CommandType; }
            set { interno.CommandType = value; }
        }

        public override bool DesignTimeVisible
        {
            get { return interno.DesignTimeVisible; }
            set { interno.DesignTimeVisible = value; }
        }

        public override UpdateRowSource UpdatedRowSource
        {
            get { return interno.UpdatedRowSource; }
            set { interno.UpdatedRowSource = value; }
        }

        protected override DbConnection DbConnection
        {
            get { return conexion; }
            set
            {
                conexion = (StandInConnection)value;
                interno.Connection = conexion == null ? null : conexion.Interna;
            }
        }

        protected override DbParameterCollection DbParameterCollection { get { return interno.Parameters; } }

        protected override DbTransaction DbTransaction
        {
            get { return interno.Transaction; }
            set { interno.Transaction = (SqliteTransaction)value; }
        }

        public override void Cancel()
        {
            interno.Cancel();
        }

        public override void Prepare()
        {
            Preparar().Prepare();
        }

        protected override DbParameter CreateDbParameter()
        {
            return interno.CreateParameter();
        }

        public override int ExecuteNonQuery()
        {
            return Preparar().ExecuteNonQuery();
        }

        public override object ExecuteScalar()
        {
            return Preparar().ExecuteScalar();
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            return Preparar().ExecuteReader(behavior);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                interno.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// SqlCommand sends its text as written; here CommandText is rewritten for SQLite at every
        /// execution.
        /// </summary>
        private SqliteCommand Preparar()
        {
            interno.CommandText = Traducir(CommandText ?? string.Empty);
            return interno;
        }

        private static readonly Regex Fecha = new Regex(@"^(\d{2})/(\d{2})/(\d{4})( \d{2}:\d{2}:\d{2})?$");
        private static readonly Regex Insercion = new Regex(@"^(\s*INSERT\s+INTO\s+(\w+)\s+VALUES\s*\()", RegexOptions.IgnoreCase);
        private static readonly Regex UltimaIdentidad = new Regex(@"\s*SELECT\s+@@IDENTITY\s*$", RegexOptions.IgnoreCase);

        // Splits the text into pieces outside and inside string literals ('...', with '' inside).
        private static List<string> Partir(string sql)
        {
            List<string> piezas = new List<string>();
            StringBuilder actual = new StringBuilder();
            bool enLiteral = false;
            for (int i = 0; i < sql.Length; i++)
            {
                char c = sql[i];
                if (c == '\'' && enLiteral && i + 1 < sql.Length && sql[i + 1] == '\'')
                {
                    actual.Append("''");
                    i++;
                    continue;
                }
                if (c == '\'' && !enLiteral)
                {
                    piezas.Add(actual.ToString());
                    actual.Clear();
                }
                actual.Append(c);
                if (c == '\'' && enLiteral)
                {
                    piezas.Add(actual.ToString());
                    actual.Clear();
                }
                if (c == '\'')
                    enLiteral = !enLiteral;
            }
            piezas.Add(actual.ToString());
            return piezas;
        }

        private string Traducir(string sql)
        {
            // Even indexes are outside literals, odd ones are literals.
            List<string> piezas = Partir(sql);
            for (int i = 0; i < piezas.Count; i++)
            {
                string pieza = piezas[i];
                if (i % 2 == 1)
                {
                    Match fecha = Fecha.Match(pieza.Trim('\''));
                    if (fecha.Success)
                        pieza = "'" + fecha.Groups[3].Value + "-" + fecha.Groups[2].Value + "-" + fecha.Groups[1].Value + fecha.Groups[4].Value + "'";
                }
                else
                {
                    pieza = Regex.Replace(pieza, @"\bISNULL\s*\(", "IFNULL(", RegexOptions.IgnoreCase);
                    pieza = Regex.Replace(pieza, @"\bIDENTITY\s*\(\s*1\s*,\s*1\s*\)", string.Empty, RegexOptions.IgnoreCase);
                    if (i > 0)
                        pieza = Regex.Replace(pieza, @"^(\s*)\+", "$1||");
                    if (i < piezas.Count - 1)
                        pieza = Regex.Replace(pieza, @"\+(\s*)$", "||$1");
                    if (i == piezas.Count - 1)
                        pieza = UltimaIdentidad.Replace(pieza, "; SELECT last_insert_rowid()");
                    if (i == 0)
                        pieza = Insercion.Replace(pieza, m => TieneIdentidad(m.Groups[2].Value) ? m.Value + "NULL, " : m.Value);
                }
                piezas[i] = pieza;
            }
            return string.Concat(piezas);
        }

        // SQL Server fills an identity column itself; SQLite needs NULL in its INTEGER PRIMARY KEY.
        private bool TieneIdentidad(string tabla)
        {
            using (SqliteCommand columnas = new SqliteCommand("PRAGMA table_info(" + tabla + ")", conexion.Interna))
            using (SqliteDataReader lector = columnas.ExecuteReader())
            {
                while (lector.Read())
                {
                    if (Convert.ToInt64(lector["pk"]) == 1 && string.Equals(lector["type"].ToString(), "INTEGER", StringComparison.OrdinalIgnoreCase))
                        return true;
                }
            }
            return false;
        }
    }
}
