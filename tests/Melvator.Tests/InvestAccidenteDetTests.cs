/*
 * Drives the accident investigation form through its UI as a user would, and checks both what the
 * form shows and what lands in the InvAccidente, InvAccidentePersona and InvAccidenteTrab tables.
 * The helpers build a form in layers. NuevaInvestigacion fills the fields every case needs,
 * InvestigacionDentro adds an in-company place, two persons and two workers, and
 * InvestigacionAbierta saves that and reopens record 1. Each test gets its own catalog-filled
 * database from BaseDePrueba.ConCatalogos, disposed at the end of its using block. Controls on
 * other tabs are reached by switching to that tab first through Pestana.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Melvator.Tests
{
    public class InvestAccidenteDetTests
    {
        /// <summary>
        /// Switches tabs and then processes pending window messages, so the form has handled the
        /// change before a control on that page is filled or read.
        /// </summary>
        private static void Pestana(Form form, int indice)
        {
            form.Control<TabControl>("tabControl1").SelectedIndex = indice;
            Application.DoEvents();
        }

        private static void AgregarPersona(Form form, string nombre, string funcion)
        {
            form.Texto("txtNombre", nombre);
            form.Texto("txtFuncion", funcion);
            form.Pulsar("btnAgregar");
        }

        /// <summary>
        /// Chooses the worker, then the injury-type radio button named by lesion, and the body
        /// location unless ubicacion is null, and then adds the row. Null is passed for the death
        /// case, where the first test shows the location combo disabled.
        /// </summary>
        private static void AgregarTrabajador(Form form, string trabajador, string lesion, string ubicacion)
        {
            form.Elegir("cboTrabajador", trabajador);
            form.Control<RadioButton>(lesion).Checked = true;
            if (ubicacion != null)
                form.Elegir("cboUbicacion", ubicacion);
            form.Pulsar("btnAgregarTrab");
        }

        // A new investigation as a user fills it: everything but the place, the persons and the workers.
        private static Form NuevaInvestigacion(BaseDePrueba db)
        {
            Form form = db.Abrir("InvestAccidenteDet");
            form.Control<DateTimePicker>("txtFecha").Value = new DateTime(2026, 3, 5);
            // Only the time of this picker counts. The year and day here are ignored, and the
            // saved fecha joins txtFecha's date with 14:30, giving 2026-03-05 14:30 as the first
            // test asserts.
            form.Control<DateTimePicker>("txtHora").Value = new DateTime(2026, 12, 14, 14, 30, 0);
            form.Elegir("cboCiudad", "QUITO");
            form.Control<DateTimePicker>("txtFechaInv").Value = new DateTime(2026, 3, 6);
            form.Texto("txtTrabRealiz", "cambio de repisa");
            form.Texto("txtDescripcion", "cayo la repisa");
            // Tab 1 holds the cause boxes, tab 3 the corrective measures and the investigator, tab
            // 2 the environmental loss, and the form is left back on tab 0.
            Pestana(form, 1);
            // Each box gets its own name without the txt prefix, so stored columns can be told
            // apart; txtCiCondSub becomes CiCondSub and is saved upper-cased as CICONDSUB.
            foreach (string caja in new[] { "txtCiCondSub", "txtCiActosSub", "txtCbFactTrab", "txtCbFactPers", "txtCbDefGest", "txtAgente", "txtParteAgente", "txtFuenteActividad", "txtAnalTipoCont" })
                form.Texto(caja, caja.Substring(3));
            Pestana(form, 3);
            foreach (string caja in new[] { "txtMcCorrGest", "txtMcCorrCausasBas", "txtMcCorrCausasInm" })
                form.Texto(caja, caja.Substring(3));
            form.Texto("txtIdNombre", "jorge rios");
            form.Texto("txtIdDepart", "seguridad");
            form.Control<DateTimePicker>("txtIdFecha").Value = new DateTime(2026, 3, 9);
            Pestana(form, 2);
            form.Texto("txtPerdAmb", "ninguna");
            Pestana(form, 0);
            return form;
        }

        private static Form InvestigacionDentro(BaseDePrueba db)
        {
            Form form = NuevaInvestigacion(db);
            // The assertions on codigo_area show MATRIZ - TALLER stored as 2 and MATRIZ - BODEGA
            // as 1.
            form.Elegir("cboCentro", "MATRIZ - TALLER");
            AgregarPersona(form, "pedro paz", "bodeguero");
            AgregarPersona(form, "rosa lara", "supervisora");
            Pestana(form, 2);
            AgregarTrabajador(form, "ANA PEREZ", "rbTipoLesion1", "Cabeza");
            AgregarTrabajador(form, "LUIS MORA", "rbTipoLesion5", null);
            // The box is emptied first so it holds only the typed characters, which pass its key
            // filter as Los_porcentajes_se_califican_al_teclear_y_solo_admiten_numeros shows; 30
            // rates SERIO and 80 CATASTROFICO.
            form.Texto("txtDanoProp", "");
            form.Teclear("txtDanoProp", "30");
            form.Texto("txtDismPorcProd", "");
            form.Teclear("txtDismPorcProd", "80");
            return form;
        }

        // A new investigation saved, then opened again as `Melvator.exe InvestAccidenteDet 1` opens it.
        private static Form InvestigacionAbierta(BaseDePrueba db)
        {
            Form nueva = InvestigacionDentro(db);
            // Aceptar answers the message raised by saving; record 1 is the investigation just
            // created in the fresh database.
            Ui.Responder(() => nueva.Pulsar("btnGuardar"), Ui.Aceptar);
            return db.Abrir("InvestAccidenteDet", "1");
        }

        [Fact]
        public void Nueva_investigacion_dentro_de_la_empresa_se_guarda_con_personas_y_trabajadores()
        {
            using (BaseDePrueba db = BaseDePrueba.ConCatalogos())
            {
                Form form = InvestigacionDentro(db);
                Assert.Equal("SERIO", form.Control<TextBox>("txtDanoPropValor").Text);
                Assert.Equal("CATASTROFICO", form.Control<TextBox>("txtDismPorcProdValor").Text);
                // rbTipoLesion5 (Muerte) was the last injury chosen, and with it the location
                // combo stays disabled.
                Assert.False(form.Control<ComboBox>("cboUbicacion").Enabled);

                // A successful save shows exactly one message and, per the last assertion, closes
                // the form.
                Assert.Equal(new[] { "Registro grabado correctamente." }, Ui.Responder(() => form.Pulsar("btnGuardar"), Ui.Aceptar));

                DataRow fila = db.Consultar("SELECT * FROM InvAccidente").Rows.Cast<DataRow>().Single();
                Assert.Equal(new DateTime(2026, 3, 5, 14, 30, 0), fila["fecha"]);
                Assert.Equal(new DateTime(2026, 3, 6), fila["fecha_investigacion"]);
                Assert.Equal(new DateTime(2026, 3, 9), fila["fecha_entrega"]);
                Assert.Equal("I|2|1|CAMBIO DE REPISA|CAYO LA REPISA|30|80|CICONDSUB|NINGUNA|MCCORRCAUSASINM|JORGE RIOS|SEGURIDAD",
                    string.Join("|", new[] { "tipo_lugar", "codigo_area", "codigo_ciudad", "trabajo_realizado", "descripcion", "dano_propiedad", "dism_porc_prod", "ci_condsubestandar", "perdida_ambiental", "md_causa_inmediata", "nombre_investigador", "departamento" }.Select(c => fila[c])));
                Assert.Equal(new[] { "1|PEDRO PAZ|BODEGUERO", "1|ROSA LARA|SUPERVISORA" }, db.Filas("SELECT * FROM InvAccidentePersona ORDER BY nombre"));
                // Each worker row holds the investigation, the worker code, the injury letter, the
                // location and an empty last column; LUIS MORA's death row has no location.
                Assert.Equal(new[] { "1|1|I|CABEZA|", "1|2|M||" }, db.Filas("SELECT * FROM InvAccidenteTrab ORDER BY codigo_trab"));
                Assert.True(form.IsDisposed);
            }
        }

        [Fact]
        public void En_instalaciones_del_cliente_se_guarda_el_lugar_sin_area()
        {
            using (BaseDePrueba db = BaseDePrueba.ConCatalogos())
            {
                Form form = NuevaInvestigacion(db);
                // Choosing the client's premises swaps the area combo for a free-text place, and
                // the saved row gets C with codigo_area 0 instead of an area.
                form.Control<RadioButton>("rbLugar2").Checked = true;
                Assert.True(form.Control<TextBox>("txtLugar").Visible && !form.Control<ComboBox>("cboCentro").Visible);
                form.Texto("txtLugar", "planta del cliente");
                AgregarPersona(form, "pedro paz", "bodeguero");
                Pestana(form, 2);
                AgregarTrabajador(form, "CARLOS VEGA", "rbTipoLesion2", "Tronco");

                Ui.Responder(() => form.Pulsar("btnGuardar"), Ui.Aceptar);

                Assert.Equal(new[] { "C|0|PLANTA DEL CLIENTE" }, db.Filas("SELECT tipo_lugar, codigo_area, lugar FROM InvAccidente"));
            }
        }

        [Fact]
        public void Abrir_una_investigacion_la_muestra_y_Guardar_deja_exactamente_lo_cambiado()
        {
            using (BaseDePrueba db = BaseDePrueba.ConCatalogos())
            {
                Form form = InvestigacionAbierta(db);
                Assert.Equal("CAMBIO DE REPISA", form.Control<TextBox>("txtTrabRealiz").Text);
                Assert.Equal("MATRIZ - TALLER", form.Control<ComboBox>("cboCentro").Text);
                Assert.Equal("QUITO", form.Control<ComboBox>("cboCiudad").Text);
                Assert.Equal(new DateTime(2026, 3, 5, 14, 30, 0), form.Control<DateTimePicker>("txtHora").Value);
                // The stored 30 comes back formatted with two decimals, and the rating box shows
                // SERIO again.
                Assert.Equal("30.00", form.Control<TextBox>("txtDanoProp").Text);
                Assert.Equal("SERIO", form.Control<TextBox>("txtDanoPropValor").Text);
                Pestana(form, 3);
                Assert.Equal("SEGURIDAD", form.Control<TextBox>("txtIdDepart").Text);
                Assert.Equal(new DateTime(2026, 3, 9), form.Control<DateTimePicker>("txtIdFecha").Value);
                InvestAccidenteDet inv = (InvestAccidenteDet)form;
                Assert.Equal(new[] { "PEDRO PAZ", "ROSA LARA" }, inv.dtPersonas.Rows.Cast<DataRow>().Select(r => r["nombre"]));
                Assert.Equal(new[] { "ANA PEREZ|Incapacidad temporal|CABEZA", "LUIS MORA|Muerte|" },
                    inv.dtTrabajadores.Rows.Cast<DataRow>().Select(r => r["trabajador"] + "|" + r["descripcion_tipo_lesion"] + "|" + r["ubicacion"]));

                Pestana(form, 0);
                form.Texto("txtDescripcion", "cayo la repisa alta");
                form.Elegir("cboCentro", "MATRIZ - BODEGA");
                // Row 0 is PEDRO PAZ. Re-adding ROSA LARA with another function is refused, so a
                // name may appear only once in the list whatever its function.
                form.Control<DataGridView>("dgvPersonas").Seleccionar(0);
                form.Pulsar("btnQuitar");
                Assert.StartsWith("No se pudo agregar el item.", Ui.Responder(() => AgregarPersona(form, "rosa lara", "jefa"), Ui.Aceptar).Single());
                Pestana(form, 2);
                // Removes ANA PEREZ, adds CARLOS VEGA with rbTipoLesion3 (stored as T), and is
                // refused when LUIS MORA is added a second time.
                form.Control<DataGridView>("dgvTrabajador").Seleccionar(0);
                form.Pulsar("btnQuitarTrab");
                AgregarTrabajador(form, "CARLOS VEGA", "rbTipoLesion3", "Miembro superior");
                Assert.StartsWith("No se pudo agregar el item.", Ui.Responder(() => AgregarTrabajador(form, "LUIS MORA", "rbTipoLesion2", "Cuello"), Ui.Aceptar).Single());

                // Saving an opened record updates the one InvAccidente row, and the child tables
                // end up matching the lists: PEDRO PAZ and ANA PEREZ are gone, while LUIS MORA's
                // row keeps its values.
                Assert.Equal(new[] { "Registro grabado correctamente." }, Ui.Responder(() => form.Pulsar("btnGuardar"), Ui.Aceptar));

                Assert.Equal(new[] { "CAYO LA REPISA ALTA|1" }, db.Filas("SELECT descripcion, codigo_area FROM InvAccidente"));
                Assert.Equal(new[] { "1|ROSA LARA|SUPERVISORA" }, db.Filas("SELECT * FROM InvAccidentePersona"));
                Assert.Equal(new[] { "1|2|M||", "1|3|T|MIEMBRO SUPERIOR|" }, db.Filas("SELECT * FROM InvAccidenteTrab ORDER BY codigo_trab"));
            }
        }

        [Fact]
        public void Imprimir_muestra_la_investigacion_con_trabajadores_y_personas()
        {
            using (BaseDePrueba db = BaseDePrueba.ConCatalogos())
            {
                Form form = InvestigacionAbierta(db);
                // The print button is visible for a saved record, and the report text must carry
                // header, worker and person data.
                Assert.True(form.Control<Button>("btnImprimir").Visible);
                string reporte = Ui.Imprimir(form, "btnImprimir");

                Assert.StartsWith("rptInvAccDetalle", reporte);
                foreach (string texto in new[] { "QUITO", "INTERNO", "MATRIZ - TALLER", "CAYO LA REPISA", "Incapacidad temporal", "1700000001", "ANA PEREZ", "Muerte", "LUIS MORA", "PEDRO PAZ", "SUPERVISORA" })
                    Assert.Contains(texto, reporte);
            }
        }

        [Fact]
        public void Los_porcentajes_se_califican_al_teclear_y_solo_admiten_numeros()
        {
            using (BaseDePrueba db = BaseDePrueba.ConCatalogos())
            {
                // A blank form starts rated MENOR. Each case retypes the production-loss
                // percentage: 24.99 gives MENOR, 25 and 49.99 give SERIO, 50 gives MAYOR, 75 and
                // 100 give CATASTROFICO, and 100.01 gives NO APLICA.
                Form form = db.Abrir("InvestAccidenteDet");
                Assert.Equal("MENOR", form.Control<TextBox>("txtDanoPropValor").Text);
                foreach (var caso in new[] { Tuple.Create("24.99", "MENOR"), Tuple.Create("25", "SERIO"), Tuple.Create("49.99", "SERIO"), Tuple.Create("50", "MAYOR"), Tuple.Create("75", "CATASTROFICO"), Tuple.Create("100", "CATASTROFICO"), Tuple.Create("100.01", "NO APLICA") })
                {
                    form.Texto("txtDismPorcProd", "");
                    form.Teclear("txtDismPorcProd", caso.Item1);
                    Assert.Equal(caso.Item2, form.Control<TextBox>("txtDismPorcProdValor").Text);
                }

                form.Texto("txtDanoProp", "");
                // Typed key by key, the letter and the second dot are refused and the backspace
                // removes the 7, leaving 12.5.
                form.Teclear("txtDanoProp", "1a2.5.7\b");
                Assert.Equal("12.5", form.Control<TextBox>("txtDanoProp").Text);
            }
        }

        [Fact]
        public void Los_avisos_no_dejan_agregar_ni_guardar()
        {
            using (BaseDePrueba db = BaseDePrueba.ConCatalogos())
            {
                Form form = InvestigacionDentro(db);
                Pestana(form, 0);
                // An empty name blocks the add and leaves the two persons from InvestigacionDentro
                // untouched.
                form.Texto("txtNombre", "");
                form.Texto("txtFuncion", "ayudante");
                Assert.Equal(new[] { "Debe ingresar el nombre." }, Ui.Responder(() => form.Pulsar("btnAgregar"), Ui.Aceptar));
                Assert.Equal(2, ((InvestAccidenteDet)form).dtPersonas.Rows.Count);

                form.Texto("txtDanoProp", "");
                // 100.5 is accepted while typing but refused at save time, before anything is
                // written.
                form.Teclear("txtDanoProp", "100.5");
                Assert.Equal(new[] { "El porcentaje de daño a la propiedad debe ser 100 o menos." }, Ui.Responder(() => form.Pulsar("btnGuardar"), Ui.Aceptar));
                form.Texto("txtDanoProp", "30");

                Pestana(form, 2);
                DataGridView trabajadores = form.Control<DataGridView>("dgvTrabajador");
                // Row 0 is selected each time because removing a row moves the next one to the
                // top.
                for (int i = 0; i < 2; i++)
                {
                    trabajadores.Seleccionar(0);
                    form.Pulsar("btnQuitarTrab");
                }
                // With no worker left the save is refused; nothing has reached InvAccidente, and
                // the form stays open, unlike after a successful save.
                Assert.Equal(new[] { "Debe agregar por lo menos un trabajador." }, Ui.Responder(() => form.Pulsar("btnGuardar"), Ui.Aceptar));
                Assert.Equal(0L, db.Valor("SELECT COUNT(*) FROM InvAccidente"));
                Assert.False(form.IsDisposed);
            }
        }
    }
}
