/*
 * Drives the training plan form and checks the PlanCapacitacion row and the participant rows in
 * PlanCapacitacionSucursal and PlanCapacitacionTrab. NuevoPlan fills the common fields, Agregar
 * adds a chosen combo item to the participant list, and Guardar saves expecting the success
 * message. The participant radio buttons decide which list is in use: the default stores T with no
 * detail rows, rbPartic2 stores C with centers, and rbPartic3 stores P with workers.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Melvator.Tests
{
    public class PlanCapacitacionDetTests
    {
        private static Form NuevoPlan(BaseDePrueba db, string tema)
        {
            Form form = db.Abrir("PlanCapacitacionDet");
            form.Texto("txtTema", tema);
            form.Texto("txtObjetivos", "conocer las normas");
            form.Control<DateTimePicker>("txtFechaInicio").Value = new DateTime(2026, 4, 1);
            // Only the times of the hour pickers count; joined with the dates they give
            // fecha_inicio 2026-04-01 09:00 and fecha_fin 2026-04-02 17:30.
            form.Control<DateTimePicker>("txtHoraInicio").Value = new DateTime(2026, 12, 14, 9, 0, 0);
            form.Control<DateTimePicker>("txtFechaFin").Value = new DateTime(2026, 4, 2);
            form.Control<DateTimePicker>("txtHoraFin").Value = new DateTime(2026, 12, 14, 17, 30, 0);
            form.Texto("txtFacilitador", "marta gil");
            // The box is cleared so it holds only the typed characters; 150.50 is stored as 150.5
            // and shown back as 150.50.
            form.Texto("txtCosto", "");
            form.Teclear("txtCosto", "150.50");
            return form;
        }

        private static void Agregar(Form form, string combo, string texto)
        {
            form.Elegir(combo, texto);
            form.Pulsar("btnAgregar");
        }

        private static object[] Lista(Form form)
        {
            ListBox lista = form.Control<ListBox>("listDetalle");
            // GetItemText returns what the list displays for each item, so bound rows compare as
            // their visible names.
            return lista.Items.Cast<object>().Select(lista.GetItemText).ToArray();
        }

        private static void Guardar(Form form)
        {
            Assert.Equal(new[] { "Registro grabado correctamente." }, Ui.Responder(() => form.Pulsar("btnGuardar"), Ui.Aceptar));
        }

        [Fact]
        public void Nuevos_planes_para_todos_por_centro_y_por_trabajador()
        {
            using (BaseDePrueba db = BaseDePrueba.ConCatalogos())
            {
                // Plans get codes 1, 2 and 3 in save order; the first keeps the default
                // participants and saves with T and estado P.
                Guardar(NuevoPlan(db, "uso de extintores"));

                Form centros = NuevoPlan(db, "primeros auxilios");
                centros.Control<RadioButton>("rbPartic2").Checked = true;
                Agregar(centros, "cboCentroArea", "MATRIZ - BODEGA");
                Agregar(centros, "cboCentroArea", "MATRIZ - TALLER");
                // Removing index 0 drops BODEGA, and adding it back places it after TALLER in the
                // list; the detail rows are still checked ordered by code, BODEGA 1 and TALLER 2.
                centros.Control<ListBox>("listDetalle").SelectedIndex = 0;
                centros.Pulsar("btnQuitar");
                Assert.Equal(new object[] { "MATRIZ - TALLER" }, Lista(centros));
                Agregar(centros, "cboCentroArea", "MATRIZ - BODEGA");
                Guardar(centros);

                Form trabajadores = NuevoPlan(db, "trabajo en altura");
                trabajadores.Control<RadioButton>("rbPartic3").Checked = true;
                Agregar(trabajadores, "cboTrabajador", "ANA PEREZ");
                Agregar(trabajadores, "cboTrabajador", "LUIS MORA");
                Guardar(trabajadores);

                Assert.Equal(new[] { "1|1|USO DE EXTINTORES|T|P", "2|1|PRIMEROS AUXILIOS|C|P", "3|1|TRABAJO EN ALTURA|P|P" },
                    db.Filas("SELECT codigo_plan, codigo_empresa, tema, bd_participante, estado FROM PlanCapacitacion ORDER BY codigo_plan"));
                DataRow plan = db.Consultar("SELECT * FROM PlanCapacitacion WHERE codigo_plan = 1").Rows[0];
                Assert.Equal(new DateTime(2026, 4, 1, 9, 0, 0), plan["fecha_inicio"]);
                Assert.Equal(new DateTime(2026, 4, 2, 17, 30, 0), plan["fecha_fin"]);
                Assert.Equal(150.5, Convert.ToDouble(plan["costo"]));
                Assert.Equal("CONOCER LAS NORMAS|MARTA GIL", plan["objetivos"] + "|" + plan["facilitador"]);
                Assert.Equal(new[] { "2|1", "2|2" }, db.Filas("SELECT * FROM PlanCapacitacionSucursal ORDER BY codigo_area"));
                Assert.Equal(new[] { "3|1", "3|2" }, db.Filas("SELECT * FROM PlanCapacitacionTrab ORDER BY codigo_trab"));
            }
        }

        [Fact]
        public void Abrir_un_plan_lo_muestra_y_Guardar_cambia_estado_y_participantes()
        {
            using (BaseDePrueba db = BaseDePrueba.ConCatalogos())
            {
                Form nuevo = NuevoPlan(db, "primeros auxilios");
                nuevo.Control<RadioButton>("rbPartic2").Checked = true;
                Agregar(nuevo, "cboCentroArea", "MATRIZ - BODEGA");
                Agregar(nuevo, "cboCentroArea", "MATRIZ - TALLER");
                Guardar(nuevo);

                // Opening plan 1 reloads the fields, the state and the center list, and adding a
                // center already listed is refused.
                Form form = db.Abrir("PlanCapacitacionDet", "1");
                Assert.Equal("PRIMEROS AUXILIOS", form.Control<TextBox>("txtTema").Text);
                Assert.Equal("150.50", form.Control<TextBox>("txtCosto").Text);
                Assert.Equal(new DateTime(2026, 4, 2, 17, 30, 0), form.Control<DateTimePicker>("txtHoraFin").Value);
                Assert.Equal("Pendiente", form.Control<ComboBox>("cboEstado").Text);
                Assert.True(form.Control<RadioButton>("rbPartic2").Checked);
                Assert.Equal(new object[] { "MATRIZ - BODEGA", "MATRIZ - TALLER" }, Lista(form));
                Assert.StartsWith("No se pudo agregar el item.", Ui.Responder(() => Agregar(form, "cboCentroArea", "MATRIZ - BODEGA"), Ui.Aceptar).Single());

                form.Elegir("cboEstado", "Realizado");
                // Switching to workers empties the list, and saving then replaces the stored
                // centers with the single worker and sets estado R.
                form.Control<RadioButton>("rbPartic3").Checked = true;
                Assert.Empty(Lista(form));
                Agregar(form, "cboTrabajador", "LUIS MORA");
                Guardar(form);
                // Reopened and saved again unchanged, the plan keeps one worker row: the refused
                // duplicate adds nothing, and the save writes no second copy.
                form = db.Abrir("PlanCapacitacionDet", "1");
                Assert.StartsWith("No se pudo agregar el item.", Ui.Responder(() => Agregar(form, "cboTrabajador", "LUIS MORA"), Ui.Aceptar).Single());
                Guardar(form);

                Assert.Equal(new[] { "P|R" }, db.Filas("SELECT bd_participante, estado FROM PlanCapacitacion"));
                Assert.Empty(db.Filas("SELECT * FROM PlanCapacitacionSucursal"));
                Assert.Equal(new[] { "1|2" }, db.Filas("SELECT * FROM PlanCapacitacionTrab"));
            }
        }

        [Fact]
        public void Los_avisos_no_dejan_guardar()
        {
            using (BaseDePrueba db = BaseDePrueba.ConCatalogos())
            {
                Form form = NuevoPlan(db, "");
                // The checks run in order, so the empty tema is reported first.
                Assert.Equal(new[] { "Debe ingresar el tema." }, Ui.Responder(() => form.Pulsar("btnGuardar"), Ui.Aceptar));

                form.Texto("txtTema", "primeros auxilios");
                form.Control<DateTimePicker>("txtFechaFin").Value = new DateTime(2026, 3, 31);
                Assert.Equal(new[] { "La fecha de fin debe ser mayor a la fecha de inicio." }, Ui.Responder(() => form.Pulsar("btnGuardar"), Ui.Aceptar));

                // Equal start and end dates pass the date check here, with times of 09:00 and
                // 17:30, and the next stop is the empty center list.
                form.Control<DateTimePicker>("txtFechaFin").Value = new DateTime(2026, 4, 1);
                form.Control<RadioButton>("rbPartic2").Checked = true;
                Assert.Equal(new[] { "Debe agregar por lo menos un centro/área." }, Ui.Responder(() => form.Pulsar("btnGuardar"), Ui.Aceptar));

                // No rejected save writes a row, and the form stays open for correction.
                Assert.Equal(0L, db.Valor("SELECT COUNT(*) FROM PlanCapacitacion"));
                Assert.False(form.IsDisposed);
            }
        }
    }
}
