/*
 * Runs parameterized SQL through whichever DbProviderFactory sits in Proveedor. Each call opens
 * its own connection and disposes it before returning, so no connection outlives a call.
 * ObtenerDataTable, EjecutarScalar and EjecutarQuery all build their command with CrearComando.
 * LlenarCombo reads through ObtenerDataTable and binds the result, while LlenarListBox binds a
 * table the caller already has. TextBoxCantidadDecimal is a KeyPress filter for decimal
 * quantities.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Melvator
{
    public static class DataAccess
    {
        /// <summary>
        /// Shared by every call and replaced at startup from the configured provider name. It must
        /// be set before the first query, since each connection and adapter comes from it.
        /// </summary>
        public static DbProviderFactory Proveedor = SqlClientFactory.Instance;

        private static DbCommand CrearComando(DbConnection conexion, string query, object[] parametros)
        {
            DbCommand comando = conexion.CreateCommand();
            comando.CommandText = query;
            // Parameters are positional: the query names them @p0, @p1 and so on in the order
            // given. For example, ('x', null) binds @p0 = 'x' and @p1 = DBNull, because ADO.NET
            // takes DBNull.Value, not null, as SQL NULL.
            for (int i = 0; i < parametros.Length; i++)
            {
                DbParameter parametro = comando.CreateParameter();
                parametro.ParameterName = "@p" + i.ToString();
                parametro.Value = parametros[i] ?? DBNull.Value;
                comando.Parameters.Add(parametro);
            }
            return comando;
        }

        private static DbConnection AbrirConexion(string conexion)
        {
            DbConnection cn = Proveedor.CreateConnection();
            cn.ConnectionString = conexion;
            cn.Open();
            return cn;
        }

        public static DataTable ObtenerDataTable(string query, string conexion, params object[] parametros)
        {
            using (DbConnection cn = AbrirConexion(conexion))
            using (DbDataAdapter adaptador = Proveedor.CreateDataAdapter())
            {
                adaptador.SelectCommand = CrearComando(cn, query, parametros);
                DataTable dt = new DataTable();
                adaptador.Fill(dt);
                return dt;
            }
        }

        public static object EjecutarScalar(string query, string conexion, params object[] parametros)
        {
            using (DbConnection cn = AbrirConexion(conexion))
            using (DbCommand comando = CrearComando(cn, query, parametros))
            {
                return comando.ExecuteScalar();
            }
        }

        public static int EjecutarQuery(string query, string conexion, params object[] parametros)
        {
            using (DbConnection cn = AbrirConexion(conexion))
            using (DbCommand comando = CrearComando(cn, query, parametros))
            {
                return comando.ExecuteNonQuery();
            }
        }

        public static void LlenarCombo(string query, ComboBox combo, string valueMember, string displayMember, bool agregarPrimero, string textoPrimero, string conexion)
        {
            DataTable dt = ObtenerDataTable(query, conexion);
            if (agregarPrimero)
            {
                // The extra first row sets only the display column. Its value column stays DBNull,
                // and a displayMember that is not a column of the result makes this indexer throw.
                DataRow dr = dt.NewRow();
                dr[displayMember] = textoPrimero;
                dt.Rows.InsertAt(dr, 0);
            }
            combo.DisplayMember = displayMember;
            combo.ValueMember = valueMember;
            combo.DataSource = dt;
        }

        public static void LlenarListBox(DataTable tabla, ListBox lista, string valueMember, string displayMember)
        {
            lista.DisplayMember = displayMember;
            lista.ValueMember = valueMember;
            lista.DataSource = tabla;
        }

        public static void TextBoxCantidadDecimal(TextBox caja, KeyPressEventArgs e)
        {
            // Digits and control keys such as backspace always pass. Any other key is blocked
            // unless it is a '.' and the box holds no '.' yet, so typing 1 . 5 . leaves 1.5 and
            // the last dot is rejected.
            if (char.IsControl(e.KeyChar) || char.IsDigit(e.KeyChar))
                return;
            e.Handled = e.KeyChar != '.' || caja.Text.Contains(".");
        }
    }
}
