using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Stubs.SqlServer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Melvator.Tests
{
    // A database of its own on the SQL Server stand-in, and the forms opened on it as Program opens them.
    public sealed class BaseDePrueba : IDisposable
    {
        /// <summary>
        /// GetTempFileName creates an empty file, which SQLite opens as a database with no tables,
        /// so the first Open runs the schema script.
        /// </summary>
        private readonly string archivo = Path.GetTempFileName();
        public readonly string Conexion;

        public BaseDePrueba()
        {
            string carpeta = AppDomain.CurrentDomain.BaseDirectory;
            // Climbs parent folders until db/Melvator.sql appears. If it never does,
            // GetDirectoryName of the root gives null and Path.Combine throws.
            while (!File.Exists(Path.Combine(carpeta, "db", "Melvator.sql")))
                carpeta = Path.GetDirectoryName(carpeta);
            Conexion = "Data Source=" + archivo + ";Esquema=" + Path.Combine(carpeta, "db", "Melvator.sql");
            // Set on every construction because it is a static shared with all other tests.
            DataAccess.Proveedor = SqlServerStandIn.Instance;
        }

        public void Ejecutar(string sql)
        {
            DataAccess.EjecutarQuery(sql, Conexion);
        }

        public DataTable Consultar(string sql)
        {
            return DataAccess.ObtenerDataTable(sql, Conexion);
        }

        public object Valor(string sql)
        {
            return DataAccess.EjecutarScalar(sql, Conexion);
        }

        // The catalog rows that other parts of the program keep.
        public static BaseDePrueba ConCatalogos()
        {
            BaseDePrueba db = new BaseDePrueba();
            // Each call opens and closes its own connection; only the first one finds no tables
            // and runs the schema.
            db.Ejecutar("INSERT INTO Ciudad VALUES ('QUITO')");
            db.Ejecutar("INSERT INTO Ciudad VALUES ('AMBATO')");
            db.Ejecutar("INSERT INTO Sucursal VALUES ('MATRIZ')");
            db.Ejecutar("INSERT INTO AreaSucursal VALUES (1, 'BODEGA')");
            db.Ejecutar("INSERT INTO AreaSucursal VALUES (1, 'TALLER')");
            db.Ejecutar("INSERT INTO Trabajador VALUES ('1700000001', 'ANA', 'PEREZ')");
            db.Ejecutar("INSERT INTO Trabajador VALUES ('1700000002', 'LUIS', 'MORA')");
            db.Ejecutar("INSERT INTO Trabajador VALUES ('1700000003', 'CARLOS', 'VEGA')");
            return db;
        }

        public string[] Filas(string sql)
        {
            // Each row is joined with '|', so a row (1, 'QUITO') gives "1|QUITO" and a DBNull cell
            // prints as empty.
            return Consultar(sql).Rows.Cast<DataRow>().Select(r => string.Join("|", r.ItemArray)).ToArray();
        }

        public Form Abrir(params string[] args)
        {
            Form formulario = Program.CrearFormulario(args, Conexion);
            // DoEvents lets pending window messages run before the test continues.
            formulario.Show();
            Application.DoEvents();
            return formulario;
        }

        public void Dispose()
        {
            // The list is copied first because disposing a form removes it from OpenForms during
            // the loop.
            foreach (Form formulario in Application.OpenForms.Cast<Form>().ToList())
                formulario.Dispose();
            File.Delete(archivo);
        }
    }

    public static class Ui
    {
        public static T Control<T>(this Form formulario, string nombre) where T : Control
        {
            // The search includes nested controls, and Single throws when no control or more than
            // one control has that name.
            return (T)formulario.Controls.Find(nombre, true).Single();
        }

        public static void Pulsar(this Form formulario, string boton)
        {
            formulario.Control<Button>(boton).PerformClick();
        }

        public static void Texto(this Form formulario, string caja, string texto)
        {
            // This sets Text directly and skips any KeyPress filter, unlike Teclear.
            formulario.Control<Control>(caja).Text = texto;
        }

        public static void Seleccionar(this DataGridView grilla, int fila)
        {
            // As a mouse click does: the cell becomes current, then CellClick.
            DataGridViewCell celda = grilla.Rows[fila].Cells.Cast<DataGridViewCell>().First(c => c.Visible);
            grilla.CurrentCell = celda;
            // OnCellClick is protected, so reflection is the way to raise the grid's CellClick
            // handlers.
            typeof(DataGridView).GetMethod("OnCellClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(grilla, new object[] { new DataGridViewCellEventArgs(celda.ColumnIndex, fila) });
            Application.DoEvents();
        }

        // Types as the keyboard does: each key goes through KeyPress, and only a key it lets pass lands in the box.
        public static void Teclear(this Form formulario, string caja, string teclas)
        {
            TextBox texto = formulario.Control<TextBox>(caja);
            MethodInfo alPulsar = typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance);
            foreach (char tecla in teclas)
            {
                KeyPressEventArgs pulsacion = new KeyPressEventArgs(tecla);
                alPulsar.Invoke(texto, new object[] { pulsacion });
                if (!pulsacion.Handled)
                    texto.Text = tecla == '\b' ? texto.Text.Substring(0, texto.Text.Length - 1) : texto.Text + tecla;
            }
        }

        public static void Elegir(this Form formulario, string combo, string texto)
        {
            ComboBox lista = formulario.Control<ComboBox>(combo);
            // FindStringExact gives -1 when no item matches, and that clears the selection instead
            // of failing.
            lista.SelectedIndex = lista.FindStringExact(texto);
        }

        // Runs accion; each modal window that opens meanwhile goes to the next respuesta, in order.
        // Returns the texts of the message boxes that were answered.
        public static List<string> Responder(Action accion, params Action<Form>[] respuestas)
        {
            List<string> mensajes = new List<string>();
            HashSet<Form> vistos = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            Queue<Action<Form>> pendientes = new Queue<Action<Form>>(respuestas);
            List<string> inesperadas = new List<string>();
            // A Windows Forms timer ticks on the UI thread, so it keeps firing inside the message
            // loop of a modal window that accion opens and waits on.
            using (Timer reloj = new Timer { Interval = 50 })
            {
                reloj.Tick += delegate
                {
                    // vistos starts with the forms already open, so only windows opened during
                    // accion get answered, newest first.
                    Form abierto = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && !vistos.Contains(f));
                    if (abierto == null)
                        return;
                    vistos.Add(abierto);
                    // Only message boxes have this private field, so other windows answered here
                    // add no text.
                    FieldInfo texto = abierto.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    if (texto != null)
                        mensajes.Add((string)texto.GetValue(abierto));
                    if (pendientes.Count > 0)
                        pendientes.Dequeue()(abierto);
                    else
                    {
                        // A window with no response left is recorded and closed, which keeps
                        // accion from hanging and fails the assert below.
                        inesperadas.Add(abierto.Text);
                        abierto.Close();
                    }
                };
                reloj.Start();
                accion();
            }
            // These checks run after the timer is disposed. They fail when a response went unused
            // or an extra window appeared.
            Assert.Empty(pendientes);
            Assert.Empty(inesperadas);
            return mensajes;
        }

        // Clicks boton, reads the report window that opens and closes it.
        public static string Imprimir(Form formulario, string boton)
        {
            string reporte = null;
            Responder(() => formulario.Pulsar(boton), ventana =>
            {
                // DoEvents lets the report window's Load fill the viewer before its text is read.
                Application.DoEvents();
                reporte = ventana.Control<TextBox>("crystalReportViewer1").Text;
                ventana.Close();
            });
            return reporte;
        }

        public static Action<Form> Boton(DialogResult resultado)
        {
            // Mono's message box leaves DialogResult unset on its buttons; their text names it.
            return caja => caja.Controls.OfType<Button>().First(b => b.DialogResult == resultado || b.Text == resultado.ToString()).PerformClick();
        }

        /// <summary>
        /// Ready-made answers for Responder.
        /// </summary>
        public static readonly Action<Form> Si = Boton(DialogResult.Yes);
        public static readonly Action<Form> No = Boton(DialogResult.No);
        public static readonly Action<Form> Aceptar = Boton(DialogResult.OK);
    }
}
