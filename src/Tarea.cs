/*
 * Windows Forms screen for browsing, creating and editing task records in TareaCab, together with
 * their ordered subtasks in SubTarea and each subtask's steps in PasoSubTarea. Every read and
 * write builds a SQL string and sends it through DataAccess with the connection string in
 * conexion. Selecting a row in the upper grid runs consultar_registro, which stores the task id in
 * _codigo_tarea, switches modo to Edicion and fills dtSubTareas, the table behind the subtask
 * grid. The subtask buttons write to the database at once and keep dtSubTareas renumbered through
 * reindexar_subtareas, while Guardar only inserts or updates the task header. Nuevo shows a fresh
 * generated code and disables the subtask buttons until an existing task is loaded again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Melvator
{
    public class Tarea : Form
    {
        /// <summary>
        /// Owns the image list and tooltip, which Dispose releases along with the form.
        /// </summary>
        private IContainer components;
        private Label lblBuscar;
        private ComboBox cboBuscar;
        private TextBox txtBuscar;
        private DataGridView dgvGeneral;
        private Button btnNuevo;
        private ToolTip toolTip1;
        private ImageList imageList1;
        private GroupBox groupBox1;
        private TextBox txtCodigo;
        private Label lblCodigo;
        private TextBox txtDescripcion;
        private Label lblDescripcion;
        private Label lblSubtarea;
        private DataGridView dgvSubtarea;
        private Button btnSubtarea;
        private Button btnQuitar;
        private Button btnGuardar;
        private Button btnSalir;
        private TextBox txtLugar;
        private Label lblLugar;
        private Button btnEditar;
        private DataGridViewTextBoxColumn codigo_tarea;
        private DataGridViewTextBoxColumn codigo_interno;
        private DataGridViewTextBoxColumn descripcion;
        private DataGridViewTextBoxColumn lugar_realizacion;
        private DataGridViewTextBoxColumn orden;
        private DataGridViewTextBoxColumn descripcion_subtarea;
        private Button btnImprimir;
        /// <summary>
        /// Connection string handed to every DataAccess call; Tarea_Load queries right away, so the
        /// caller has to set it before the form is shown.
        /// </summary>
        public string conexion;
        /// <summary>
        /// Database id of the task last loaded by consultar_registro; subtask inserts, the header
        /// UPDATE and the print query all filter or link by it. Saving a new task does not read the
        /// new id back into it.
        /// </summary>
        public ulong _codigo_tarea;
        /// <summary>
        /// Consulta at load, Nuevo after btnNuevo, Edicion once a task row is loaded;
        /// guardar_registro picks INSERT or UPDATE from it and returns false in any other mode.
        /// </summary>
        public Modo modo;
        /// <summary>
        /// Rows behind dgvSubtarea. After consultar_registro it is the whole joined query result,
        /// header columns included; after crear_data_table it has only the seven subtask columns.
        /// Handlers replace it with a modified copy, and the grid's selected index is used directly
        /// as a row index into it.
        /// </summary>
        public DataTable dtSubTareas;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the search bar, the task grid, the edit group and the bottom buttons, and wires
        /// every event handler this form uses. Grid columns bind by DataPropertyName to the query
        /// column names, and codigo_tarea stays hidden as the first cell that consultar_registro
        /// reads. txtCodigo is read-only because its value comes from generar_codigo_interno or the
        /// loaded record.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(Tarea));
            this.lblBuscar = new Label();
            this.cboBuscar = new ComboBox();
            this.txtBuscar = new TextBox();
            this.dgvGeneral = new DataGridView();
            this.codigo_tarea = new DataGridViewTextBoxColumn();
            this.codigo_interno = new DataGridViewTextBoxColumn();
            this.descripcion = new DataGridViewTextBoxColumn();
            this.lugar_realizacion = new DataGridViewTextBoxColumn();
            this.btnNuevo = new Button();
            this.imageList1 = new ImageList(this.components);
            this.toolTip1 = new ToolTip(this.components);
            this.btnSubtarea = new Button();
            this.btnQuitar = new Button();
            this.btnGuardar = new Button();
            this.btnSalir = new Button();
            this.btnEditar = new Button();
            this.groupBox1 = new GroupBox();
            this.txtLugar = new TextBox();
            this.lblLugar = new Label();
            this.dgvSubtarea = new DataGridView();
            this.orden = new DataGridViewTextBoxColumn();
            this.descripcion_subtarea = new DataGridViewTextBoxColumn();
            this.lblSubtarea = new Label();
            this.txtDescripcion = new TextBox();
            this.lblDescripcion = new Label();
            this.txtCodigo = new TextBox();
            this.lblCodigo = new Label();
            this.btnImprimir = new Button();
            ((System.ComponentModel.ISupportInitialize)this.dgvGeneral).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.dgvSubtarea).BeginInit();
            this.SuspendLayout();
            this.lblBuscar.AutoSize = true;
            this.lblBuscar.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            this.lblBuscar.Location = new Point(14, 17);
            this.lblBuscar.Name = "lblBuscar";
            this.lblBuscar.Size = new Size(72, 13);
            this.lblBuscar.TabIndex = 1;
            this.lblBuscar.Text = "Buscar por:";
            this.cboBuscar.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboBuscar.FormattingEnabled = true;
            this.cboBuscar.Items.AddRange(new object[] {
            "Descripción",
            "Código"});
            this.cboBuscar.Location = new Point(93, 14);
            this.cboBuscar.Name = "cboBuscar";
            this.cboBuscar.Size = new Size(135, 21);
            this.cboBuscar.TabIndex = 1;
            this.txtBuscar.Location = new Point(234, 14);
            this.txtBuscar.Name = "txtBuscar";
            this.txtBuscar.Size = new Size(308, 20);
            this.txtBuscar.TabIndex = 2;
            this.txtBuscar.TextChanged += new EventHandler(this.txtBuscar_TextChanged);
            this.dgvGeneral.AllowUserToResizeRows = false;
            this.dgvGeneral.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvGeneral.Columns.AddRange(this.codigo_tarea, this.codigo_interno, this.descripcion, this.lugar_realizacion);
            this.dgvGeneral.Location = new Point(17, 42);
            this.dgvGeneral.MultiSelect = false;
            this.dgvGeneral.Name = "dgvGeneral";
            this.dgvGeneral.ReadOnly = true;
            this.dgvGeneral.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvGeneral.Size = new Size(525, 123);
            this.dgvGeneral.StandardTab = true;
            this.dgvGeneral.TabIndex = 3;
            this.dgvGeneral.CellClick += new DataGridViewCellEventHandler(this.dgvGeneral_CellClick);
            this.dgvGeneral.CellEnter += new DataGridViewCellEventHandler(this.dgvGeneral_CellEnter);
            this.codigo_tarea.DataPropertyName = "codigo_tarea";
            this.codigo_tarea.HeaderText = "codigo_tarea";
            this.codigo_tarea.Name = "codigo_tarea";
            this.codigo_tarea.ReadOnly = true;
            this.codigo_tarea.Visible = false;
            this.codigo_interno.DataPropertyName = "codigo_interno";
            this.codigo_interno.HeaderText = "Código";
            this.codigo_interno.Name = "codigo_interno";
            this.codigo_interno.ReadOnly = true;
            this.descripcion.DataPropertyName = "descripcion";
            this.descripcion.HeaderText = "Descripción";
            this.descripcion.Name = "descripcion";
            this.descripcion.ReadOnly = true;
            this.descripcion.Width = 250;
            this.lugar_realizacion.DataPropertyName = "lugar_realizacion";
            this.lugar_realizacion.HeaderText = "Lugar";
            this.lugar_realizacion.Name = "lugar_realizacion";
            this.lugar_realizacion.ReadOnly = true;
            this.btnNuevo.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            this.btnNuevo.ImageAlign = ContentAlignment.TopCenter;
            this.btnNuevo.ImageIndex = 0;
            this.btnNuevo.ImageList = this.imageList1;
            this.btnNuevo.Location = new Point(235, 171);
            this.btnNuevo.Name = "btnNuevo";
            this.btnNuevo.Size = new Size(75, 50);
            this.btnNuevo.TabIndex = 4;
            this.btnNuevo.Text = "Nuevo";
            this.btnNuevo.TextAlign = ContentAlignment.BottomCenter;
            this.toolTip1.SetToolTip(this.btnNuevo, "Crear una nueva tarea");
            this.btnNuevo.UseVisualStyleBackColor = true;
            this.btnNuevo.Click += new EventHandler(this.btnNuevo_Click);
            this.imageList1.ImageStream = (ImageListStreamer)componentResourceManager.GetObject("imageList1.ImageStream");
            this.imageList1.TransparentColor = Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "TXT2.ico");
            this.imageList1.Images.SetKeyName(1, "floopy.ico");
            this.imageList1.Images.SetKeyName(2, "print.ICO");
            this.imageList1.Images.SetKeyName(3, "SHUTDOWN.ICO");
            this.btnSubtarea.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            this.btnSubtarea.ImageAlign = ContentAlignment.TopCenter;
            this.btnSubtarea.ImageIndex = 0;
            this.btnSubtarea.Location = new Point(444, 99);
            this.btnSubtarea.Name = "btnSubtarea";
            this.btnSubtarea.Size = new Size(75, 50);
            this.btnSubtarea.TabIndex = 9;
            this.btnSubtarea.Text = "Nueva subtarea";
            this.toolTip1.SetToolTip(this.btnSubtarea, "Crear una nueva subtarea");
            this.btnSubtarea.UseVisualStyleBackColor = true;
            this.btnSubtarea.Click += new EventHandler(this.btnSubtarea_Click);
            this.btnQuitar.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            this.btnQuitar.ImageAlign = ContentAlignment.TopCenter;
            this.btnQuitar.ImageIndex = 0;
            this.btnQuitar.Location = new Point(444, 211);
            this.btnQuitar.Name = "btnQuitar";
            this.btnQuitar.Size = new Size(75, 50);
            this.btnQuitar.TabIndex = 11;
            this.btnQuitar.Text = "Quitar subtarea";
            this.toolTip1.SetToolTip(this.btnQuitar, "Quitar una subtarea");
            this.btnQuitar.UseVisualStyleBackColor = true;
            this.btnQuitar.Click += new EventHandler(this.btnQuitar_Click);
            this.btnGuardar.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            this.btnGuardar.ImageAlign = ContentAlignment.TopCenter;
            this.btnGuardar.ImageIndex = 1;
            this.btnGuardar.ImageList = this.imageList1;
            this.btnGuardar.Location = new Point(105, 498);
            this.btnGuardar.Name = "btnGuardar";
            this.btnGuardar.Size = new Size(75, 50);
            this.btnGuardar.TabIndex = 12;
            this.btnGuardar.Text = "Guardar";
            this.btnGuardar.TextAlign = ContentAlignment.BottomCenter;
            this.toolTip1.SetToolTip(this.btnGuardar, "Guardar el registro de una tarea con sus subtareas y pasos");
            this.btnGuardar.UseVisualStyleBackColor = true;
            this.btnGuardar.Click += new EventHandler(this.btnGuardar_Click);
            this.btnSalir.DialogResult = DialogResult.Cancel;
            this.btnSalir.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            this.btnSalir.ImageAlign = ContentAlignment.TopCenter;
            this.btnSalir.ImageIndex = 3;
            this.btnSalir.ImageList = this.imageList1;
            this.btnSalir.Location = new Point(365, 498);
            this.btnSalir.Name = "btnSalir";
            this.btnSalir.Size = new Size(75, 50);
            this.btnSalir.TabIndex = 14;
            this.btnSalir.Text = "Salir";
            this.btnSalir.TextAlign = ContentAlignment.BottomCenter;
            this.toolTip1.SetToolTip(this.btnSalir, "Salir");
            this.btnSalir.UseVisualStyleBackColor = true;
            this.btnSalir.Click += new EventHandler(this.btnSalir_Click);
            this.btnEditar.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            this.btnEditar.ImageAlign = ContentAlignment.TopCenter;
            this.btnEditar.ImageIndex = 0;
            this.btnEditar.Location = new Point(444, 155);
            this.btnEditar.Name = "btnEditar";
            this.btnEditar.Size = new Size(75, 50);
            this.btnEditar.TabIndex = 10;
            this.btnEditar.Text = "Editar subtarea";
            this.toolTip1.SetToolTip(this.btnEditar, "Editar la subtarea seleccionada");
            this.btnEditar.UseVisualStyleBackColor = true;
            this.btnEditar.Click += new EventHandler(this.btnEditar_Click);
            this.groupBox1.Controls.Add(this.btnEditar);
            this.groupBox1.Controls.Add(this.txtLugar);
            this.groupBox1.Controls.Add(this.lblLugar);
            this.groupBox1.Controls.Add(this.btnQuitar);
            this.groupBox1.Controls.Add(this.btnSubtarea);
            this.groupBox1.Controls.Add(this.dgvSubtarea);
            this.groupBox1.Controls.Add(this.lblSubtarea);
            this.groupBox1.Controls.Add(this.txtDescripcion);
            this.groupBox1.Controls.Add(this.lblDescripcion);
            this.groupBox1.Controls.Add(this.txtCodigo);
            this.groupBox1.Controls.Add(this.lblCodigo);
            this.groupBox1.Location = new Point(17, 225);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(525, 269);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Datos de Tareas y Subtareas";
            this.txtLugar.AllowDrop = true;
            this.txtLugar.CharacterCasing = CharacterCasing.Upper;
            this.txtLugar.Location = new Point(90, 70);
            this.txtLugar.MaxLength = 50;
            this.txtLugar.Name = "txtLugar";
            this.txtLugar.Size = new Size(429, 20);
            this.txtLugar.TabIndex = 7;
            this.lblLugar.AutoSize = true;
            this.lblLugar.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            this.lblLugar.Location = new Point(6, 73);
            this.lblLugar.Name = "lblLugar";
            this.lblLugar.Size = new Size(43, 13);
            this.lblLugar.TabIndex = 13;
            this.lblLugar.Text = "Lugar:";
            this.dgvSubtarea.AllowUserToResizeRows = false;
            this.dgvSubtarea.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvSubtarea.Columns.AddRange(this.orden, this.descripcion_subtarea);
            this.dgvSubtarea.Location = new Point(90, 99);
            this.dgvSubtarea.MultiSelect = false;
            this.dgvSubtarea.Name = "dgvSubtarea";
            this.dgvSubtarea.ReadOnly = true;
            this.dgvSubtarea.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvSubtarea.Size = new Size(348, 162);
            this.dgvSubtarea.StandardTab = true;
            this.dgvSubtarea.TabIndex = 8;
            this.orden.DataPropertyName = "orden";
            this.orden.HeaderText = "Orden";
            this.orden.Name = "orden";
            this.orden.ReadOnly = true;
            this.orden.Width = 50;
            this.descripcion_subtarea.DataPropertyName = "descripcion_subtarea";
            this.descripcion_subtarea.HeaderText = "Subtarea";
            this.descripcion_subtarea.Name = "descripcion_subtarea";
            this.descripcion_subtarea.ReadOnly = true;
            this.descripcion_subtarea.Width = 250;
            this.lblSubtarea.AutoSize = true;
            this.lblSubtarea.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            this.lblSubtarea.Location = new Point(6, 98);
            this.lblSubtarea.Name = "lblSubtarea";
            this.lblSubtarea.Size = new Size(68, 13);
            this.lblSubtarea.TabIndex = 11;
            this.lblSubtarea.Text = "Subtareas:";
            this.txtDescripcion.AllowDrop = true;
            this.txtDescripcion.CharacterCasing = CharacterCasing.Upper;
            this.txtDescripcion.Location = new Point(90, 45);
            this.txtDescripcion.MaxLength = 50;
            this.txtDescripcion.Name = "txtDescripcion";
            this.txtDescripcion.Size = new Size(429, 20);
            this.txtDescripcion.TabIndex = 6;
            this.lblDescripcion.AutoSize = true;
            this.lblDescripcion.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            this.lblDescripcion.Location = new Point(6, 48);
            this.lblDescripcion.Name = "lblDescripcion";
            this.lblDescripcion.Size = new Size(78, 13);
            this.lblDescripcion.TabIndex = 10;
            this.lblDescripcion.Text = "Descripción:";
            this.txtCodigo.AllowDrop = true;
            this.txtCodigo.CharacterCasing = CharacterCasing.Upper;
            this.txtCodigo.Location = new Point(90, 19);
            this.txtCodigo.MaxLength = 3;
            this.txtCodigo.Name = "txtCodigo";
            this.txtCodigo.ReadOnly = true;
            this.txtCodigo.Size = new Size(121, 20);
            this.txtCodigo.TabIndex = 5;
            this.lblCodigo.AutoSize = true;
            this.lblCodigo.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            this.lblCodigo.Location = new Point(6, 23);
            this.lblCodigo.Name = "lblCodigo";
            this.lblCodigo.Size = new Size(50, 13);
            this.lblCodigo.TabIndex = 8;
            this.lblCodigo.Text = "Código:";
            this.btnImprimir.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            this.btnImprimir.ImageAlign = ContentAlignment.TopCenter;
            this.btnImprimir.ImageIndex = 2;
            this.btnImprimir.ImageList = this.imageList1;
            this.btnImprimir.Location = new Point(235, 498);
            this.btnImprimir.Name = "btnImprimir";
            this.btnImprimir.Size = new Size(75, 50);
            this.btnImprimir.TabIndex = 13;
            this.btnImprimir.Text = "Imprimir";
            this.btnImprimir.TextAlign = ContentAlignment.BottomCenter;
            this.toolTip1.SetToolTip(this.btnImprimir, "Imprimir");
            this.btnImprimir.UseVisualStyleBackColor = true;
            this.btnImprimir.Click += new EventHandler(this.btnImprimir_Click);
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnSalir;
            this.ClientSize = new Size(557, 555);
            this.Controls.Add(this.btnImprimir);
            this.Controls.Add(this.btnGuardar);
            this.Controls.Add(this.btnSalir);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnNuevo);
            this.Controls.Add(this.dgvGeneral);
            this.Controls.Add(this.txtBuscar);
            this.Controls.Add(this.cboBuscar);
            this.Controls.Add(this.lblBuscar);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Tarea";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Análisis de Tareas";
            this.Load += new EventHandler(this.Tarea_Load);
            ((System.ComponentModel.ISupportInitialize)this.dgvGeneral).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)this.dgvSubtarea).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Only builds the controls; loading data waits for the Load event.
        /// </summary>
        public Tarea()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Setting SelectedIndex to 0 makes Descripción the default search field; no handler runs
        /// on that change, so the search below is the one that fills the list.
        /// </summary>
        private void Tarea_Load(object sender, EventArgs e)
        {
            this.modo = Modo.Consulta;
            this.txtBuscar.Focus();
            this.cboBuscar.SelectedIndex = 0;
            this.buscar_registros();
            this.consultar_registro(0);
        }

        /// <summary>
        /// Re-queries on every keystroke; changing only cboBuscar does not re-run the search.
        /// </summary>
        private void txtBuscar_TextChanged(object sender, EventArgs e)
        {
            this.buscar_registros();
        }

        /// <summary>
        /// Doubles each apostrophe so the value can sit inside a single-quoted SQL literal, e.g.
        /// it's becomes it''s; null becomes an empty string.
        /// </summary>
        private static string escapar_texto(string valor)
        {
            return valor == null ? string.Empty : valor.Replace("'", "''");
        }

        /// <summary>
        /// Builds the list query, adding a contains-style filter only when the trimmed search text
        /// is not empty, and binds the result straight to dgvGeneral.
        /// </summary>
        private void buscar_registros()
        {
            try
            {
                string campo = string.Empty;
                string query = "SELECT a.codigo_tarea, a.codigo_interno, a.descripcion, a.lugar_realizacion FROM TareaCab a";
                if (!string.IsNullOrEmpty(this.txtBuscar.Text.Trim()))
                {
                    // Index 0 searches descripcion, 1 searches codigo_interno, and anything else,
                    // including -1, falls back to descripcion.
                    switch (this.cboBuscar.SelectedIndex)
                    {
                        case 0:
                            campo = "a.descripcion";
                            break;
                        case 1:
                            campo = "a.codigo_interno";
                            break;
                        default:
                            campo = "a.descripcion";
                            break;
                    }
                    // Example: field Código with text 01 gives WHERE a.codigo_interno LIKE '%01%',
                    // which matches both 001 and 010.
                    query = query + " WHERE " + campo + " LIKE '%" + escapar_texto(this.txtBuscar.Text.Trim()) + "%'";
                }
                DataTable data = DataAccess.ObtenerDataTable(query, this.conexion);
                this.dgvGeneral.DataSource = data;
            }
            catch (Exception ex)
            {
                // Errors are shown rather than thrown, and the grid keeps its previous data
                // because DataSource is never reassigned.
                MessageBox.Show(ex.Message, "MELVATOR", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void dgvGeneral_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Clicking a column header reports row -1, which is skipped.
            if (e.RowIndex >= 0)
                this.consultar_registro(e.RowIndex);
        }

        private void dgvGeneral_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            // CellEnter also fires when the keyboard moves the current cell, so arrow keys load
            // records as well.
            this.consultar_registro(e.RowIndex);
        }

        /// <summary>
        /// Loads one task and its subtasks from row fila of dgvGeneral. A null or blank hidden code
        /// in the first cell only disables the edit controls; otherwise the form switches to
        /// Edicion and enables all three subtask buttons.
        /// </summary>
        private void consultar_registro(int fila)
        {
            try
            {
                if (this.dgvGeneral.Rows[fila].Cells[0].Value == null)
                {
                    this.bloquear_controles(false);
                }
                else
                {
                    if (this.dgvGeneral.Rows[fila].Cells[0].Value.ToString().Trim() == string.Empty)
                    {
                        this.bloquear_controles(false);
                    }
                    else
                    {
                        this._codigo_tarea = Convert.ToUInt64(this.dgvGeneral.Rows[fila].Cells[0].Value);
                        this.modo = Modo.Edicion;
                        this.bloquear_controles(true);
                        this.btnSubtarea.Enabled = true;
                        this.btnEditar.Enabled = true;
                        this.btnQuitar.Enabled = true;
                        // The LEFT JOIN returns one row per subtask, or a single row with null
                        // subtask columns when the task has none, so header fields can always be
                        // read from row 0.
                        string query = "SELECT a.codigo_tarea, a.codigo_interno, a.descripcion, a.lugar_realizacion, b.codigo_subtarea, b.orden, b.descripcion AS descripcion_subtarea, b.peligro, b.riesgo, b.proteccion_personal, b.proteccion_colectiva FROM TareaCab a LEFT JOIN SubTarea b ON a.codigo_tarea = b.codigo_tarea WHERE a.codigo_tarea = " + this._codigo_tarea.ToString();
                        DataTable dataTable = DataAccess.ObtenerDataTable(query, this.conexion);
                        // No rows means no TareaCab record has this id; the text fields keep their
                        // earlier values while modo and _codigo_tarea already point at it.
                        if (dataTable.Rows.Count <= 0)
                        {
                            return;
                        }

                        DataRow dataRow = dataTable.Rows[0];
                        this.txtCodigo.Text = dataRow["codigo_interno"].ToString();
                        this.txtDescripcion.Text = dataRow["descripcion"].ToString();
                        this.txtLugar.Text = dataRow["lugar_realizacion"].ToString();
                        // Example: a task with no subtasks yields one all-null subtask row,
                        // removed here so the grid starts empty; a task with three subtasks keeps
                        // all three rows.
                        if (dataRow.IsNull("codigo_subtarea"))
                            dataTable.Rows.Remove(dataRow);
                        this.dgvSubtarea.DataSource = dataTable;
                        // The same table backs both the grid and dtSubTareas, header columns
                        // included, which is why btnEditar finds peligro and riesgo as grid cells
                        // through the grid's generated columns.
                        this.dtSubTareas = dataTable;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "MELVATOR", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Next internal code is one more than the current maximum, or 1 on an empty table, padded
        /// to three digits: 8 becomes 008. PadLeft never truncates, so 1000 stays four characters.
        /// On error it returns an empty string, which guardar_registro then rejects.
        /// </summary>
        private string generar_codigo_interno()
        {
            try
            {
                string query = "SELECT ISNULL(MAX(codigo_interno) + 1, 1) FROM TareaCab";
                return DataAccess.EjecutarScalar(query, this.conexion).ToString().PadLeft(3, '0');
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "MELVATOR", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return string.Empty;
            }
        }

        /// <summary>
        /// true enables the description, place, subtask grid, Guardar and Imprimir; false disables
        /// them. The three subtask buttons are not touched here; callers set them.
        /// </summary>
        private void bloquear_controles(bool estan_bloqueados)
        {
            this.txtDescripcion.Enabled = estan_bloqueados;
            this.txtLugar.Enabled = estan_bloqueados;
            this.dgvSubtarea.Enabled = estan_bloqueados;
            this.btnGuardar.Enabled = estan_bloqueados;
            this.btnImprimir.Enabled = estan_bloqueados;
        }

        /// <summary>
        /// Prepares the form for a new task: fetches a fresh code from the database, empties the
        /// text fields and binds the grid to a new empty subtask table. It does not change modo or
        /// _codigo_tarea.
        /// </summary>
        private void limpiar_controles()
        {
            this.txtCodigo.Text = this.generar_codigo_interno();
            this.txtDescripcion.Text = string.Empty;
            this.txtLugar.Text = string.Empty;
            this.crear_data_table();
            this.dgvSubtarea.DataSource = this.dtSubTareas;
            this.txtDescripcion.Focus();
        }

        /// <summary>
        /// Untyped columns named like the aliases in consultar_registro's query, so the subtask
        /// handlers work the same on a new table or a loaded one. It also sets dtSubTareas itself,
        /// so callers may ignore the return value.
        /// </summary>
        private DataTable crear_data_table()
        {
            DataTable dataTable = new DataTable();
            dataTable.Columns.Add("codigo_subtarea");
            dataTable.Columns.Add("orden");
            dataTable.Columns.Add("descripcion_subtarea");
            dataTable.Columns.Add("peligro");
            dataTable.Columns.Add("riesgo");
            dataTable.Columns.Add("proteccion_personal");
            dataTable.Columns.Add("proteccion_colectiva");
            dataTable.AcceptChanges();
            this.dtSubTareas = dataTable;
            return dataTable;
        }

        /// <summary>
        /// Renumbers orden as 1, 2, 3 and so on in the table's current row order and rebinds the
        /// grid. Rows change in place, so a DataRow a caller still holds sees its new number; any
        /// exception is silently ignored.
        /// </summary>
        private void reindexar_subtareas()
        {
            try
            {
                int numero_orden = 1;
                DataTable dtSubTareas = this.dtSubTareas;
                foreach (DataRow dataRow in dtSubTareas.Rows)
                {
                    dataRow["orden"] = numero_orden;
                    ++numero_orden;
                }
                dtSubTareas.AcceptChanges();
                this.dtSubTareas = dtSubTareas;
                this.dgvSubtarea.DataSource = dtSubTareas;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Adds a subtask through the SubTarea dialog and saves it with its steps at once, without
        /// Guardar. consultar_registro enables this button and btnNuevo disables it, so
        /// _codigo_tarea normally names a loaded task.
        /// </summary>
        private void btnSubtarea_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.txtDescripcion.Text.Trim() == string.Empty)
                {
                    MessageBox.Show("Debe ingresar la descripción de la tarea.", "MELVATOR", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else
                {
                    SubTarea subTarea = new SubTarea();
                    subTarea.nombre_tarea = this.txtDescripcion.Text.Trim().ToUpper();
                    subTarea.modo = Modo.Nuevo;
                    subTarea.ShowDialog();
                    // When the dialog reports nothing saved, nothing is added to the grid or the
                    // database.
                    if (!subTarea.registro_guardado)
                        return;
                    // Working on a copy and then swapping it in rebinds the grid to a table that
                    // contains the new row.
                    DataTable dataTable = this.dtSubTareas.Copy();
                    DataRow row = dataTable.NewRow();
                    // Placeholders: reindexar_subtareas below sets orden, and the database id
                    // replaces codigo_subtarea after the insert.
                    row["codigo_subtarea"] = "0";
                    row["orden"] = "0";
                    row["descripcion_subtarea"] = subTarea.nombre_subtarea;
                    row["peligro"] = subTarea.peligros;
                    row["riesgo"] = subTarea.riesgos;
                    row["proteccion_personal"] = subTarea.prot_personal;
                    row["proteccion_colectiva"] = subTarea.prot_colectiva;
                    dataTable.Rows.Add(row);
                    dataTable.AcceptChanges();
                    this.dgvSubtarea.DataSource = dataTable;
                    this.dtSubTareas = dataTable;
                    // Must run before the INSERT so row carries its final position: with two
                    // existing subtasks the new row goes from 0 to 3, and 3 is what gets stored.
                    this.reindexar_subtareas();
                    // SELECT @@IDENTITY after the INSERT returns the new subtask id, which links
                    // each step row to it.
                    string query_subtarea = "INSERT INTO SubTarea VALUES (" + this._codigo_tarea.ToString() + ", '" + escapar_texto(row["orden"].ToString()) + "', '" + escapar_texto(row["descripcion_subtarea"].ToString()) + "', '" + escapar_texto(row["peligro"].ToString()) + "', '" + escapar_texto(row["riesgo"].ToString()) + "', '" + escapar_texto(row["proteccion_personal"].ToString()) + "', '" + escapar_texto(row["proteccion_colectiva"].ToString()) + "') SELECT @@IDENTITY";
                    int codigo_subtarea = Convert.ToInt32(DataAccess.EjecutarScalar(query_subtarea, this.conexion));
                    row["codigo_subtarea"] = codigo_subtarea;
                    // Each step string becomes one PasoSubTarea row; an empty step list inserts
                    // none.
                    foreach (string paso in subTarea.pasos)
                    {
                        string query = "INSERT INTO PasoSubTarea VALUES (" + codigo_subtarea.ToString() + ", '" + escapar_texto(paso) + "')";
                        DataAccess.EjecutarQuery(query, this.conexion);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Registro no pudo ser grabado. " + ex.Message, "MELVATOR", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Edits the selected subtask through the dialog, then rewrites its SubTarea row and
        /// replaces all of its steps.
        /// </summary>
        private void btnEditar_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.txtDescripcion.Text.Trim() == string.Empty)
                {
                    MessageBox.Show("Debe ingresar la descripción de la tarea.", "MELVATOR", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else if (this.dgvSubtarea.SelectedRows.Count == 0)
                {
                    MessageBox.Show("Debe seleccionar una subtarea para poderla editar.", "MELVATOR", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else if (this.dgvSubtarea.SelectedRows[0].Index == this.dtSubTareas.Rows.Count)
                {
                    // Reached when the selected index equals dtSubTareas' row count, which points
                    // past the last data row at the grid's blank row.
                    MessageBox.Show("Debe seleccionar una subtarea para poderla editar.", "MELVATOR", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else
                {
                    // Read before the dialog opens, since it identifies the record the UPDATE and
                    // step deletion target.
                    ulong codigo_subtarea = Convert.ToUInt64(this.dtSubTareas.Rows[this.dgvSubtarea.SelectedRows[0].Index]["codigo_subtarea"]);
                    SubTarea subTarea = new SubTarea();
                    subTarea.conexion = this.conexion;
                    subTarea._codigo_subtarea = codigo_subtarea;
                    subTarea.nombre_tarea = this.txtDescripcion.Text.Trim().ToUpper();
                    // The cell names after descripcion_subtarea are not designer columns; they
                    // exist because the bound table's columns are shown in the grid.
                    subTarea.nombre_subtarea = this.dgvSubtarea.Rows[this.dgvSubtarea.SelectedRows[0].Index].Cells["descripcion_subtarea"].Value.ToString();
                    subTarea.peligros = this.dgvSubtarea.Rows[this.dgvSubtarea.SelectedRows[0].Index].Cells["peligro"].Value.ToString();
                    subTarea.riesgos = this.dgvSubtarea.Rows[this.dgvSubtarea.SelectedRows[0].Index].Cells["riesgo"].Value.ToString();
                    subTarea.prot_personal = this.dgvSubtarea.Rows[this.dgvSubtarea.SelectedRows[0].Index].Cells["proteccion_personal"].Value.ToString();
                    subTarea.prot_colectiva = this.dgvSubtarea.Rows[this.dgvSubtarea.SelectedRows[0].Index].Cells["proteccion_colectiva"].Value.ToString();
                    // Passes the form's current mode, normally Edicion, along with conexion and
                    // the subtask id.
                    subTarea.modo = this.modo;
                    subTarea.ShowDialog();
                    if (!subTarea.registro_guardado)
                        return;
                    DataTable dataTable = this.dtSubTareas.Copy();
                    // The same index addresses the copy, since Copy keeps row order.
                    DataRow row = dataTable.Rows[this.dgvSubtarea.SelectedRows[0].Index];
                    row["descripcion_subtarea"] = subTarea.nombre_subtarea;
                    row["peligro"] = subTarea.peligros;
                    row["riesgo"] = subTarea.riesgos;
                    row["proteccion_personal"] = subTarea.prot_personal;
                    row["proteccion_colectiva"] = subTarea.prot_colectiva;
                    dataTable.AcceptChanges();
                    this.dgvSubtarea.DataSource = dataTable;
                    this.dtSubTareas = dataTable;
                    // Renumbering does not move this row, but the UPDATE stores whatever orden it
                    // holds afterwards.
                    this.reindexar_subtareas();
                    string query_subtarea = "UPDATE SubTarea SET orden = '" + escapar_texto(row["orden"].ToString()) + "', descripcion = '" + escapar_texto(row["descripcion_subtarea"].ToString()) + "', peligro = '" + escapar_texto(row["peligro"].ToString()) + "', riesgo = '" + escapar_texto(row["riesgo"].ToString()) + "', proteccion_personal = '" + escapar_texto(row["proteccion_personal"].ToString()) + "', proteccion_colectiva = '" + escapar_texto(row["proteccion_colectiva"].ToString()) + "' WHERE codigo_subtarea = " + codigo_subtarea.ToString();
                    DataAccess.EjecutarQuery(query_subtarea, this.conexion);
                    // Steps are replaced wholesale: delete all, then insert the dialog's list in
                    // order.
                    string query_pasos = "DELETE FROM PasoSubTarea WHERE codigo_subtarea = " + codigo_subtarea.ToString();
                    DataAccess.EjecutarQuery(query_pasos, this.conexion);
                    foreach (string paso in subTarea.pasos)
                    {
                        string query = "INSERT INTO PasoSubTarea VALUES (" + codigo_subtarea.ToString() + ", '" + escapar_texto(paso) + "')";
                        DataAccess.EjecutarQuery(query, this.conexion);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Registro no pudo ser grabado. " + ex.Message, "MELVATOR", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Deletes the selected subtask and its steps after confirmation, then renumbers the
        /// remaining ones both on screen and in SubTarea.
        /// </summary>
        private void btnQuitar_Click(object sender, EventArgs e)
        {
            try
            {
                // Cells[0] in this grid is the orden column; a null or blank value there marks a
                // row holding no subtask, such as the grid's blank row, and is refused like an
                // empty selection.
                if (this.dgvSubtarea.SelectedRows.Count == 0)
                {
                    MessageBox.Show("Debe seleccionar una subtarea para poderla quitar.", "MELVATOR", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else if (this.dgvSubtarea.Rows[this.dgvSubtarea.SelectedRows[0].Index].Cells[0].Value == null)
                {
                    MessageBox.Show("Debe seleccionar una subtarea para poderla quitar.", "MELVATOR", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else if (this.dgvSubtarea.Rows[this.dgvSubtarea.SelectedRows[0].Index].Cells[0].Value.ToString().Trim() == string.Empty)
                {
                    MessageBox.Show("Debe seleccionar una subtarea para poderla quitar.", "MELVATOR", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else
                {
                    ulong codigo_subtarea = Convert.ToUInt64(this.dtSubTareas.Rows[this.dgvSubtarea.SelectedRows[0].Index]["codigo_subtarea"]);
                    if (MessageBox.Show("¿Está seguro que desea eliminar esta subtarea?", "MELVATOR", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                        return;
                    string query;
                    // Steps go first so no PasoSubTarea row remains for a subtask id that no
                    // longer exists.
                    query = "DELETE FROM PasoSubTarea WHERE codigo_subtarea = " + codigo_subtarea.ToString();
                    DataAccess.EjecutarQuery(query, this.conexion);
                    query = "DELETE FROM SubTarea WHERE codigo_subtarea = " + codigo_subtarea.ToString();
                    DataAccess.EjecutarQuery(query, this.conexion);
                    DataTable dataTable = this.dtSubTareas.Copy();
                    dataTable.Rows.RemoveAt(this.dgvSubtarea.SelectedRows[0].Index);
                    dataTable.AcceptChanges();
                    this.dgvSubtarea.DataSource = dataTable;
                    this.dtSubTareas = dataTable;
                    this.reindexar_subtareas();
                    // Every remaining subtask's new position is written back: deleting the second
                    // of three turns the third from 3 into 2.
                    foreach (DataRow dataRow in this.dtSubTareas.Rows)
                    {
                        query = "UPDATE SubTarea SET orden = '" + escapar_texto(dataRow["orden"].ToString()) + "' WHERE codigo_subtarea = " + dataRow["codigo_subtarea"].ToString();
                        DataAccess.EjecutarQuery(query, this.conexion);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "MELVATOR", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Validates the header fields and inserts or updates TareaCab only; subtasks are saved by
        /// their own buttons. Each failed check shows its message and returns false.
        /// </summary>
        private bool guardar_registro()
        {
            try
            {
                if (this.txtCodigo.Text.Trim() == string.Empty)
                {
                    MessageBox.Show("Debe primero hacer clic en el botón Nuevo.", "MELVATOR", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }
                if (this.txtDescripcion.Text.Trim() == string.Empty)
                {
                    MessageBox.Show("Debe ingresar la descripción.", "MELVATOR", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }
                if (this.txtLugar.Text.Trim() == string.Empty)
                {
                    MessageBox.Show("Debe ingresar el lugar.", "MELVATOR", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }
                // The subtask requirement applies only in Edicion, since a task being created
                // cannot have subtasks yet.
                if (this.dtSubTareas.Rows.Count == 0 && this.modo == Modo.Edicion)
                {
                    MessageBox.Show("Debe ingresar una subtarea por lo menos.", "MELVATOR", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }
                string query;
                if (this.modo == Modo.Nuevo)
                {
                    // Apostrophes are stripped from description and place here rather than
                    // doubled, while the code goes through escapar_texto. The identity from SELECT
                    // @@IDENTITY is not read, as EjecutarQuery is used.
                    query = "INSERT INTO TareaCab VALUES ('" + escapar_texto(this.txtCodigo.Text.Trim()) + "', '" + this.txtDescripcion.Text.Replace("'", string.Empty).Trim().ToUpper() + "', '" + this.txtLugar.Text.Replace("'", string.Empty).Trim().ToUpper() + "') SELECT @@IDENTITY";
                    DataAccess.EjecutarQuery(query, this.conexion);
                    return true;
                }
                if (this.modo == Modo.Edicion)
                {
                    // The header is matched by _codigo_tarea, set when the task was loaded.
                    query = "UPDATE TareaCab SET codigo_interno = '" + escapar_texto(this.txtCodigo.Text.Trim()) + "', descripcion = '" + this.txtDescripcion.Text.Replace("'", string.Empty).Trim().ToUpper() + "', lugar_realizacion = '" + this.txtLugar.Text.Replace("'", string.Empty).Trim().ToUpper() + "' WHERE codigo_tarea = " + this._codigo_tarea.ToString();
                    DataAccess.EjecutarQuery(query, this.conexion);
                    return true;
                }
                // Consulta mode saves nothing.
                return false;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Registro no pudo ser grabado. " + ex.Message, "MELVATOR", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
        }

        /// <summary>
        /// Subtasks need an existing header id, so the subtask buttons stay disabled until a saved
        /// task is loaded from the list.
        /// </summary>
        private void btnNuevo_Click(object sender, EventArgs e)
        {
            this.modo = Modo.Nuevo;
            this.limpiar_controles();
            this.bloquear_controles(true);
            this.btnSubtarea.Enabled = false;
            this.btnEditar.Enabled = false;
            this.btnQuitar.Enabled = false;
        }

        private void btnGuardar_Click(object sender, EventArgs e)
        {
            // The || short-circuits, so guardar_registro runs only after a Yes.
            if (MessageBox.Show(this.modo == Modo.Nuevo ? "¿Está seguro que desea crear el registro?" : "¿Está seguro que desea guardar los cambios?", "MELVATOR", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes || !this.guardar_registro())
                return;
            MessageBox.Show("Registro grabado correctamente.", "MELVATOR", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            // After a successful save the form shows a fresh code and refreshes the list; modo is
            // left as it was.
            this.limpiar_controles();
            this.buscar_registros();
        }

        private void btnImprimir_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // The inner JOIN drops tasks without subtasks, which then reach the no-records
                // message; the LEFT JOIN on steps yields one row per step, or one row with an
                // empty paso for a subtask without steps. Example: two subtasks, one with three
                // steps and one with none, give four rows.
                string query = "SELECT a.codigo_tarea, a.codigo_interno, a.descripcion, a.lugar_realizacion, b.codigo_subtarea, b.orden, b.descripcion AS subtarea, b.peligro, b.riesgo, b.proteccion_personal, b.proteccion_colectiva, ISNULL(c.descripcion,'') AS paso FROM TareaCab a JOIN SubTarea b ON b.codigo_tarea = a.codigo_tarea LEFT JOIN PasoSubTarea c ON c.codigo_subtarea = b.codigo_subtarea WHERE a.codigo_tarea = " + this._codigo_tarea.ToString();
                DataTable dataTable = DataAccess.ObtenerDataTable(query, this.conexion);
                if (dataTable.Rows.Count > 0)
                {
                    Reportes.Reporte reporte = new Reportes.Reporte();
                    reporte.dtReporte = dataTable;
                    reporte.TipoReporte = TipoReporte.Tareas;
                    reporte.ShowDialog();
                }
                else
                {
                    MessageBox.Show("No hay registros para imprimir.", "MELVATOR", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "MELVATOR", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                // Restores the cursor whether the report opened, was empty or failed.
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Also reached through Escape, since btnSalir is the form's CancelButton.
        /// </summary>
        private void btnSalir_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
