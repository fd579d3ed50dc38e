/*
 * A dialog for one subtask. The caller fills the public fields before showing it, and Load copies
 * them into the boxes; in Edicion mode Load also lists the steps stored in PasoSubTarea. Agregar
 * and Quitar edit only the on-screen list. Guardar checks the description, then writes the
 * trimmed, upper-cased texts and the listed steps back into the public fields and closes, and the
 * caller reads them from there. No data is written to the database here.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Melvator
{
    public class SubTarea : Form
    {
        private Label lblTarea;
        private TextBox txtTarea;
        private Label lblSubtarea;
        private TextBox txtSubtarea;
        private Label lblPeligros;
        private TextBox txtPeligros;
        private Label lblRiesgos;
        private TextBox txtRiesgos;
        private Label lblProtPersonal;
        private TextBox txtProtPersonal;
        private Label lblProtColectiva;
        private TextBox txtProtColectiva;
        private Label lblPaso;
        private TextBox txtPaso;
        private Button btnAgregar;
        private Button btnQuitar;
        private ListBox listPasos;
        private Button btnGuardar;
        private Button btnSalir;
        public string conexion;
        public ulong _codigo_subtarea;
        public Modo modo;
        public string nombre_tarea;
        public string nombre_subtarea;
        public string peligros;
        public string riesgos;
        public string prot_personal;
        public string prot_colectiva;
        /// <summary>
        /// Output only: Guardar replaces it with the list's items, and Load does not read it.
        /// </summary>
        public List<string> pasos = new List<string>();
        /// <summary>
        /// True only after a successful Guardar. Salir, Escape through CancelButton, or closing the
        /// window leave it false.
        /// </summary>
        public bool registro_guardado;

        public SubTarea()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Every box upper-cases what is typed, sits at x 140 and is 360 wide. A multiline box is
        /// 40 tall instead of 20, which is why the multiline rows below are 46 apart and the
        /// single-line rows 26.
        /// </summary>
        private static TextBox crear_texto(int y, int maximo, bool multilinea)
        {
            TextBox texto = new TextBox();
            texto.CharacterCasing = CharacterCasing.Upper;
            texto.Location = new Point(140, y);
            texto.MaxLength = maximo;
            texto.Multiline = multilinea;
            texto.Size = new Size(360, multilinea ? 40 : 20);
            return texto;
        }

        private static Label crear_etiqueta(int y, string texto)
        {
            Label etiqueta = new Label();
            etiqueta.AutoSize = true;
            etiqueta.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            // The 3-pixel offset lines the label's text up with the box beside it.
            etiqueta.Location = new Point(12, y + 3);
            etiqueta.Text = texto;
            return etiqueta;
        }

        private static Button crear_boton(int x, int y, string texto)
        {
            Button boton = new Button();
            boton.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            boton.Location = new Point(x, y);
            boton.Size = new Size(75, 30);
            boton.Text = texto;
            boton.UseVisualStyleBackColor = true;
            return boton;
        }

        private void InitializeComponent()
        {
            this.lblTarea = crear_etiqueta(12, "Tarea:");
            this.txtTarea = crear_texto(12, 50, false);
            this.txtTarea.ReadOnly = true;
            this.txtTarea.Name = "txtTarea";
            this.lblSubtarea = crear_etiqueta(38, "Subtarea:");
            this.txtSubtarea = crear_texto(38, 100, false);
            this.txtSubtarea.Name = "txtSubtarea";
            this.lblPeligros = crear_etiqueta(64, "Peligros:");
            this.txtPeligros = crear_texto(64, 250, true);
            this.txtPeligros.Name = "txtPeligros";
            this.lblRiesgos = crear_etiqueta(110, "Riesgos:");
            this.txtRiesgos = crear_texto(110, 250, true);
            this.txtRiesgos.Name = "txtRiesgos";
            this.lblProtPersonal = crear_etiqueta(156, "Protección personal:");
            this.txtProtPersonal = crear_texto(156, 250, true);
            this.txtProtPersonal.Name = "txtProtPersonal";
            this.lblProtColectiva = crear_etiqueta(202, "Protección colectiva:");
            this.txtProtColectiva = crear_texto(202, 250, true);
            this.txtProtColectiva.Name = "txtProtColectiva";
            this.lblPaso = crear_etiqueta(248, "Paso:");
            this.txtPaso = crear_texto(248, 200, false);
            this.txtPaso.Size = new Size(198, 20);
            this.txtPaso.Name = "txtPaso";
            this.btnAgregar = crear_boton(344, 243, "Agregar");
            this.btnAgregar.Name = "btnAgregar";
            this.btnAgregar.Click += new EventHandler(this.btnAgregar_Click);
            this.btnQuitar = crear_boton(425, 243, "Quitar");
            this.btnQuitar.Name = "btnQuitar";
            this.btnQuitar.Click += new EventHandler(this.btnQuitar_Click);
            this.listPasos = new ListBox();
            this.listPasos.Location = new Point(140, 278);
            this.listPasos.Name = "listPasos";
            this.listPasos.Size = new Size(360, 95);
            this.btnGuardar = crear_boton(170, 385, "Guardar");
            this.btnGuardar.Name = "btnGuardar";
            this.btnGuardar.Click += new EventHandler(this.btnGuardar_Click);
            this.btnSalir = crear_boton(270, 385, "Salir");
            this.btnSalir.DialogResult = DialogResult.Cancel;
            this.btnSalir.Name = "btnSalir";
            this.btnSalir.Click += new EventHandler(this.btnSalir_Click);
            this.SuspendLayout();
            this.Controls.AddRange(new Control[] { this.lblTarea, this.txtTarea, this.lblSubtarea, this.txtSubtarea, this.lblPeligros, this.txtPeligros, this.lblRiesgos, this.txtRiesgos, this.lblProtPersonal, this.txtProtPersonal, this.lblProtColectiva, this.txtProtColectiva, this.lblPaso, this.txtPaso, this.btnAgregar, this.btnQuitar, this.listPasos, this.btnGuardar, this.btnSalir });
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnSalir;
            this.ClientSize = new Size(515, 427);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SubTarea";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Subtarea";
            this.Load += new EventHandler(this.SubTarea_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void SubTarea_Load(object sender, EventArgs e)
        {
            this.txtTarea.Text = this.nombre_tarea;
            this.txtSubtarea.Text = this.nombre_subtarea;
            this.txtPeligros.Text = this.peligros;
            this.txtRiesgos.Text = this.riesgos;
            this.txtProtPersonal.Text = this.prot_personal;
            this.txtProtColectiva.Text = this.prot_colectiva;
            // Only Edicion reads stored steps; Nuevo and Consulta start with an empty list.
            if (this.modo != Modo.Edicion)
                return;
            try
            {
                // The code goes as a signed long, so a value above long.MaxValue would turn
                // negative under the default unchecked cast.
                DataTable dataTable = DataAccess.ObtenerDataTable("SELECT descripcion FROM PasoSubTarea WHERE codigo_subtarea = @p0", this.conexion, (long)this._codigo_subtarea);
                foreach (DataRow dataRow in dataTable.Rows)
                    this.listPasos.Items.Add(dataRow["descripcion"].ToString());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "MELVATOR", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void btnAgregar_Click(object sender, EventArgs e)
        {
            // A step of only spaces counts as empty. Accepted steps are trimmed and upper-cased,
            // and duplicates are allowed.
            if (this.txtPaso.Text.Trim() == string.Empty)
            {
                MessageBox.Show("Debe ingresar el paso.", "MELVATOR", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                this.txtPaso.Focus();
                return;
            }
            this.listPasos.Items.Add(this.txtPaso.Text.Trim().ToUpper());
            this.txtPaso.Text = string.Empty;
            this.txtPaso.Focus();
        }

        private void btnQuitar_Click(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected.
            if (this.listPasos.SelectedIndex < 0)
            {
                MessageBox.Show("Debe seleccionar un paso para poderlo quitar.", "MELVATOR", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            this.listPasos.Items.RemoveAt(this.listPasos.SelectedIndex);
        }

        private void btnGuardar_Click(object sender, EventArgs e)
        {
            // Only the subtask description is required; the other texts and the step list may be
            // empty.
            if (this.txtSubtarea.Text.Trim() == string.Empty)
            {
                MessageBox.Show("Debe ingresar la descripción de la subtarea.", "MELVATOR", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                this.txtSubtarea.Focus();
                return;
            }
            this.nombre_subtarea = this.txtSubtarea.Text.Trim().ToUpper();
            this.peligros = this.txtPeligros.Text.Trim().ToUpper();
            this.riesgos = this.txtRiesgos.Text.Trim().ToUpper();
            this.prot_personal = this.txtProtPersonal.Text.Trim().ToUpper();
            this.prot_colectiva = this.txtProtColectiva.Text.Trim().ToUpper();
            // A fresh list leaves untouched any list object the caller handed in through pasos.
            this.pasos = new List<string>();
            foreach (object paso in this.listPasos.Items)
                this.pasos.Add(paso.ToString());
            this.registro_guardado = true;
            // No DialogResult is set here, so registro_guardado is the sign that the data was
            // accepted.
            this.Close();
        }

        /// <summary>
        /// The button also carries DialogResult.Cancel, which closes a modal dialog on its own;
        /// Close covers a dialog shown without ShowDialog.
        /// </summary>
        private void btnSalir_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
