/*
 * Drives the task form and its subtask dialog, checking the TareaCab, SubTarea and PasoSubTarea
 * tables they write. CrearTarea seeds rows straight into the database, AbrirEnTarea loads one of
 * them by selecting its grid row, and LlenarSubtarea builds the answer to the subtask dialog a
 * button raises. Ui.Responder presses a button and answers the dialogs it opens in turn, and the
 * tests compare its returned messages as well as the stored rows. These tests start from an empty
 * BaseDePrueba without catalogs.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Melvator.Tests
{
    public class TareaTests
    {
        /// <summary>
        /// Inserts a task with place PLANTA, then each subtask with orden counting from 1 and two
        /// steps named after it; for ABRIR the steps are PASO A DE ABRIR and PASO B DE ABRIR. The
        /// new keys are read back with MAX, which gives the rows just inserted while nothing else
        /// writes between the calls.
        /// </summary>
        private static void CrearTarea(BaseDePrueba db, string codigo, string descripcion, params string[] subtareas)
        {
            db.Ejecutar("INSERT INTO TareaCab VALUES ('" + codigo + "', '" + descripcion + "', 'PLANTA')");
            object tarea = db.Valor("SELECT MAX(codigo_tarea) FROM TareaCab");
            for (int i = 0; i < subtareas.Length; i++)
            {
                db.Ejecutar("INSERT INTO SubTarea VALUES (" + tarea + ", " + (i + 1) + ", '" + subtareas[i] + "', 'PELIGRO', 'RIESGO', 'CASCO', 'CONOS')");
                object subtarea = db.Valor("SELECT MAX(codigo_subtarea) FROM SubTarea");
                db.Ejecutar("INSERT INTO PasoSubTarea VALUES (" + subtarea + ", 'PASO A DE " + subtareas[i] + "')");
                db.Ejecutar("INSERT INTO PasoSubTarea VALUES (" + subtarea + ", 'PASO B DE " + subtareas[i] + "')");
            }
        }

        /// <summary>
        /// Selecting a row in the general grid is what loads that task's fields and subtasks into
        /// the form.
        /// </summary>
        private static Form AbrirEnTarea(BaseDePrueba db, int fila)
        {
            Form tarea = db.Abrir("Tarea");
            tarea.Control<DataGridView>("dgvGeneral").Seleccionar(fila);
            return tarea;
        }

        /// <summary>
        /// Returns the dialog answer rather than running it, so a test can inspect the dialog
        /// first; each step is typed and added in order before saving.
        /// </summary>
        private static Action<Form> LlenarSubtarea(string nombre, params string[] pasos)
        {
            return dialogo =>
            {
                dialogo.Texto("txtSubtarea", nombre);
                dialogo.Texto("txtPeligros", "caida");
                dialogo.Texto("txtRiesgos", "golpe");
                dialogo.Texto("txtProtPersonal", "arnes");
                dialogo.Texto("txtProtColectiva", "baranda");
                foreach (string paso in pasos)
                {
                    dialogo.Texto("txtPaso", paso);
                    dialogo.Pulsar("btnAgregar");
                }
                dialogo.Pulsar("btnGuardar");
            };
        }

        [Fact]
        public void Nuevo_numera_el_codigo_y_Guardar_crea_la_tarea()
        {
            using (BaseDePrueba db = new BaseDePrueba())
            {
                Form tarea = db.Abrir("Tarea");
                // On an empty TareaCab the next code is 001.
                tarea.Pulsar("btnNuevo");
                Assert.Equal("001", tarea.Control<TextBox>("txtCodigo").Text);
                tarea.Texto("txtDescripcion", "revisar tablero");
                tarea.Texto("txtLugar", "planta");

                // Saving asks for confirmation (Si) and then reports success (Aceptar). Free text
                // is stored upper-cased, the code moves on to 002, and the grid reloads with the
                // new row.
                Ui.Responder(() => tarea.Pulsar("btnGuardar"), Ui.Si, Ui.Aceptar);

                DataRow fila = db.Consultar("SELECT * FROM TareaCab").Rows.Cast<DataRow>().Single();
                Assert.Equal(new object[] { "001", "REVISAR TABLERO", "PLANTA" }, new[] { fila["codigo_interno"], fila["descripcion"], fila["lugar_realizacion"] });
                Assert.Equal("002", tarea.Control<TextBox>("txtCodigo").Text);
                DataGridView lista = tarea.Control<DataGridView>("dgvGeneral");
                Assert.Equal(1, ((DataTable)lista.DataSource).Rows.Count);

                // The saved task can be chosen and changed at once.
                lista.Seleccionar(0);
                Assert.True(tarea.Control<TextBox>("txtDescripcion").Enabled && tarea.Control<Button>("btnGuardar").Enabled);
            }
        }

        [Fact]
        public void Buscar_filtra_por_descripcion_y_por_codigo()
        {
            using (BaseDePrueba db = new BaseDePrueba())
            {
                CrearTarea(db, "001", "REVISAR TABLERO");
                CrearTarea(db, "002", "CAMBIAR BOMBA");
                Form tarea = db.Abrir("Tarea");
                DataGridView lista = tarea.Control<DataGridView>("dgvGeneral");

                // By default the search matches any part of the description regardless of case, so
                // bomba finds CAMBIAR BOMBA.
                tarea.Texto("txtBuscar", "bomba");
                Assert.Equal(new[] { "002" }, ((DataTable)lista.DataSource).Rows.Cast<DataRow>().Select(r => r["codigo_interno"]));

                // Index 1 switches the search to the code column.
                tarea.Control<ComboBox>("cboBuscar").SelectedIndex = 1;
                tarea.Texto("txtBuscar", "001");
                Assert.Equal(new[] { "REVISAR TABLERO" }, ((DataTable)lista.DataSource).Rows.Cast<DataRow>().Select(r => r["descripcion"]));
            }
        }

        [Fact]
        public void Elegir_una_tarea_muestra_sus_datos_y_subtareas()
        {
            using (BaseDePrueba db = new BaseDePrueba())
            {
                CrearTarea(db, "001", "REVISAR TABLERO", "ABRIR", "MEDIR");
                CrearTarea(db, "002", "CAMBIAR BOMBA");

                Form tarea = AbrirEnTarea(db, 0);
                Assert.Equal("REVISAR TABLERO", tarea.Control<TextBox>("txtDescripcion").Text);
                Assert.Equal("PLANTA", tarea.Control<TextBox>("txtLugar").Text);
                Assert.Equal(new[] { "ABRIR", "MEDIR" }, ((Tarea)tarea).dtSubTareas.Rows.Cast<DataRow>().Select(r => r["descripcion_subtarea"]));

                // Picking a task without subtasks clears the previous task's list instead of
                // keeping it.
                tarea.Control<DataGridView>("dgvGeneral").Seleccionar(1);
                Assert.Equal("002", tarea.Control<TextBox>("txtCodigo").Text);
                Assert.Empty(((Tarea)tarea).dtSubTareas.Rows);
            }
        }

        [Fact]
        public void Guardar_cambia_la_descripcion_y_el_lugar()
        {
            using (BaseDePrueba db = new BaseDePrueba())
            {
                CrearTarea(db, "001", "REVISAR TABLERO", "ABRIR");
                Form tarea = AbrirEnTarea(db, 0);
                tarea.Texto("txtDescripcion", "revisar tablero principal");
                tarea.Texto("txtLugar", "bodega");

                Ui.Responder(() => tarea.Pulsar("btnGuardar"), Ui.Si, Ui.Aceptar);

                DataRow fila = db.Consultar("SELECT * FROM TareaCab").Rows[0];
                Assert.Equal("REVISAR TABLERO PRINCIPAL", fila["descripcion"]);
                Assert.Equal("BODEGA", fila["lugar_realizacion"]);
            }
        }

        [Fact]
        public void Nueva_subtarea_es_la_primera_de_su_tarea_y_guarda_sus_pasos()
        {
            using (BaseDePrueba db = new BaseDePrueba())
            {
                CrearTarea(db, "001", "REVISAR TABLERO");
                Form tarea = AbrirEnTarea(db, 0);
                string nombreTarea = null;

                // The dialog shows the parent task's description. The new subtask gets orden 1,
                // and its steps keep the order they were added in.
                Ui.Responder(() => tarea.Pulsar("btnSubtarea"), dialogo =>
                {
                    nombreTarea = dialogo.Control<TextBox>("txtTarea").Text;
                    LlenarSubtarea("abrir tablero", "cortar energia", "abrir puerta")(dialogo);
                });

                Assert.Equal("REVISAR TABLERO", nombreTarea);
                DataRow subtarea = db.Consultar("SELECT * FROM SubTarea").Rows.Cast<DataRow>().Single();
                Assert.Equal(new object[] { 1L, "ABRIR TABLERO", "CAIDA", "GOLPE", "ARNES", "BARANDA" },
                    new[] { subtarea["orden"], subtarea["descripcion"], subtarea["peligro"], subtarea["riesgo"], subtarea["proteccion_personal"], subtarea["proteccion_colectiva"] });
                Assert.Equal(new[] { "CORTAR ENERGIA", "ABRIR PUERTA" },
                    db.Filas("SELECT descripcion FROM PasoSubTarea WHERE codigo_subtarea = " + subtarea["codigo_subtarea"]));

                // The new row is the stored subtask: editing it at once shows its steps.
                object[] pasos = null;
                // Row 0 is the subtask just saved, and btnSalir closes the dialog without saving.
                tarea.Control<DataGridView>("dgvSubtarea").Seleccionar(0);
                Ui.Responder(() => tarea.Pulsar("btnEditar"), dialogo =>
                {
                    pasos = dialogo.Control<ListBox>("listPasos").Items.Cast<object>().ToArray();
                    dialogo.Pulsar("btnSalir");
                });
                Assert.Equal(new object[] { "CORTAR ENERGIA", "ABRIR PUERTA" }, pasos);
            }
        }

        [Fact]
        public void Editar_subtarea_muestra_y_guarda_textos_y_pasos()
        {
            using (BaseDePrueba db = new BaseDePrueba())
            {
                CrearTarea(db, "001", "REVISAR TABLERO", "ABRIR", "MEDIR");
                Form tarea = AbrirEnTarea(db, 0);
                // Row 1 is MEDIR, so the dialog must load MEDIR's own texts and steps, not those
                // of ABRIR.
                tarea.Control<DataGridView>("dgvSubtarea").Seleccionar(1);
                object[] pasos = null;
                string peligros = null;

                Ui.Responder(() => tarea.Pulsar("btnEditar"), dialogo =>
                {
                    ListBox lista = dialogo.Control<ListBox>("listPasos");
                    pasos = lista.Items.Cast<object>().ToArray();
                    peligros = dialogo.Control<TextBox>("txtPeligros").Text;
                    dialogo.Texto("txtPeligros", "electrico");
                    // Removes PASO A DE MEDIR and appends USAR DETECTOR before saving.
                    lista.SelectedIndex = 0;
                    dialogo.Pulsar("btnQuitar");
                    dialogo.Texto("txtPaso", "usar detector");
                    dialogo.Pulsar("btnAgregar");
                    dialogo.Pulsar("btnGuardar");
                });

                Assert.Equal(new object[] { "PASO A DE MEDIR", "PASO B DE MEDIR" }, pasos);
                Assert.Equal("PELIGRO", peligros);
                DataRow medir = db.Consultar("SELECT * FROM SubTarea WHERE descripcion = 'MEDIR'").Rows[0];
                Assert.Equal("ELECTRICO", medir["peligro"]);
                // Editing keeps the subtask's position, and ABRIR's two steps are left as they
                // were.
                Assert.Equal(2L, medir["orden"]);
                Assert.Equal(new[] { "PASO B DE MEDIR", "USAR DETECTOR" },
                    db.Filas("SELECT descripcion FROM PasoSubTarea WHERE codigo_subtarea = " + medir["codigo_subtarea"]));
                Assert.Equal(2L, db.Valor("SELECT COUNT(*) FROM PasoSubTarea WHERE descripcion LIKE '%ABRIR'"));
            }
        }

        [Fact]
        public void Quitar_subtarea_borra_sus_pasos_y_renumera_las_demas()
        {
            using (BaseDePrueba db = new BaseDePrueba())
            {
                CrearTarea(db, "001", "REVISAR TABLERO", "ABRIR", "MEDIR", "CERRAR");
                Form tarea = AbrirEnTarea(db, 0);
                tarea.Control<DataGridView>("dgvSubtarea").Seleccionar(1);

                // Removing MEDIR (orden 2) deletes its two steps and closes the gap: CERRAR moves
                // from 3 to 2, leaving four steps in all.
                Ui.Responder(() => tarea.Pulsar("btnQuitar"), Ui.Si);

                Assert.Equal(new[] { "ABRIR|1", "CERRAR|2" }, db.Filas("SELECT descripcion, orden FROM SubTarea ORDER BY orden"));
                Assert.Equal(0L, db.Valor("SELECT COUNT(*) FROM PasoSubTarea WHERE descripcion LIKE '%MEDIR'"));
                Assert.Equal(4L, db.Valor("SELECT COUNT(*) FROM PasoSubTarea"));

                // When the database fails, the user is told and the subtask stays listed.
                db.Ejecutar("DROP TABLE PasoSubTarea");
                // With the steps table dropped the removal fails. The second message is the
                // database error naming the table, and both the list and SubTarea keep their two
                // rows.
                tarea.Control<DataGridView>("dgvSubtarea").Seleccionar(0);
                Assert.Contains("PasoSubTarea", Ui.Responder(() => tarea.Pulsar("btnQuitar"), Ui.Si, Ui.Aceptar)[1]);
                Assert.Equal(2, ((Tarea)tarea).dtSubTareas.Rows.Count);
                Assert.Equal(2L, db.Valor("SELECT COUNT(*) FROM SubTarea"));
            }
        }

        [Fact]
        public void Quitar_subtarea_respondiendo_no_la_deja()
        {
            using (BaseDePrueba db = new BaseDePrueba())
            {
                CrearTarea(db, "001", "REVISAR TABLERO", "ABRIR", "MEDIR");
                Form tarea = AbrirEnTarea(db, 0);
                tarea.Control<DataGridView>("dgvSubtarea").Seleccionar(0);

                // Answering No leaves both the database and the list as they were.
                Ui.Responder(() => tarea.Pulsar("btnQuitar"), Ui.No);

                Assert.Equal(2L, db.Valor("SELECT COUNT(*) FROM SubTarea"));
                Assert.Equal(2, ((Tarea)tarea).dtSubTareas.Rows.Count);
            }
        }

        [Fact]
        public void Imprimir_muestra_las_subtareas_y_sus_pasos()
        {
            using (BaseDePrueba db = new BaseDePrueba())
            {
                CrearTarea(db, "001", "REVISAR TABLERO", "ABRIR", "MEDIR");
                Form tarea = AbrirEnTarea(db, 0);
                // The report text starts with the report's name and lists every step of both
                // subtasks of the chosen task.
                string reporte = Ui.Imprimir(tarea, "btnImprimir");

                Assert.StartsWith("rptTareas", reporte);
                foreach (string texto in new[] { "PASO A DE ABRIR", "PASO B DE ABRIR", "PASO A DE MEDIR", "PASO B DE MEDIR" })
                    Assert.Contains(texto, reporte);
            }
        }

        [Fact]
        public void Sin_descripcion_avisa_y_no_guarda_ni_abre_la_subtarea()
        {
            using (BaseDePrueba db = new BaseDePrueba())
            {
                CrearTarea(db, "001", "REVISAR TABLERO", "ABRIR");
                Form tarea = db.Abrir("Tarea");
                tarea.Pulsar("btnNuevo");
                tarea.Texto("txtLugar", "planta");
                // The confirmation comes before the description check, so the warning appears only
                // after Si, and nothing is written.
                Assert.Equal(new[] { "¿Está seguro que desea crear el registro?", "Debe ingresar la descripción." },
                    Ui.Responder(() => tarea.Pulsar("btnGuardar"), Ui.Si, Ui.Aceptar));
                Assert.Equal(1L, db.Valor("SELECT COUNT(*) FROM TareaCab"));

                tarea.Control<DataGridView>("dgvGeneral").Seleccionar(0);
                tarea.Texto("txtDescripcion", "");
                // The subtask button checks the task description on screen, so clearing it blocks
                // the dialog, and SubTarea keeps its one row.
                Assert.Equal(new[] { "Debe ingresar la descripción de la tarea." },
                    Ui.Responder(() => tarea.Pulsar("btnSubtarea"), Ui.Boton(DialogResult.OK)));
                Assert.Equal(1L, db.Valor("SELECT COUNT(*) FROM SubTarea"));
            }
        }
    }
}
