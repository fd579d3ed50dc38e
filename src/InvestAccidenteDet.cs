/*
 * Edits one accident-investigation record in a four-tab dialog: accident data and people
 * interviewed, causes and agents, injuries and losses, and corrective measures with investigator
 * details. On load the combo boxes are filled from the database and empty in-memory tables for
 * interviewees and injured workers are built. Then, depending on modo, either defaults are set for
 * a new record or the stored record is read back. The two grids change only through those
 * DataTables, and nothing reaches the database until Guardar, which validates every tab and then
 * writes the main row followed by its child rows. Callers set conexion, modo and, for editing,
 * _codigo_accidente before the form loads.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Melvator
{
    public class InvestAccidenteDet : Form
    {
        /// <summary>
        /// Connection string passed to every DataAccess call in the form; it is first read during
        /// Load, so it must be assigned before the form is shown.
        /// </summary>
        public string conexion;
        /// <summary>
        /// Key of the InvAccidente row, used in the WHERE clause of every edit, print and child-row
        /// query. In Nuevo mode it is overwritten with the identity value returned by the insert,
        /// so the child rows written afterwards share the new key.
        /// </summary>
        public ulong _codigo_accidente;
        /// <summary>
        /// Chooses the Load branch and the save path; a value other than Nuevo or Edicion leaves
        /// the fields blank and makes guardar_registro return false without a message.
        /// </summary>
        public Modo modo;

        /// <summary>
        /// Interviewed people, one row per name: nombre is the primary key, so adding the same name
        /// twice throws a constraint error that btnAgregar_Click reports. The rows are written to
        /// InvAccidentePersona on save.
        /// </summary>
        public DataTable dtPersonas;
        /// <summary>
        /// Injured workers keyed by codigo_trab, so each worker appears at most once per accident.
        /// tipo_lesion holds the one-letter code that is stored, while descripcion_tipo_lesion is
        /// filled in memory only for the grid.
        /// </summary>
        public DataTable dtTrabajadores;

        /// <summary>
        /// Container that owns imageList1 and toolTip1, both created with it in
        /// InitializeComponent, so disposing it releases both.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.DateTimePicker txtHora;
        private System.Windows.Forms.DateTimePicker txtFecha;
        private System.Windows.Forms.Label lblFecha;
        private System.Windows.Forms.Label lblTipoLugar;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rbLugar3;
        private System.Windows.Forms.RadioButton rbLugar2;
        private System.Windows.Forms.RadioButton rbLugar1;
        private System.Windows.Forms.Label lblCentroArea;
        private System.Windows.Forms.ComboBox cboCentro;
        private System.Windows.Forms.Label lblLugar;
        private System.Windows.Forms.TextBox txtLugar;
        private System.Windows.Forms.ComboBox cboCiudad;
        private System.Windows.Forms.Label lblCiudad;
        private System.Windows.Forms.DateTimePicker txtFechaInv;
        private System.Windows.Forms.Label lblFechaInv;
        private System.Windows.Forms.Label lblTrabRealiz;
        private System.Windows.Forms.TextBox txtTrabRealiz;
        private System.Windows.Forms.TextBox txtDescripcion;
        private System.Windows.Forms.Label lblDescripcion;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button btnGuardar;
        private System.Windows.Forms.Button btnSalir;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.TextBox txtNombre;
        private System.Windows.Forms.Label lblNombre;
        private System.Windows.Forms.TextBox txtFuncion;
        private System.Windows.Forms.Label lblFuncion;
        private System.Windows.Forms.Button btnQuitar;
        private System.Windows.Forms.Button btnAgregar;
        private System.Windows.Forms.DataGridView dgvPersonas;
        private System.Windows.Forms.DataGridViewTextBoxColumn nombre;
        private System.Windows.Forms.DataGridViewTextBoxColumn funcion;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.TextBox txtCiActosSub;
        private System.Windows.Forms.Label lblCiActosSub;
        private System.Windows.Forms.TextBox txtCiCondSub;
        private System.Windows.Forms.Label lblCiCondSub;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.TextBox txtCbDefGest;
        private System.Windows.Forms.Label lblCbDefGest;
        private System.Windows.Forms.TextBox txtCbFactPers;
        private System.Windows.Forms.Label lblCbFactPers;
        private System.Windows.Forms.TextBox txtCbFactTrab;
        private System.Windows.Forms.Label lblCbFactTrab;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.TextBox txtAnalTipoCont;
        private System.Windows.Forms.Label lblAnalTipoCont;
        private System.Windows.Forms.TextBox txtFuenteActividad;
        private System.Windows.Forms.Label lblFuenteActividad;
        private System.Windows.Forms.TextBox txtParteAgente;
        private System.Windows.Forms.Label lblParteAgente;
        private System.Windows.Forms.TextBox txtAgente;
        private System.Windows.Forms.Label lblAgente;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.DataGridView dgvTrabajador;
        private System.Windows.Forms.Button btnQuitarTrab;
        private System.Windows.Forms.Button btnAgregarTrab;
        private System.Windows.Forms.Label lblUbicacion;
        private System.Windows.Forms.Label lblTrabajador;
        private System.Windows.Forms.ComboBox cboTrabajador;
        private System.Windows.Forms.Label lblTipoLesion;
        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.RadioButton rbTipoLesion5;
        private System.Windows.Forms.RadioButton rbTipoLesion4;
        private System.Windows.Forms.RadioButton rbTipoLesion3;
        private System.Windows.Forms.RadioButton rbTipoLesion2;
        private System.Windows.Forms.RadioButton rbTipoLesion1;
        private System.Windows.Forms.TextBox txtComentario;
        private System.Windows.Forms.Label lblComentario;
        private System.Windows.Forms.TextBox txtPerdAmb;
        private System.Windows.Forms.Label lblPerdAmb;
        private System.Windows.Forms.TextBox txtDismPorcProd;
        private System.Windows.Forms.Label lblDismPorcProd;
        private System.Windows.Forms.TextBox txtDanoProp;
        private System.Windows.Forms.Label lblDanoProp;
        private System.Windows.Forms.TextBox txtDismPorcProdValor;
        private System.Windows.Forms.TextBox txtDanoPropValor;
        private System.Windows.Forms.GroupBox groupBox8;
        private System.Windows.Forms.TextBox txtMcCorrCausasBas;
        private System.Windows.Forms.Label lblMcCorrCausasBas;
        private System.Windows.Forms.TextBox txtMcCorrGest;
        private System.Windows.Forms.Label lblMcCorrGest;
        private System.Windows.Forms.TextBox txtMcCorrCausasInm;
        private System.Windows.Forms.Label lblMcCorrCausasInm;
        private System.Windows.Forms.GroupBox groupBox9;
        private System.Windows.Forms.DateTimePicker txtIdFecha;
        private System.Windows.Forms.Label lblIdFecha;
        private System.Windows.Forms.TextBox txtIdDepart;
        private System.Windows.Forms.Label lblIdDepart;
        private System.Windows.Forms.TextBox txtIdNombre;
        private System.Windows.Forms.Label lblIdNombre;
        private System.Windows.Forms.DataGridViewTextBoxColumn codigo_trab;
        private System.Windows.Forms.DataGridViewTextBoxColumn trabajador;
        private System.Windows.Forms.DataGridViewTextBoxColumn descripcion_tipo_lesion;
        private System.Windows.Forms.DataGridViewTextBoxColumn ubicacion;
        private System.Windows.Forms.DataGridViewTextBoxColumn comentario;
        private System.Windows.Forms.DataGridViewTextBoxColumn tipo_lesion;
        private System.Windows.Forms.ComboBox cboUbicacion;
        private System.Windows.Forms.Button btnImprimir;

        /// <summary>
        /// The container is disposed only on explicit disposal (disposing true); child controls are
        /// released by the base Form's own Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the four tab pages and the bottom buttons and wires the handlers. Two pairs of
        /// controls share a position: lblCentroArea and lblLugar at (287,35), cboCentro and
        /// txtLugar at (396,32); the place-type radios show one pair at a time. rbLugar1 and
        /// rbTipoLesion1 are marked Checked before their CheckedChanged handlers are attached, so
        /// those handlers do not run here. The two percentage boxes reclassify their value on every
        /// TextChanged through lambdas.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InvestAccidenteDet));
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.dgvPersonas = new System.Windows.Forms.DataGridView();
            this.nombre = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.funcion = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnQuitar = new System.Windows.Forms.Button();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.btnAgregar = new System.Windows.Forms.Button();
            this.txtFuncion = new System.Windows.Forms.TextBox();
            this.lblFuncion = new System.Windows.Forms.Label();
            this.txtNombre = new System.Windows.Forms.TextBox();
            this.lblNombre = new System.Windows.Forms.Label();
            this.txtDescripcion = new System.Windows.Forms.TextBox();
            this.lblDescripcion = new System.Windows.Forms.Label();
            this.txtTrabRealiz = new System.Windows.Forms.TextBox();
            this.lblTrabRealiz = new System.Windows.Forms.Label();
            this.txtFechaInv = new System.Windows.Forms.DateTimePicker();
            this.lblFechaInv = new System.Windows.Forms.Label();
            this.cboCiudad = new System.Windows.Forms.ComboBox();
            this.lblCiudad = new System.Windows.Forms.Label();
            this.lblLugar = new System.Windows.Forms.Label();
            this.lblCentroArea = new System.Windows.Forms.Label();
            this.lblTipoLugar = new System.Windows.Forms.Label();
            this.txtHora = new System.Windows.Forms.DateTimePicker();
            this.txtFecha = new System.Windows.Forms.DateTimePicker();
            this.lblFecha = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rbLugar3 = new System.Windows.Forms.RadioButton();
            this.rbLugar2 = new System.Windows.Forms.RadioButton();
            this.rbLugar1 = new System.Windows.Forms.RadioButton();
            this.cboCentro = new System.Windows.Forms.ComboBox();
            this.txtLugar = new System.Windows.Forms.TextBox();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.txtAnalTipoCont = new System.Windows.Forms.TextBox();
            this.lblAnalTipoCont = new System.Windows.Forms.Label();
            this.txtFuenteActividad = new System.Windows.Forms.TextBox();
            this.lblFuenteActividad = new System.Windows.Forms.Label();
            this.txtParteAgente = new System.Windows.Forms.TextBox();
            this.lblParteAgente = new System.Windows.Forms.Label();
            this.txtAgente = new System.Windows.Forms.TextBox();
            this.lblAgente = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.txtCbDefGest = new System.Windows.Forms.TextBox();
            this.lblCbDefGest = new System.Windows.Forms.Label();
            this.txtCbFactPers = new System.Windows.Forms.TextBox();
            this.lblCbFactPers = new System.Windows.Forms.Label();
            this.txtCbFactTrab = new System.Windows.Forms.TextBox();
            this.lblCbFactTrab = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.txtCiActosSub = new System.Windows.Forms.TextBox();
            this.lblCiActosSub = new System.Windows.Forms.Label();
            this.txtCiCondSub = new System.Windows.Forms.TextBox();
            this.lblCiCondSub = new System.Windows.Forms.Label();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.cboUbicacion = new System.Windows.Forms.ComboBox();
            this.txtDismPorcProdValor = new System.Windows.Forms.TextBox();
            this.txtDanoPropValor = new System.Windows.Forms.TextBox();
            this.txtPerdAmb = new System.Windows.Forms.TextBox();
            this.lblPerdAmb = new System.Windows.Forms.Label();
            this.txtDismPorcProd = new System.Windows.Forms.TextBox();
            this.lblDismPorcProd = new System.Windows.Forms.Label();
            this.txtDanoProp = new System.Windows.Forms.TextBox();
            this.lblDanoProp = new System.Windows.Forms.Label();
            this.txtComentario = new System.Windows.Forms.TextBox();
            this.lblComentario = new System.Windows.Forms.Label();
            this.lblTipoLesion = new System.Windows.Forms.Label();
            this.cboTrabajador = new System.Windows.Forms.ComboBox();
            this.dgvTrabajador = new System.Windows.Forms.DataGridView();
            this.codigo_trab = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.trabajador = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.descripcion_tipo_lesion = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ubicacion = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.comentario = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tipo_lesion = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnQuitarTrab = new System.Windows.Forms.Button();
            this.btnAgregarTrab = new System.Windows.Forms.Button();
            this.lblUbicacion = new System.Windows.Forms.Label();
            this.lblTrabajador = new System.Windows.Forms.Label();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.rbTipoLesion5 = new System.Windows.Forms.RadioButton();
            this.rbTipoLesion4 = new System.Windows.Forms.RadioButton();
            this.rbTipoLesion3 = new System.Windows.Forms.RadioButton();
            this.rbTipoLesion2 = new System.Windows.Forms.RadioButton();
            this.rbTipoLesion1 = new System.Windows.Forms.RadioButton();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.txtIdFecha = new System.Windows.Forms.DateTimePicker();
            this.lblIdFecha = new System.Windows.Forms.Label();
            this.txtIdDepart = new System.Windows.Forms.TextBox();
            this.lblIdDepart = new System.Windows.Forms.Label();
            this.txtIdNombre = new System.Windows.Forms.TextBox();
            this.lblIdNombre = new System.Windows.Forms.Label();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.txtMcCorrCausasInm = new System.Windows.Forms.TextBox();
            this.lblMcCorrCausasInm = new System.Windows.Forms.Label();
            this.txtMcCorrCausasBas = new System.Windows.Forms.TextBox();
            this.lblMcCorrCausasBas = new System.Windows.Forms.Label();
            this.txtMcCorrGest = new System.Windows.Forms.TextBox();
            this.lblMcCorrGest = new System.Windows.Forms.Label();
            this.btnGuardar = new System.Windows.Forms.Button();
            this.btnSalir = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btnImprimir = new System.Windows.Forms.Button();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvPersonas)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.groupBox6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTrabajador)).BeginInit();
            this.groupBox7.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.groupBox9.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Location = new System.Drawing.Point(8, 7);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(640, 403);
            this.tabControl1.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.groupBox2);
            this.tabPage1.Controls.Add(this.txtDescripcion);
            this.tabPage1.Controls.Add(this.lblDescripcion);
            this.tabPage1.Controls.Add(this.txtTrabRealiz);
            this.tabPage1.Controls.Add(this.lblTrabRealiz);
            this.tabPage1.Controls.Add(this.txtFechaInv);
            this.tabPage1.Controls.Add(this.lblFechaInv);
            this.tabPage1.Controls.Add(this.cboCiudad);
            this.tabPage1.Controls.Add(this.lblCiudad);
            this.tabPage1.Controls.Add(this.lblLugar);
            this.tabPage1.Controls.Add(this.lblCentroArea);
            this.tabPage1.Controls.Add(this.lblTipoLugar);
            this.tabPage1.Controls.Add(this.txtHora);
            this.tabPage1.Controls.Add(this.txtFecha);
            this.tabPage1.Controls.Add(this.lblFecha);
            this.tabPage1.Controls.Add(this.groupBox1);
            this.tabPage1.Controls.Add(this.cboCentro);
            this.tabPage1.Controls.Add(this.txtLugar);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(632, 377);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Datos del accidente";
            this.tabPage1.ToolTipText = "Datos generales del accidente";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.dgvPersonas);
            this.groupBox2.Controls.Add(this.btnQuitar);
            this.groupBox2.Controls.Add(this.btnAgregar);
            this.groupBox2.Controls.Add(this.txtFuncion);
            this.groupBox2.Controls.Add(this.lblFuncion);
            this.groupBox2.Controls.Add(this.txtNombre);
            this.groupBox2.Controls.Add(this.lblNombre);
            this.groupBox2.Location = new System.Drawing.Point(12, 168);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(608, 200);
            this.groupBox2.TabIndex = 13;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Personas entrevistadas";
            // 
            // dgvPersonas
            // 
            this.dgvPersonas.AllowUserToResizeRows = false;
            this.dgvPersonas.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvPersonas.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.nombre,
            this.funcion});
            this.dgvPersonas.Location = new System.Drawing.Point(11, 75);
            this.dgvPersonas.MultiSelect = false;
            this.dgvPersonas.Name = "dgvPersonas";
            this.dgvPersonas.ReadOnly = true;
            this.dgvPersonas.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvPersonas.Size = new System.Drawing.Size(591, 119);
            this.dgvPersonas.StandardTab = true;
            this.dgvPersonas.TabIndex = 17;
            // 
            // nombre
            // 
            this.nombre.DataPropertyName = "nombre";
            this.nombre.HeaderText = "Nombre";
            this.nombre.Name = "nombre";
            this.nombre.ReadOnly = true;
            this.nombre.Width = 200;
            // 
            // funcion
            // 
            this.funcion.DataPropertyName = "funcion";
            this.funcion.HeaderText = "Función";
            this.funcion.Name = "funcion";
            this.funcion.ReadOnly = true;
            this.funcion.Width = 300;
            // 
            // btnQuitar
            // 
            this.btnQuitar.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnQuitar.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnQuitar.ImageIndex = 4;
            this.btnQuitar.ImageList = this.imageList1;
            this.btnQuitar.Location = new System.Drawing.Point(344, 19);
            this.btnQuitar.Name = "btnQuitar";
            this.btnQuitar.Size = new System.Drawing.Size(75, 50);
            this.btnQuitar.TabIndex = 16;
            this.btnQuitar.Text = "Quitar";
            this.btnQuitar.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.toolTip1.SetToolTip(this.btnQuitar, "Quitar item");
            this.btnQuitar.UseVisualStyleBackColor = true;
            this.btnQuitar.Click += new System.EventHandler(this.btnQuitar_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "TXT2.ico");
            this.imageList1.Images.SetKeyName(1, "floopy.ico");
            this.imageList1.Images.SetKeyName(2, "SHUTDOWN.ICO");
            this.imageList1.Images.SetKeyName(3, "edit_add.ico");
            this.imageList1.Images.SetKeyName(4, "edit_remove.ico");
            this.imageList1.Images.SetKeyName(5, "print.ICO");
            // 
            // btnAgregar
            // 
            this.btnAgregar.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAgregar.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnAgregar.ImageIndex = 3;
            this.btnAgregar.ImageList = this.imageList1;
            this.btnAgregar.Location = new System.Drawing.Point(263, 19);
            this.btnAgregar.Name = "btnAgregar";
            this.btnAgregar.Size = new System.Drawing.Size(75, 50);
            this.btnAgregar.TabIndex = 15;
            this.btnAgregar.Text = "Agregar";
            this.btnAgregar.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.toolTip1.SetToolTip(this.btnAgregar, "Agregar item");
            this.btnAgregar.UseVisualStyleBackColor = true;
            this.btnAgregar.Click += new System.EventHandler(this.btnAgregar_Click);
            // 
            // txtFuncion
            // 
            this.txtFuncion.AllowDrop = true;
            this.txtFuncion.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtFuncion.Location = new System.Drawing.Point(85, 45);
            this.txtFuncion.MaxLength = 50;
            this.txtFuncion.Name = "txtFuncion";
            this.txtFuncion.Size = new System.Drawing.Size(172, 20);
            this.txtFuncion.TabIndex = 14;
            // 
            // lblFuncion
            // 
            this.lblFuncion.AutoSize = true;
            this.lblFuncion.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFuncion.Location = new System.Drawing.Point(8, 48);
            this.lblFuncion.Name = "lblFuncion";
            this.lblFuncion.Size = new System.Drawing.Size(56, 13);
            this.lblFuncion.TabIndex = 91;
            this.lblFuncion.Text = "Función:";
            // 
            // txtNombre
            // 
            this.txtNombre.AllowDrop = true;
            this.txtNombre.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtNombre.Location = new System.Drawing.Point(85, 19);
            this.txtNombre.MaxLength = 50;
            this.txtNombre.Name = "txtNombre";
            this.txtNombre.Size = new System.Drawing.Size(172, 20);
            this.txtNombre.TabIndex = 13;
            // 
            // lblNombre
            // 
            this.lblNombre.AutoSize = true;
            this.lblNombre.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNombre.Location = new System.Drawing.Point(8, 22);
            this.lblNombre.Name = "lblNombre";
            this.lblNombre.Size = new System.Drawing.Size(54, 13);
            this.lblNombre.TabIndex = 89;
            this.lblNombre.Text = "Nombre:";
            // 
            // txtDescripcion
            // 
            this.txtDescripcion.AllowDrop = true;
            this.txtDescripcion.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtDescripcion.Location = new System.Drawing.Point(97, 142);
            this.txtDescripcion.MaxLength = 100;
            this.txtDescripcion.Name = "txtDescripcion";
            this.txtDescripcion.Size = new System.Drawing.Size(524, 20);
            this.txtDescripcion.TabIndex = 12;
            // 
            // lblDescripcion
            // 
            this.lblDescripcion.AutoSize = true;
            this.lblDescripcion.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDescripcion.Location = new System.Drawing.Point(9, 145);
            this.lblDescripcion.Name = "lblDescripcion";
            this.lblDescripcion.Size = new System.Drawing.Size(78, 13);
            this.lblDescripcion.TabIndex = 87;
            this.lblDescripcion.Text = "Descripción:";
            // 
            // txtTrabRealiz
            // 
            this.txtTrabRealiz.AllowDrop = true;
            this.txtTrabRealiz.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtTrabRealiz.Location = new System.Drawing.Point(97, 117);
            this.txtTrabRealiz.MaxLength = 100;
            this.txtTrabRealiz.Name = "txtTrabRealiz";
            this.txtTrabRealiz.Size = new System.Drawing.Size(524, 20);
            this.txtTrabRealiz.TabIndex = 11;
            // 
            // lblTrabRealiz
            // 
            this.lblTrabRealiz.AutoSize = true;
            this.lblTrabRealiz.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTrabRealiz.Location = new System.Drawing.Point(9, 120);
            this.lblTrabRealiz.Name = "lblTrabRealiz";
            this.lblTrabRealiz.Size = new System.Drawing.Size(79, 13);
            this.lblTrabRealiz.TabIndex = 85;
            this.lblTrabRealiz.Text = "Trab. realiz.:";
            // 
            // txtFechaInv
            // 
            this.txtFechaInv.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.txtFechaInv.Location = new System.Drawing.Point(396, 82);
            this.txtFechaInv.Name = "txtFechaInv";
            this.txtFechaInv.Size = new System.Drawing.Size(92, 20);
            this.txtFechaInv.TabIndex = 10;
            // 
            // lblFechaInv
            // 
            this.lblFechaInv.AutoSize = true;
            this.lblFechaInv.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFechaInv.Location = new System.Drawing.Point(287, 85);
            this.lblFechaInv.Name = "lblFechaInv";
            this.lblFechaInv.Size = new System.Drawing.Size(88, 13);
            this.lblFechaInv.TabIndex = 84;
            this.lblFechaInv.Text = "Fecha invest.:";
            // 
            // cboCiudad
            // 
            this.cboCiudad.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboCiudad.FormattingEnabled = true;
            this.cboCiudad.Location = new System.Drawing.Point(396, 57);
            this.cboCiudad.Name = "cboCiudad";
            this.cboCiudad.Size = new System.Drawing.Size(225, 21);
            this.cboCiudad.TabIndex = 9;
            // 
            // lblCiudad
            // 
            this.lblCiudad.AutoSize = true;
            this.lblCiudad.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCiudad.Location = new System.Drawing.Point(287, 60);
            this.lblCiudad.Name = "lblCiudad";
            this.lblCiudad.Size = new System.Drawing.Size(50, 13);
            this.lblCiudad.TabIndex = 83;
            this.lblCiudad.Text = "Ciudad:";
            // 
            // lblLugar
            // 
            this.lblLugar.AutoSize = true;
            this.lblLugar.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLugar.Location = new System.Drawing.Point(287, 35);
            this.lblLugar.Name = "lblLugar";
            this.lblLugar.Size = new System.Drawing.Size(43, 13);
            this.lblLugar.TabIndex = 82;
            this.lblLugar.Text = "Lugar:";
            this.lblLugar.Visible = false;
            // 
            // lblCentroArea
            // 
            this.lblCentroArea.AutoSize = true;
            this.lblCentroArea.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCentroArea.Location = new System.Drawing.Point(287, 35);
            this.lblCentroArea.Name = "lblCentroArea";
            this.lblCentroArea.Size = new System.Drawing.Size(80, 13);
            this.lblCentroArea.TabIndex = 81;
            this.lblCentroArea.Text = "Centro/Area:";
            this.lblCentroArea.Visible = false;
            // 
            // lblTipoLugar
            // 
            this.lblTipoLugar.AutoSize = true;
            this.lblTipoLugar.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTipoLugar.Location = new System.Drawing.Point(9, 35);
            this.lblTipoLugar.Name = "lblTipoLugar";
            this.lblTipoLugar.Size = new System.Drawing.Size(68, 13);
            this.lblTipoLugar.TabIndex = 80;
            this.lblTipoLugar.Text = "Tipo lugar:";
            // 
            // txtHora
            // 
            this.txtHora.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.txtHora.Location = new System.Drawing.Point(195, 7);
            this.txtHora.Name = "txtHora";
            this.txtHora.Size = new System.Drawing.Size(74, 20);
            this.txtHora.TabIndex = 2;
            // 
            // txtFecha
            // 
            this.txtFecha.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.txtFecha.Location = new System.Drawing.Point(97, 7);
            this.txtFecha.Name = "txtFecha";
            this.txtFecha.Size = new System.Drawing.Size(92, 20);
            this.txtFecha.TabIndex = 1;
            // 
            // lblFecha
            // 
            this.lblFecha.AutoSize = true;
            this.lblFecha.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFecha.Location = new System.Drawing.Point(9, 10);
            this.lblFecha.Name = "lblFecha";
            this.lblFecha.Size = new System.Drawing.Size(46, 13);
            this.lblFecha.TabIndex = 79;
            this.lblFecha.Text = "Fecha:";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rbLugar3);
            this.groupBox1.Controls.Add(this.rbLugar2);
            this.groupBox1.Controls.Add(this.rbLugar1);
            this.groupBox1.Location = new System.Drawing.Point(97, 24);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(172, 85);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            // 
            // rbLugar3
            // 
            this.rbLugar3.AutoSize = true;
            this.rbLugar3.Location = new System.Drawing.Point(6, 57);
            this.rbLugar3.Name = "rbLugar3";
            this.rbLugar3.Size = new System.Drawing.Size(50, 17);
            this.rbLugar3.TabIndex = 6;
            this.rbLugar3.Text = "Otros";
            this.rbLugar3.UseVisualStyleBackColor = true;
            this.rbLugar3.CheckedChanged += new System.EventHandler(this.rbLugar3_CheckedChanged);
            // 
            // rbLugar2
            // 
            this.rbLugar2.AutoSize = true;
            this.rbLugar2.Location = new System.Drawing.Point(6, 34);
            this.rbLugar2.Name = "rbLugar2";
            this.rbLugar2.Size = new System.Drawing.Size(138, 17);
            this.rbLugar2.TabIndex = 5;
            this.rbLugar2.Text = "Instalaciones del cliente";
            this.rbLugar2.UseVisualStyleBackColor = true;
            this.rbLugar2.CheckedChanged += new System.EventHandler(this.rbLugar2_CheckedChanged);
            // 
            // rbLugar1
            // 
            this.rbLugar1.AutoSize = true;
            this.rbLugar1.Checked = true;
            this.rbLugar1.Location = new System.Drawing.Point(6, 11);
            this.rbLugar1.Name = "rbLugar1";
            this.rbLugar1.Size = new System.Drawing.Size(126, 17);
            this.rbLugar1.TabIndex = 4;
            this.rbLugar1.TabStop = true;
            this.rbLugar1.Text = "Dentro de la empresa";
            this.rbLugar1.UseVisualStyleBackColor = true;
            this.rbLugar1.CheckedChanged += new System.EventHandler(this.rbLugar1_CheckedChanged);
            // 
            // cboCentro
            // 
            this.cboCentro.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboCentro.FormattingEnabled = true;
            this.cboCentro.Location = new System.Drawing.Point(396, 32);
            this.cboCentro.Name = "cboCentro";
            this.cboCentro.Size = new System.Drawing.Size(225, 21);
            this.cboCentro.TabIndex = 7;
            this.cboCentro.Visible = false;
            // 
            // txtLugar
            // 
            this.txtLugar.AllowDrop = true;
            this.txtLugar.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtLugar.Location = new System.Drawing.Point(396, 32);
            this.txtLugar.MaxLength = 50;
            this.txtLugar.Name = "txtLugar";
            this.txtLugar.Size = new System.Drawing.Size(224, 20);
            this.txtLugar.TabIndex = 8;
            this.txtLugar.Visible = false;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.groupBox5);
            this.tabPage2.Controls.Add(this.groupBox4);
            this.tabPage2.Controls.Add(this.groupBox3);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(632, 377);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Análisis y agentes";
            this.tabPage2.ToolTipText = "Análisis del accidente y agentes o elementos materiales";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.txtAnalTipoCont);
            this.groupBox5.Controls.Add(this.lblAnalTipoCont);
            this.groupBox5.Controls.Add(this.txtFuenteActividad);
            this.groupBox5.Controls.Add(this.lblFuenteActividad);
            this.groupBox5.Controls.Add(this.txtParteAgente);
            this.groupBox5.Controls.Add(this.lblParteAgente);
            this.groupBox5.Controls.Add(this.txtAgente);
            this.groupBox5.Controls.Add(this.lblAgente);
            this.groupBox5.Location = new System.Drawing.Point(9, 200);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(608, 127);
            this.groupBox5.TabIndex = 23;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Agente o elemento material";
            // 
            // txtAnalTipoCont
            // 
            this.txtAnalTipoCont.AllowDrop = true;
            this.txtAnalTipoCont.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtAnalTipoCont.Location = new System.Drawing.Point(180, 94);
            this.txtAnalTipoCont.MaxLength = 100;
            this.txtAnalTipoCont.Name = "txtAnalTipoCont";
            this.txtAnalTipoCont.Size = new System.Drawing.Size(422, 20);
            this.txtAnalTipoCont.TabIndex = 26;
            // 
            // lblAnalTipoCont
            // 
            this.lblAnalTipoCont.AutoSize = true;
            this.lblAnalTipoCont.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAnalTipoCont.Location = new System.Drawing.Point(8, 97);
            this.lblAnalTipoCont.Name = "lblAnalTipoCont";
            this.lblAnalTipoCont.Size = new System.Drawing.Size(172, 13);
            this.lblAnalTipoCont.TabIndex = 95;
            this.lblAnalTipoCont.Text = "Análisis del tipo de contacto:";
            // 
            // txtFuenteActividad
            // 
            this.txtFuenteActividad.AllowDrop = true;
            this.txtFuenteActividad.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtFuenteActividad.Location = new System.Drawing.Point(180, 69);
            this.txtFuenteActividad.MaxLength = 100;
            this.txtFuenteActividad.Name = "txtFuenteActividad";
            this.txtFuenteActividad.Size = new System.Drawing.Size(422, 20);
            this.txtFuenteActividad.TabIndex = 25;
            // 
            // lblFuenteActividad
            // 
            this.lblFuenteActividad.AutoSize = true;
            this.lblFuenteActividad.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFuenteActividad.Location = new System.Drawing.Point(8, 72);
            this.lblFuenteActividad.Name = "lblFuenteActividad";
            this.lblFuenteActividad.Size = new System.Drawing.Size(171, 13);
            this.lblFuenteActividad.TabIndex = 93;
            this.lblFuenteActividad.Text = "Actividad durante accidente:";
            // 
            // txtParteAgente
            // 
            this.txtParteAgente.AllowDrop = true;
            this.txtParteAgente.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtParteAgente.Location = new System.Drawing.Point(180, 44);
            this.txtParteAgente.MaxLength = 100;
            this.txtParteAgente.Name = "txtParteAgente";
            this.txtParteAgente.Size = new System.Drawing.Size(422, 20);
            this.txtParteAgente.TabIndex = 24;
            // 
            // lblParteAgente
            // 
            this.lblParteAgente.AutoSize = true;
            this.lblParteAgente.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblParteAgente.Location = new System.Drawing.Point(8, 47);
            this.lblParteAgente.Name = "lblParteAgente";
            this.lblParteAgente.Size = new System.Drawing.Size(105, 13);
            this.lblParteAgente.TabIndex = 91;
            this.lblParteAgente.Text = "Parte del agente:";
            // 
            // txtAgente
            // 
            this.txtAgente.AllowDrop = true;
            this.txtAgente.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtAgente.Location = new System.Drawing.Point(180, 19);
            this.txtAgente.MaxLength = 100;
            this.txtAgente.Name = "txtAgente";
            this.txtAgente.Size = new System.Drawing.Size(422, 20);
            this.txtAgente.TabIndex = 23;
            // 
            // lblAgente
            // 
            this.lblAgente.AutoSize = true;
            this.lblAgente.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAgente.Location = new System.Drawing.Point(8, 22);
            this.lblAgente.Name = "lblAgente";
            this.lblAgente.Size = new System.Drawing.Size(165, 13);
            this.lblAgente.TabIndex = 89;
            this.lblAgente.Text = "Agente o elemento material:";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.txtCbDefGest);
            this.groupBox4.Controls.Add(this.lblCbDefGest);
            this.groupBox4.Controls.Add(this.txtCbFactPers);
            this.groupBox4.Controls.Add(this.lblCbFactPers);
            this.groupBox4.Controls.Add(this.txtCbFactTrab);
            this.groupBox4.Controls.Add(this.lblCbFactTrab);
            this.groupBox4.Location = new System.Drawing.Point(9, 91);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(608, 103);
            this.groupBox4.TabIndex = 20;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Causas básicas";
            // 
            // txtCbDefGest
            // 
            this.txtCbDefGest.AllowDrop = true;
            this.txtCbDefGest.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtCbDefGest.Location = new System.Drawing.Point(180, 69);
            this.txtCbDefGest.MaxLength = 100;
            this.txtCbDefGest.Name = "txtCbDefGest";
            this.txtCbDefGest.Size = new System.Drawing.Size(422, 20);
            this.txtCbDefGest.TabIndex = 22;
            // 
            // lblCbDefGest
            // 
            this.lblCbDefGest.AutoSize = true;
            this.lblCbDefGest.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCbDefGest.Location = new System.Drawing.Point(8, 72);
            this.lblCbDefGest.Name = "lblCbDefGest";
            this.lblCbDefGest.Size = new System.Drawing.Size(111, 13);
            this.lblCbDefGest.TabIndex = 93;
            this.lblCbDefGest.Text = "Déficit de gestión:";
            // 
            // txtCbFactPers
            // 
            this.txtCbFactPers.AllowDrop = true;
            this.txtCbFactPers.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtCbFactPers.Location = new System.Drawing.Point(180, 44);
            this.txtCbFactPers.MaxLength = 100;
            this.txtCbFactPers.Name = "txtCbFactPers";
            this.txtCbFactPers.Size = new System.Drawing.Size(422, 20);
            this.txtCbFactPers.TabIndex = 21;
            // 
            // lblCbFactPers
            // 
            this.lblCbFactPers.AutoSize = true;
            this.lblCbFactPers.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCbFactPers.Location = new System.Drawing.Point(8, 47);
            this.lblCbFactPers.Name = "lblCbFactPers";
            this.lblCbFactPers.Size = new System.Drawing.Size(125, 13);
            this.lblCbFactPers.TabIndex = 91;
            this.lblCbFactPers.Text = "Factores personales:";
            // 
            // txtCbFactTrab
            // 
            this.txtCbFactTrab.AllowDrop = true;
            this.txtCbFactTrab.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtCbFactTrab.Location = new System.Drawing.Point(180, 19);
            this.txtCbFactTrab.MaxLength = 100;
            this.txtCbFactTrab.Name = "txtCbFactTrab";
            this.txtCbFactTrab.Size = new System.Drawing.Size(422, 20);
            this.txtCbFactTrab.TabIndex = 20;
            // 
            // lblCbFactTrab
            // 
            this.lblCbFactTrab.AutoSize = true;
            this.lblCbFactTrab.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCbFactTrab.Location = new System.Drawing.Point(8, 22);
            this.lblCbFactTrab.Name = "lblCbFactTrab";
            this.lblCbFactTrab.Size = new System.Drawing.Size(121, 13);
            this.lblCbFactTrab.TabIndex = 89;
            this.lblCbFactTrab.Text = "Factores de trabajo:";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.txtCiActosSub);
            this.groupBox3.Controls.Add(this.lblCiActosSub);
            this.groupBox3.Controls.Add(this.txtCiCondSub);
            this.groupBox3.Controls.Add(this.lblCiCondSub);
            this.groupBox3.Location = new System.Drawing.Point(9, 6);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(608, 79);
            this.groupBox3.TabIndex = 18;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Causas inmediatas";
            // 
            // txtCiActosSub
            // 
            this.txtCiActosSub.AllowDrop = true;
            this.txtCiActosSub.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtCiActosSub.Location = new System.Drawing.Point(180, 44);
            this.txtCiActosSub.MaxLength = 100;
            this.txtCiActosSub.Name = "txtCiActosSub";
            this.txtCiActosSub.Size = new System.Drawing.Size(422, 20);
            this.txtCiActosSub.TabIndex = 19;
            // 
            // lblCiActosSub
            // 
            this.lblCiActosSub.AutoSize = true;
            this.lblCiActosSub.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCiActosSub.Location = new System.Drawing.Point(8, 47);
            this.lblCiActosSub.Name = "lblCiActosSub";
            this.lblCiActosSub.Size = new System.Drawing.Size(129, 13);
            this.lblCiActosSub.TabIndex = 91;
            this.lblCiActosSub.Text = "Actos subestándares:";
            // 
            // txtCiCondSub
            // 
            this.txtCiCondSub.AllowDrop = true;
            this.txtCiCondSub.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtCiCondSub.Location = new System.Drawing.Point(180, 19);
            this.txtCiCondSub.MaxLength = 100;
            this.txtCiCondSub.Name = "txtCiCondSub";
            this.txtCiCondSub.Size = new System.Drawing.Size(422, 20);
            this.txtCiCondSub.TabIndex = 18;
            // 
            // lblCiCondSub
            // 
            this.lblCiCondSub.AutoSize = true;
            this.lblCiCondSub.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCiCondSub.Location = new System.Drawing.Point(8, 22);
            this.lblCiCondSub.Name = "lblCiCondSub";
            this.lblCiCondSub.Size = new System.Drawing.Size(166, 13);
            this.lblCiCondSub.TabIndex = 89;
            this.lblCiCondSub.Text = "Condiciones subestándares:";
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.groupBox6);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Size = new System.Drawing.Size(632, 377);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "Consecuencias";
            this.tabPage3.ToolTipText = "Consecuencias del accidente";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.cboUbicacion);
            this.groupBox6.Controls.Add(this.txtDismPorcProdValor);
            this.groupBox6.Controls.Add(this.txtDanoPropValor);
            this.groupBox6.Controls.Add(this.txtPerdAmb);
            this.groupBox6.Controls.Add(this.lblPerdAmb);
            this.groupBox6.Controls.Add(this.txtDismPorcProd);
            this.groupBox6.Controls.Add(this.lblDismPorcProd);
            this.groupBox6.Controls.Add(this.txtDanoProp);
            this.groupBox6.Controls.Add(this.lblDanoProp);
            this.groupBox6.Controls.Add(this.txtComentario);
            this.groupBox6.Controls.Add(this.lblComentario);
            this.groupBox6.Controls.Add(this.lblTipoLesion);
            this.groupBox6.Controls.Add(this.cboTrabajador);
            this.groupBox6.Controls.Add(this.dgvTrabajador);
            this.groupBox6.Controls.Add(this.btnQuitarTrab);
            this.groupBox6.Controls.Add(this.btnAgregarTrab);
            this.groupBox6.Controls.Add(this.lblUbicacion);
            this.groupBox6.Controls.Add(this.lblTrabajador);
            this.groupBox6.Controls.Add(this.groupBox7);
            this.groupBox6.Location = new System.Drawing.Point(9, 6);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(608, 368);
            this.groupBox6.TabIndex = 27;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Lesiones humanas";
            // 
            // cboUbicacion
            // 
            this.cboUbicacion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboUbicacion.FormattingEnabled = true;
            this.cboUbicacion.Items.AddRange(new object[] {
            "",
            "Cabeza",
            "Cuello",
            "Tronco",
            "Miembro superior",
            "Miembro inferior",
            "Ubicación múltiple",
            "Lesiones generales"});
            this.cboUbicacion.Location = new System.Drawing.Point(375, 44);
            this.cboUbicacion.Name = "cboUbicacion";
            this.cboUbicacion.Size = new System.Drawing.Size(227, 21);
            this.cboUbicacion.TabIndex = 33;
            // 
            // txtDismPorcProdValor
            // 
            this.txtDismPorcProdValor.AllowDrop = true;
            this.txtDismPorcProdValor.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtDismPorcProdValor.Location = new System.Drawing.Point(206, 315);
            this.txtDismPorcProdValor.MaxLength = 100;
            this.txtDismPorcProdValor.Name = "txtDismPorcProdValor";
            this.txtDismPorcProdValor.ReadOnly = true;
            this.txtDismPorcProdValor.Size = new System.Drawing.Size(169, 20);
            this.txtDismPorcProdValor.TabIndex = 104;
            // 
            // txtDanoPropValor
            // 
            this.txtDanoPropValor.AllowDrop = true;
            this.txtDanoPropValor.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtDanoPropValor.Location = new System.Drawing.Point(206, 290);
            this.txtDanoPropValor.MaxLength = 100;
            this.txtDanoPropValor.Name = "txtDanoPropValor";
            this.txtDanoPropValor.ReadOnly = true;
            this.txtDanoPropValor.Size = new System.Drawing.Size(169, 20);
            this.txtDanoPropValor.TabIndex = 103;
            // 
            // txtPerdAmb
            // 
            this.txtPerdAmb.AllowDrop = true;
            this.txtPerdAmb.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtPerdAmb.Location = new System.Drawing.Point(100, 340);
            this.txtPerdAmb.MaxLength = 100;
            this.txtPerdAmb.Name = "txtPerdAmb";
            this.txtPerdAmb.Size = new System.Drawing.Size(502, 20);
            this.txtPerdAmb.TabIndex = 40;
            // 
            // lblPerdAmb
            // 
            this.lblPerdAmb.AutoSize = true;
            this.lblPerdAmb.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPerdAmb.Location = new System.Drawing.Point(8, 343);
            this.lblPerdAmb.Name = "lblPerdAmb";
            this.lblPerdAmb.Size = new System.Drawing.Size(91, 13);
            this.lblPerdAmb.TabIndex = 102;
            this.lblPerdAmb.Text = "Pérdidas amb.:";
            // 
            // txtDismPorcProd
            // 
            this.txtDismPorcProd.AllowDrop = true;
            this.txtDismPorcProd.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtDismPorcProd.Location = new System.Drawing.Point(100, 315);
            this.txtDismPorcProd.MaxLength = 15;
            this.txtDismPorcProd.Name = "txtDismPorcProd";
            this.txtDismPorcProd.Size = new System.Drawing.Size(100, 20);
            this.txtDismPorcProd.TabIndex = 39;
            this.txtDismPorcProd.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtDismPorcProd_KeyPress);
            this.txtDismPorcProd.TextChanged += (sender, e) => obtener_valor_dism_porc_produccion();
            // 
            // lblDismPorcProd
            // 
            this.lblDismPorcProd.AutoSize = true;
            this.lblDismPorcProd.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDismPorcProd.Location = new System.Drawing.Point(8, 318);
            this.lblDismPorcProd.Name = "lblDismPorcProd";
            this.lblDismPorcProd.Size = new System.Drawing.Size(88, 13);
            this.lblDismPorcProd.TabIndex = 100;
            this.lblDismPorcProd.Text = "Dism. % prod.:";
            // 
            // txtDanoProp
            // 
            this.txtDanoProp.AllowDrop = true;
            this.txtDanoProp.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtDanoProp.Location = new System.Drawing.Point(100, 290);
            this.txtDanoProp.MaxLength = 15;
            this.txtDanoProp.Name = "txtDanoProp";
            this.txtDanoProp.Size = new System.Drawing.Size(100, 20);
            this.txtDanoProp.TabIndex = 38;
            this.txtDanoProp.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtDanoProp_KeyPress);
            this.txtDanoProp.TextChanged += (sender, e) => obtener_valor_dano_propiedad();
            // 
            // lblDanoProp
            // 
            this.lblDanoProp.AutoSize = true;
            this.lblDanoProp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDanoProp.Location = new System.Drawing.Point(8, 293);
            this.lblDanoProp.Name = "lblDanoProp";
            this.lblDanoProp.Size = new System.Drawing.Size(91, 13);
            this.lblDanoProp.TabIndex = 98;
            this.lblDanoProp.Text = "Daños a prop.:";
            // 
            // txtComentario
            // 
            this.txtComentario.AllowDrop = true;
            this.txtComentario.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtComentario.Location = new System.Drawing.Point(375, 69);
            this.txtComentario.MaxLength = 500;
            this.txtComentario.Multiline = true;
            this.txtComentario.Name = "txtComentario";
            this.txtComentario.Size = new System.Drawing.Size(227, 60);
            this.txtComentario.TabIndex = 34;
            // 
            // lblComentario
            // 
            this.lblComentario.AutoSize = true;
            this.lblComentario.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblComentario.Location = new System.Drawing.Point(301, 72);
            this.lblComentario.Name = "lblComentario";
            this.lblComentario.Size = new System.Drawing.Size(74, 13);
            this.lblComentario.TabIndex = 96;
            this.lblComentario.Text = "Comentario:";
            // 
            // lblTipoLesion
            // 
            this.lblTipoLesion.AutoSize = true;
            this.lblTipoLesion.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTipoLesion.Location = new System.Drawing.Point(8, 47);
            this.lblTipoLesion.Name = "lblTipoLesion";
            this.lblTipoLesion.Size = new System.Drawing.Size(91, 13);
            this.lblTipoLesion.TabIndex = 93;
            this.lblTipoLesion.Text = "Tipo de lesión:";
            // 
            // cboTrabajador
            // 
            this.cboTrabajador.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboTrabajador.FormattingEnabled = true;
            this.cboTrabajador.Location = new System.Drawing.Point(100, 19);
            this.cboTrabajador.Name = "cboTrabajador";
            this.cboTrabajador.Size = new System.Drawing.Size(502, 21);
            this.cboTrabajador.TabIndex = 27;
            // 
            // dgvTrabajador
            // 
            this.dgvTrabajador.AllowUserToResizeRows = false;
            this.dgvTrabajador.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvTrabajador.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.codigo_trab,
            this.trabajador,
            this.descripcion_tipo_lesion,
            this.ubicacion,
            this.comentario,
            this.tipo_lesion});
            this.dgvTrabajador.Location = new System.Drawing.Point(11, 190);
            this.dgvTrabajador.MultiSelect = false;
            this.dgvTrabajador.Name = "dgvTrabajador";
            this.dgvTrabajador.ReadOnly = true;
            this.dgvTrabajador.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvTrabajador.Size = new System.Drawing.Size(591, 97);
            this.dgvTrabajador.StandardTab = true;
            this.dgvTrabajador.TabIndex = 37;
            // 
            // codigo_trab
            // 
            this.codigo_trab.DataPropertyName = "codigo_trab";
            this.codigo_trab.HeaderText = "Código";
            this.codigo_trab.Name = "codigo_trab";
            this.codigo_trab.ReadOnly = true;
            this.codigo_trab.Visible = false;
            this.codigo_trab.Width = 50;
            // 
            // trabajador
            // 
            this.trabajador.DataPropertyName = "trabajador";
            this.trabajador.HeaderText = "Trabajador";
            this.trabajador.Name = "trabajador";
            this.trabajador.ReadOnly = true;
            this.trabajador.Width = 150;
            // 
            // descripcion_tipo_lesion
            // 
            this.descripcion_tipo_lesion.DataPropertyName = "descripcion_tipo_lesion";
            this.descripcion_tipo_lesion.HeaderText = "Tipo lesión";
            this.descripcion_tipo_lesion.Name = "descripcion_tipo_lesion";
            this.descripcion_tipo_lesion.ReadOnly = true;
            // 
            // ubicacion
            // 
            this.ubicacion.DataPropertyName = "ubicacion";
            this.ubicacion.HeaderText = "Ubicación";
            this.ubicacion.Name = "ubicacion";
            this.ubicacion.ReadOnly = true;
            // 
            // comentario
            // 
            this.comentario.DataPropertyName = "comentario";
            this.comentario.HeaderText = "Comentario";
            this.comentario.Name = "comentario";
            this.comentario.ReadOnly = true;
            this.comentario.Width = 200;
            // 
            // tipo_lesion
            // 
            this.tipo_lesion.DataPropertyName = "tipo_lesion";
            this.tipo_lesion.HeaderText = "tipo_lesion";
            this.tipo_lesion.Name = "tipo_lesion";
            this.tipo_lesion.ReadOnly = true;
            this.tipo_lesion.Visible = false;
            // 
            // btnQuitarTrab
            // 
            this.btnQuitarTrab.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnQuitarTrab.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnQuitarTrab.ImageIndex = 4;
            this.btnQuitarTrab.ImageList = this.imageList1;
            this.btnQuitarTrab.Location = new System.Drawing.Point(487, 134);
            this.btnQuitarTrab.Name = "btnQuitarTrab";
            this.btnQuitarTrab.Size = new System.Drawing.Size(75, 50);
            this.btnQuitarTrab.TabIndex = 36;
            this.btnQuitarTrab.Text = "Quitar";
            this.btnQuitarTrab.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.toolTip1.SetToolTip(this.btnQuitarTrab, "Quitar item");
            this.btnQuitarTrab.UseVisualStyleBackColor = true;
            this.btnQuitarTrab.Click += new System.EventHandler(this.btnQuitarTrab_Click);
            // 
            // btnAgregarTrab
            // 
            this.btnAgregarTrab.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAgregarTrab.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnAgregarTrab.ImageIndex = 3;
            this.btnAgregarTrab.ImageList = this.imageList1;
            this.btnAgregarTrab.Location = new System.Drawing.Point(406, 134);
            this.btnAgregarTrab.Name = "btnAgregarTrab";
            this.btnAgregarTrab.Size = new System.Drawing.Size(75, 50);
            this.btnAgregarTrab.TabIndex = 35;
            this.btnAgregarTrab.Text = "Agregar";
            this.btnAgregarTrab.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.toolTip1.SetToolTip(this.btnAgregarTrab, "Agregar item");
            this.btnAgregarTrab.UseVisualStyleBackColor = true;
            this.btnAgregarTrab.Click += new System.EventHandler(this.btnAgregarTrab_Click);
            // 
            // lblUbicacion
            // 
            this.lblUbicacion.AutoSize = true;
            this.lblUbicacion.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUbicacion.Location = new System.Drawing.Point(301, 47);
            this.lblUbicacion.Name = "lblUbicacion";
            this.lblUbicacion.Size = new System.Drawing.Size(68, 13);
            this.lblUbicacion.TabIndex = 91;
            this.lblUbicacion.Text = "Ubicación:";
            // 
            // lblTrabajador
            // 
            this.lblTrabajador.AutoSize = true;
            this.lblTrabajador.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTrabajador.Location = new System.Drawing.Point(8, 22);
            this.lblTrabajador.Name = "lblTrabajador";
            this.lblTrabajador.Size = new System.Drawing.Size(72, 13);
            this.lblTrabajador.TabIndex = 89;
            this.lblTrabajador.Text = "Trabajador:";
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.rbTipoLesion5);
            this.groupBox7.Controls.Add(this.rbTipoLesion4);
            this.groupBox7.Controls.Add(this.rbTipoLesion3);
            this.groupBox7.Controls.Add(this.rbTipoLesion2);
            this.groupBox7.Controls.Add(this.rbTipoLesion1);
            this.groupBox7.Location = new System.Drawing.Point(100, 38);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(195, 133);
            this.groupBox7.TabIndex = 28;
            this.groupBox7.TabStop = false;
            // 
            // rbTipoLesion5
            // 
            this.rbTipoLesion5.AutoSize = true;
            this.rbTipoLesion5.Location = new System.Drawing.Point(6, 103);
            this.rbTipoLesion5.Name = "rbTipoLesion5";
            this.rbTipoLesion5.Size = new System.Drawing.Size(58, 17);
            this.rbTipoLesion5.TabIndex = 32;
            this.rbTipoLesion5.Text = "Muerte";
            this.rbTipoLesion5.UseVisualStyleBackColor = true;
            this.rbTipoLesion5.CheckedChanged += new System.EventHandler(this.rbTipoLesion5_CheckedChanged);
            // 
            // rbTipoLesion4
            // 
            this.rbTipoLesion4.AutoSize = true;
            this.rbTipoLesion4.Location = new System.Drawing.Point(6, 80);
            this.rbTipoLesion4.Name = "rbTipoLesion4";
            this.rbTipoLesion4.Size = new System.Drawing.Size(186, 17);
            this.rbTipoLesion4.TabIndex = 31;
            this.rbTipoLesion4.Text = "Incapacidad permanente absoluta";
            this.rbTipoLesion4.UseVisualStyleBackColor = true;
            this.rbTipoLesion4.CheckedChanged += new System.EventHandler(this.rbTipoLesion4_CheckedChanged);
            // 
            // rbTipoLesion3
            // 
            this.rbTipoLesion3.AutoSize = true;
            this.rbTipoLesion3.Location = new System.Drawing.Point(6, 57);
            this.rbTipoLesion3.Name = "rbTipoLesion3";
            this.rbTipoLesion3.Size = new System.Drawing.Size(166, 17);
            this.rbTipoLesion3.TabIndex = 30;
            this.rbTipoLesion3.Text = "Incapacidad permanente total";
            this.rbTipoLesion3.UseVisualStyleBackColor = true;
            this.rbTipoLesion3.CheckedChanged += new System.EventHandler(this.rbTipoLesion3_CheckedChanged);
            // 
            // rbTipoLesion2
            // 
            this.rbTipoLesion2.AutoSize = true;
            this.rbTipoLesion2.Location = new System.Drawing.Point(6, 34);
            this.rbTipoLesion2.Name = "rbTipoLesion2";
            this.rbTipoLesion2.Size = new System.Drawing.Size(177, 17);
            this.rbTipoLesion2.TabIndex = 29;
            this.rbTipoLesion2.Text = "Incapacidad permanente parcial";
            this.rbTipoLesion2.UseVisualStyleBackColor = true;
            this.rbTipoLesion2.CheckedChanged += new System.EventHandler(this.rbTipoLesion2_CheckedChanged);
            // 
            // rbTipoLesion1
            // 
            this.rbTipoLesion1.AutoSize = true;
            this.rbTipoLesion1.Checked = true;
            this.rbTipoLesion1.Location = new System.Drawing.Point(6, 11);
            this.rbTipoLesion1.Name = "rbTipoLesion1";
            this.rbTipoLesion1.Size = new System.Drawing.Size(127, 17);
            this.rbTipoLesion1.TabIndex = 28;
            this.rbTipoLesion1.TabStop = true;
            this.rbTipoLesion1.Text = "Incapacidad temporal";
            this.rbTipoLesion1.UseVisualStyleBackColor = true;
            this.rbTipoLesion1.CheckedChanged += new System.EventHandler(this.rbTipoLesion1_CheckedChanged);
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.groupBox9);
            this.tabPage4.Controls.Add(this.groupBox8);
            this.tabPage4.Location = new System.Drawing.Point(4, 22);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Size = new System.Drawing.Size(632, 377);
            this.tabPage4.TabIndex = 3;
            this.tabPage4.Text = "Medidas e identificación";
            this.tabPage4.ToolTipText = "Medidas correctivas e identificación del accidente";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // groupBox9
            // 
            this.groupBox9.Controls.Add(this.txtIdFecha);
            this.groupBox9.Controls.Add(this.lblIdFecha);
            this.groupBox9.Controls.Add(this.txtIdDepart);
            this.groupBox9.Controls.Add(this.lblIdDepart);
            this.groupBox9.Controls.Add(this.txtIdNombre);
            this.groupBox9.Controls.Add(this.lblIdNombre);
            this.groupBox9.Location = new System.Drawing.Point(9, 111);
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.Size = new System.Drawing.Size(608, 99);
            this.groupBox9.TabIndex = 44;
            this.groupBox9.TabStop = false;
            this.groupBox9.Text = "Identificación de la investigación";
            // 
            // txtIdFecha
            // 
            this.txtIdFecha.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.txtIdFecha.Location = new System.Drawing.Point(180, 69);
            this.txtIdFecha.Name = "txtIdFecha";
            this.txtIdFecha.Size = new System.Drawing.Size(92, 20);
            this.txtIdFecha.TabIndex = 94;
            // 
            // lblIdFecha
            // 
            this.lblIdFecha.AutoSize = true;
            this.lblIdFecha.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblIdFecha.Location = new System.Drawing.Point(8, 72);
            this.lblIdFecha.Name = "lblIdFecha";
            this.lblIdFecha.Size = new System.Drawing.Size(156, 13);
            this.lblIdFecha.TabIndex = 93;
            this.lblIdFecha.Text = "Fecha de entrega informe:";
            // 
            // txtIdDepart
            // 
            this.txtIdDepart.AllowDrop = true;
            this.txtIdDepart.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtIdDepart.Location = new System.Drawing.Point(180, 44);
            this.txtIdDepart.MaxLength = 100;
            this.txtIdDepart.Name = "txtIdDepart";
            this.txtIdDepart.Size = new System.Drawing.Size(422, 20);
            this.txtIdDepart.TabIndex = 45;
            // 
            // lblIdDepart
            // 
            this.lblIdDepart.AutoSize = true;
            this.lblIdDepart.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblIdDepart.Location = new System.Drawing.Point(8, 47);
            this.lblIdDepart.Name = "lblIdDepart";
            this.lblIdDepart.Size = new System.Drawing.Size(130, 13);
            this.lblIdDepart.TabIndex = 91;
            this.lblIdDepart.Text = "Departamento/Grupo:";
            // 
            // txtIdNombre
            // 
            this.txtIdNombre.AllowDrop = true;
            this.txtIdNombre.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtIdNombre.Location = new System.Drawing.Point(180, 19);
            this.txtIdNombre.MaxLength = 100;
            this.txtIdNombre.Name = "txtIdNombre";
            this.txtIdNombre.Size = new System.Drawing.Size(422, 20);
            this.txtIdNombre.TabIndex = 44;
            // 
            // lblIdNombre
            // 
            this.lblIdNombre.AutoSize = true;
            this.lblIdNombre.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblIdNombre.Location = new System.Drawing.Point(8, 22);
            this.lblIdNombre.Name = "lblIdNombre";
            this.lblIdNombre.Size = new System.Drawing.Size(148, 13);
            this.lblIdNombre.TabIndex = 89;
            this.lblIdNombre.Text = "Nombre del investigador:";
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.txtMcCorrCausasInm);
            this.groupBox8.Controls.Add(this.lblMcCorrCausasInm);
            this.groupBox8.Controls.Add(this.txtMcCorrCausasBas);
            this.groupBox8.Controls.Add(this.lblMcCorrCausasBas);
            this.groupBox8.Controls.Add(this.txtMcCorrGest);
            this.groupBox8.Controls.Add(this.lblMcCorrGest);
            this.groupBox8.Location = new System.Drawing.Point(9, 6);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(608, 99);
            this.groupBox8.TabIndex = 41;
            this.groupBox8.TabStop = false;
            this.groupBox8.Text = "Medidas correctivas";
            // 
            // txtMcCorrCausasInm
            // 
            this.txtMcCorrCausasInm.AllowDrop = true;
            this.txtMcCorrCausasInm.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtMcCorrCausasInm.Location = new System.Drawing.Point(180, 69);
            this.txtMcCorrCausasInm.MaxLength = 100;
            this.txtMcCorrCausasInm.Name = "txtMcCorrCausasInm";
            this.txtMcCorrCausasInm.Size = new System.Drawing.Size(422, 20);
            this.txtMcCorrCausasInm.TabIndex = 43;
            // 
            // lblMcCorrCausasInm
            // 
            this.lblMcCorrCausasInm.AutoSize = true;
            this.lblMcCorrCausasInm.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMcCorrCausasInm.Location = new System.Drawing.Point(8, 72);
            this.lblMcCorrCausasInm.Name = "lblMcCorrCausasInm";
            this.lblMcCorrCausasInm.Size = new System.Drawing.Size(160, 13);
            this.lblMcCorrCausasInm.TabIndex = 93;
            this.lblMcCorrCausasInm.Text = "Correctivos causas inmed.:";
            // 
            // txtMcCorrCausasBas
            // 
            this.txtMcCorrCausasBas.AllowDrop = true;
            this.txtMcCorrCausasBas.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtMcCorrCausasBas.Location = new System.Drawing.Point(180, 44);
            this.txtMcCorrCausasBas.MaxLength = 100;
            this.txtMcCorrCausasBas.Name = "txtMcCorrCausasBas";
            this.txtMcCorrCausasBas.Size = new System.Drawing.Size(422, 20);
            this.txtMcCorrCausasBas.TabIndex = 42;
            // 
            // lblMcCorrCausasBas
            // 
            this.lblMcCorrCausasBas.AutoSize = true;
            this.lblMcCorrCausasBas.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMcCorrCausasBas.Location = new System.Drawing.Point(8, 47);
            this.lblMcCorrCausasBas.Name = "lblMcCorrCausasBas";
            this.lblMcCorrCausasBas.Size = new System.Drawing.Size(166, 13);
            this.lblMcCorrCausasBas.TabIndex = 91;
            this.lblMcCorrCausasBas.Text = "Correctivos causas básicas:";
            // 
            // txtMcCorrGest
            // 
            this.txtMcCorrGest.AllowDrop = true;
            this.txtMcCorrGest.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtMcCorrGest.Location = new System.Drawing.Point(180, 19);
            this.txtMcCorrGest.MaxLength = 100;
            this.txtMcCorrGest.Name = "txtMcCorrGest";
            this.txtMcCorrGest.Size = new System.Drawing.Size(422, 20);
            this.txtMcCorrGest.TabIndex = 41;
            // 
            // lblMcCorrGest
            // 
            this.lblMcCorrGest.AutoSize = true;
            this.lblMcCorrGest.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMcCorrGest.Location = new System.Drawing.Point(8, 22);
            this.lblMcCorrGest.Name = "lblMcCorrGest";
            this.lblMcCorrGest.Size = new System.Drawing.Size(138, 13);
            this.lblMcCorrGest.TabIndex = 89;
            this.lblMcCorrGest.Text = "Correctivos de gestión:";
            // 
            // btnGuardar
            // 
            this.btnGuardar.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnGuardar.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnGuardar.ImageIndex = 1;
            this.btnGuardar.ImageList = this.imageList1;
            this.btnGuardar.Location = new System.Drawing.Point(115, 416);
            this.btnGuardar.Name = "btnGuardar";
            this.btnGuardar.Size = new System.Drawing.Size(75, 50);
            this.btnGuardar.TabIndex = 20;
            this.btnGuardar.Text = "Guardar";
            this.btnGuardar.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.toolTip1.SetToolTip(this.btnGuardar, "Grabar registro de accidente");
            this.btnGuardar.UseVisualStyleBackColor = true;
            this.btnGuardar.Click += new System.EventHandler(this.btnGuardar_Click);
            // 
            // btnSalir
            // 
            this.btnSalir.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnSalir.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSalir.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnSalir.ImageIndex = 2;
            this.btnSalir.ImageList = this.imageList1;
            this.btnSalir.Location = new System.Drawing.Point(475, 416);
            this.btnSalir.Name = "btnSalir";
            this.btnSalir.Size = new System.Drawing.Size(75, 50);
            this.btnSalir.TabIndex = 21;
            this.btnSalir.Text = "Salir";
            this.btnSalir.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnSalir.UseVisualStyleBackColor = true;
            this.btnSalir.Click += new System.EventHandler(this.btnSalir_Click);
            // 
            // btnImprimir
            // 
            this.btnImprimir.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnImprimir.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnImprimir.ImageIndex = 5;
            this.btnImprimir.ImageList = this.imageList1;
            this.btnImprimir.Location = new System.Drawing.Point(295, 416);
            this.btnImprimir.Name = "btnImprimir";
            this.btnImprimir.Size = new System.Drawing.Size(75, 50);
            this.btnImprimir.TabIndex = 22;
            this.btnImprimir.Text = "Imprimir";
            this.btnImprimir.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.toolTip1.SetToolTip(this.btnImprimir, "Imprimir");
            this.btnImprimir.UseVisualStyleBackColor = true;
            this.btnImprimir.Visible = false;
            this.btnImprimir.Click += new System.EventHandler(this.btnImprimir_Click);
            // 
            // InvestAccidenteDet
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnSalir;
            this.ClientSize = new System.Drawing.Size(657, 476);
            this.Controls.Add(this.btnImprimir);
            this.Controls.Add(this.btnGuardar);
            this.Controls.Add(this.btnSalir);
            this.Controls.Add(this.tabControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InvestAccidenteDet";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Detalle de Accidente";
            this.Load += new System.EventHandler(this.InvestAccidenteDet_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvPersonas)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTrabajador)).EndInit();
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            this.tabPage4.ResumeLayout(false);
            this.groupBox9.ResumeLayout(false);
            this.groupBox9.PerformLayout();
            this.groupBox8.ResumeLayout(false);
            this.groupBox8.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Only the controls are built here; data loading waits for Load, so the public fields
        /// assigned after construction are already set when it runs.
        /// </summary>
        public InvestAccidenteDet()
        {
            InitializeComponent();
        }

        private void InvestAccidenteDet_Load(object sender, EventArgs e)
        {
            // Combos are filled first because consultar_registro assigns SelectedValue on
            // cboCentro and cboCiudad, which only selects an item once the list holds it.
            carga_controles();
            // Starts with empty tables; in edit mode consultar_registro replaces both with tables
            // read from the database.
            crear_data_table();

            if (modo == Modo.Nuevo)
            {
                // Setting the text fires TextChanged, which already classifies it: "0.00" parses
                // to 0, which is below 25, so both read-only boxes show MENOR.
                txtDanoProp.Text = "0.00";
                txtDismPorcProd.Text = "0.00";
                obtener_valor_dano_propiedad();
                obtener_valor_dism_porc_produccion();

                txtFecha.Value = DateTime.Today;
                // Convert.ToDateTime on a bare time gives today's date at 08:00; the Time-format
                // picker shows only the time, and only its time part is saved.
                txtHora.Value = Convert.ToDateTime("08:00");
                txtFechaInv.Value = DateTime.Today;
                txtIdFecha.Value = DateTime.Today;

                // rbLugar1 starts checked, but its handler never ran during InitializeComponent,
                // so the centre controls are shown here to match that default.
                lblCentroArea.Visible = true;
                cboCentro.Visible = true;
            }
            else if (modo == Modo.Edicion)
            {
                // Printing reads a stored record by _codigo_accidente, so the button is shown only
                // when an existing record is being edited.
                btnImprimir.Visible = true;
                consultar_registro();
            }

            // Focus goes to the first free-text field that guardar_registro requires.
            txtTrabRealiz.Focus();
        }

        /// <summary>
        /// Fills cboCentro, cboCiudad and cboTrabajador through DataAccess.LlenarCombo, each with a
        /// value column and a display column. The three calls share one try, so a failure shows the
        /// exception message and leaves every combo after the failing one unfilled.
        /// </summary>
        private void carga_controles()
        {
            try
            {
                // Each area is listed as "branch - area"; ISNULL repeats the branch text when the
                // area has no description, so a branch "NORTE" whose area description is null
                // shows "NORTE - NORTE". The value kept is codigo_area.
                string query = "SELECT b.codigo_area, a.descripcion + ' - ' + ISNULL(b.descripcion, a.descripcion) AS descripcion " +
                               "FROM Sucursal a JOIN AreaSucursal b ON a.codigo_sucursal = b.codigo_sucursal " +
                               "ORDER BY a.descripcion, b.descripcion";
                DataAccess.LlenarCombo(query, this.cboCentro, "codigo_area", "descripcion", false, string.Empty, this.conexion);

                query = "SELECT codigo_ciudad, descripcion FROM Ciudad ORDER BY descripcion";
                DataAccess.LlenarCombo(query, this.cboCiudad, "codigo_ciudad", "descripcion", false, string.Empty, this.conexion);

                // Display text is first name plus surname, the same expression
                // btnAgregarTrab_Click uses when it stores the worker's name in the grid row.
                query = "SELECT codigo_trab, nombre + ' ' + apellido AS trabajador FROM Trabajador ORDER BY nombre";
                DataAccess.LlenarCombo(query, this.cboTrabajador, "codigo_trab", "trabajador", false, string.Empty, this.conexion);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "MELVATOR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Builds the two empty in-memory tables. Their column names match the DataPropertyName of
        /// the grid columns, so the grids can bind to them directly. Columns added by name alone
        /// are of type string.
        /// </summary>
        private void crear_data_table()
        {
            DataTable dtPersonas = new DataTable();
            dtPersonas.Columns.Add("nombre");
            dtPersonas.Columns.Add("funcion");
            // The key makes Rows.Add throw on a repeated name, so duplicates are rejected instead
            // of being listed twice.
            dtPersonas.PrimaryKey = new DataColumn[] { dtPersonas.Columns["nombre"] };
            dtPersonas.AcceptChanges();
            this.dtPersonas = dtPersonas;

            DataTable dtTrabajadores = new DataTable();
            dtTrabajadores.Columns.Add("codigo_trab");
            dtTrabajadores.Columns.Add("trabajador");
            dtTrabajadores.Columns.Add("tipo_lesion");
            dtTrabajadores.Columns.Add("descripcion_tipo_lesion");
            dtTrabajadores.Columns.Add("ubicacion");
            dtTrabajadores.Columns.Add("comentario");
            // One row per worker: a second add for the same codigo_trab throws in Rows.Add.
            dtTrabajadores.PrimaryKey = new DataColumn[] { dtTrabajadores.Columns["codigo_trab"] };
            dtTrabajadores.AcceptChanges();
            this.dtTrabajadores = dtTrabajadores;
        }

        private void txtDanoProp_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Keystroke filtering for the property-damage percentage is delegated to
            // DataAccess.TextBoxCantidadDecimal, the same helper used for txtDismPorcProd.
            DataAccess.TextBoxCantidadDecimal(this.txtDanoProp, e);
        }

        private void txtDismPorcProd_KeyPress(object sender, KeyPressEventArgs e)
        {
            DataAccess.TextBoxCantidadDecimal(this.txtDismPorcProd, e);
        }

        /// <summary>
        /// Sorts the property-damage percentage into bands: below 25 MENOR, 25 up to but not
        /// including 50 SERIO, 50 up to but not including 75 MAYOR, 75 to 100 inclusive
        /// CATASTROFICO, and above 100 NO APLICA. For example 30 gives SERIO, 100 gives
        /// CATASTROFICO and 100.5 gives NO APLICA; a negative value falls into MENOR. Text that
        /// doesn't parse, such as an empty box while typing, throws inside the try and is ignored,
        /// so the previous classification stays.
        /// </summary>
        private void obtener_valor_dano_propiedad()
        {
            try
            {
                double porc_dano_prop = Convert.ToDouble(txtDanoProp.Text);

                if (porc_dano_prop < 25)
                {
                    txtDanoPropValor.Text = "MENOR";
                }
                else if (porc_dano_prop >= 25 && porc_dano_prop < 50)
                {
                    txtDanoPropValor.Text = "SERIO";
                }
                else if (porc_dano_prop >= 50 && porc_dano_prop < 75)
                {
                    txtDanoPropValor.Text = "MAYOR";
                }
                else if (porc_dano_prop >= 75 && porc_dano_prop <= 100)
                {
                    txtDanoPropValor.Text = "CATASTROFICO";
                }
                else
                {
                    txtDanoPropValor.Text = "NO APLICA";
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Uses the same bands as obtener_valor_dano_propiedad for the production-loss percentage.
        /// Each band's lower bound is inclusive, so 50 gives MAYOR and 75 gives CATASTROFICO.
        /// </summary>
        private void obtener_valor_dism_porc_produccion()
        {
            try
            {
                double porc_dism_prod = Convert.ToDouble(txtDismPorcProd.Text);

                if (porc_dism_prod < 25)
                {
                    txtDismPorcProdValor.Text = "MENOR";
                }
                else if (porc_dism_prod >= 25 && porc_dism_prod < 50)
                {
                    txtDismPorcProdValor.Text = "SERIO";
                }
                else if (porc_dism_prod >= 50 && porc_dism_prod < 75)
                {
                    txtDismPorcProdValor.Text = "MAYOR";
                }
                else if (porc_dism_prod >= 75 && porc_dism_prod <= 100)
                {
                    txtDismPorcProdValor.Text = "CATASTROFICO";
                }
                else
                {
                    txtDismPorcProdValor.Text = "NO APLICA";
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Loads the record named by _codigo_accidente into every tab, then its interviewees and
        /// injured workers into the in-memory tables and grids. Columns are read by position, so
        /// the SELECT list order must match the dr[n] indexes below. If no row matches, the form
        /// stays blank. An exception shows its message and leaves the fields filled up to that
        /// point.
        /// </summary>
        private void consultar_registro()
        {
            try
            {
                string query = "SELECT a.fecha, a.tipo_lugar, a.codigo_area, a.lugar, a.codigo_ciudad, a.fecha_investigacion, " +
                               "       a.trabajo_realizado, a.descripcion, a.ci_condsubestandar, a.ci_actosubestandar, " +
                               "       a.cb_factortrabajo, a.cb_factorpersonal, a.cb_deficitgestion, a.agente_accidente, " +
                               "       a.parte_agente, a.fuente_actividad, a.analisis_contacto, a.dano_propiedad, a.dism_porc_prod, " +
                               "       a.perdida_ambiental, a.md_gestion, a.md_causa_basica, a.md_causa_inmediata, a.nombre_investigador, " +
                               "       a.departamento, a.fecha_entrega FROM InvAccidente a WHERE a.codigo_accidente = " + this._codigo_accidente.ToString();


                DataTable dt = DataAccess.ObtenerDataTable(query, this.conexion);
                if (dt.Rows.Count > 0)
                {
                    DataRow dr = dt.Rows[0];
                    // The stored fecha carries both date and time; each picker shows its own part,
                    // and guardar_registro joins the two back into one value.
                    txtFecha.Value = Convert.ToDateTime(dr[0]);
                    txtHora.Value = Convert.ToDateTime(dr[0]);

                    // Codes I, C and O select the three place-type radios. Any other code leaves
                    // every radio unchecked and falls into the free-text branch below.
                    rbLugar1.Checked = (dr[1].ToString() == "I" ? true : false);
                    rbLugar2.Checked = (dr[1].ToString() == "C" ? true : false);
                    rbLugar3.Checked = (dr[1].ToString() == "O" ? true : false);

                    if (rbLugar1.Checked)
                    {
                        this.lblCentroArea.Visible = true;
                        this.cboCentro.Visible = true;
                        // An area code applies only to internal places; the other place types show
                        // the free-text lugar column instead.
                        this.cboCentro.SelectedValue = dr[2];
                    }
                    else
                    {
                        this.lblLugar.Visible = true;
                        this.txtLugar.Visible = true;
                        this.txtLugar.Text = dr[3].ToString();
                    }

                    // The place type can't change once saved: the UPDATE in guardar_registro does
                    // not write tipo_lugar, and locking the radios keeps the screen in line with
                    // the stored value.
                    rbLugar1.Enabled = false;
                    rbLugar2.Enabled = false;
                    rbLugar3.Enabled = false;

                    this.cboCiudad.SelectedValue = dr[4];
                    txtFechaInv.Value = Convert.ToDateTime(dr[5]);
                    txtTrabRealiz.Text = dr[6].ToString();
                    txtDescripcion.Text = dr[7].ToString();
                    txtCiCondSub.Text = dr[8].ToString();
                    txtCiActosSub.Text = dr[9].ToString();
                    txtCbFactTrab.Text = dr[10].ToString();
                    txtCbFactPers.Text = dr[11].ToString();
                    txtCbDefGest.Text = dr[12].ToString();
                    txtAgente.Text = dr[13].ToString();
                    txtParteAgente.Text = dr[14].ToString();
                    txtFuenteActividad.Text = dr[15].ToString();
                    txtAnalTipoCont.Text = dr[16].ToString();
                    // Percentages are shown with two decimals and group separators, for example
                    // 12.5 becomes "12.50"; guardar_registro removes any commas again before
                    // writing.
                    txtDanoProp.Text = Convert.ToDouble(dr[17]).ToString("#,##0.00"); ;
                    txtDismPorcProd.Text = Convert.ToDouble(dr[18]).ToString("#,##0.00"); ;
                    txtPerdAmb.Text = dr[19].ToString();
                    obtener_valor_dano_propiedad();
                    obtener_valor_dism_porc_produccion();
                    txtMcCorrGest.Text = dr[20].ToString();
                    txtMcCorrCausasBas.Text = dr[21].ToString();
                    txtMcCorrCausasInm.Text = dr[22].ToString();
                    txtIdNombre.Text = dr[23].ToString();
                    txtIdDepart.Text = dr[24].ToString();
                    txtIdFecha.Value = Convert.ToDateTime(dr[25]);

                    query = "SELECT a.nombre, a.funcion FROM InvAccidentePersona a WHERE a.codigo_accidente = " + this._codigo_accidente.ToString() + " ORDER BY a.nombre";
                    DataTable dtPersonas = DataAccess.ObtenerDataTable(query, this.conexion);
                    // Query results carry no key, so nombre is made the primary key again to keep
                    // the duplicate check of btnAgregar_Click working.
                    dtPersonas.PrimaryKey = new DataColumn[] { dtPersonas.Columns["nombre"] };
                    this.dtPersonas = dtPersonas;
                    dgvPersonas.DataSource = dtPersonas;

                    // descripcion_tipo_lesion comes back as an empty string and is then filled
                    // from tipo_lesion by obtener_descripcion_tipo_lesion.
                    query = "SELECT a.codigo_trab, b.nombre + ' ' + b.apellido AS trabajador, a.tipo_lesion, a.ubicacion, a.comentario, '' AS descripcion_tipo_lesion " +
                            "FROM InvAccidenteTrab a, Trabajador b WHERE a.codigo_trab = b.codigo_trab AND a.codigo_accidente = " + this._codigo_accidente.ToString() + " ORDER BY b.nombre + ' - ' + b.apellido";
                    DataTable dtTrabajadores = DataAccess.ObtenerDataTable(query, this.conexion);
                    dtTrabajadores.PrimaryKey = new DataColumn[] { dtTrabajadores.Columns["codigo_trab"] };
                    // The field holds a copy of the query result and the grid receives a further
                    // copy, and Copy keeps the primary key. The grid and the field are therefore
                    // separate tables, and every change goes through the field and is then
                    // rebound.
                    this.dtTrabajadores = dtTrabajadores.Copy();
                    obtener_descripcion_tipo_lesion();

                    dgvTrabajador.DataSource = this.dtTrabajadores.Copy();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "MELVATOR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// CheckedChanged fires both when a radio gains the check and when it loses it, so each
        /// place handler acts only when its own radio becomes checked. Internal places show the
        /// centre combo and hide the free-text place.
        /// </summary>
        private void rbLugar1_CheckedChanged(object sender, EventArgs e)
        {
            if (rbLugar1.Checked)
            {
                this.lblCentroArea.Visible = true;
                this.cboCentro.Visible = true;
                this.lblLugar.Visible = false;
                this.txtLugar.Visible = false;
            }
        }

        /// <summary>
        /// Client premises are described in txtLugar; cboCentro is hidden, and guardar_registro
        /// saves codigo_area 0 for this type.
        /// </summary>
        private void rbLugar2_CheckedChanged(object sender, EventArgs e)
        {
            if (rbLugar2.Checked)
            {
                this.lblCentroArea.Visible = false;
                this.cboCentro.Visible = false;
                this.lblLugar.Visible = true;
                this.txtLugar.Visible = true;
            }
        }

        /// <summary>
        /// The "others" type uses the same free-text layout as client premises, also saved with
        /// codigo_area 0.
        /// </summary>
        private void rbLugar3_CheckedChanged(object sender, EventArgs e)
        {
            if (rbLugar3.Checked)
            {
                this.lblCentroArea.Visible = false;
                this.cboCentro.Visible = false;
                this.lblLugar.Visible = true;
                this.txtLugar.Visible = true;
            }
        }

        /// <summary>
        /// Requires both a name and a function, then adds a row to dtPersonas with apostrophes
        /// removed, surrounding spaces trimmed and the text upper-cased; " op'erador " is stored as
        /// "OPERADOR".
        /// </summary>
        private void btnAgregar_Click(object sender, EventArgs e)
        {
            try
            {
                if (txtNombre.Text.Trim() == string.Empty)
                {
                    MessageBox.Show("Debe ingresar el nombre.", "MELVATOR", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    txtNombre.Focus();
                    return;
                }

                if (txtFuncion.Text.Trim() == string.Empty)
                {
                    MessageBox.Show("Debe ingresar la función.", "MELVATOR", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    txtFuncion.Focus();
                    return;
                }

                DataTable dt = dtPersonas;
                DataRow dr = dt.NewRow();
                dr["nombre"] = txtNombre.Text.Replace("'", string.Empty).Trim().ToUpper();
                dr["funcion"] = txtFuncion.Text.Replace("'", string.Empty).Trim().ToUpper();
                // Rows.Add throws when the name is already listed, because nombre is the key; the
                // catch reports it and the table keeps its rows.
                dt.Rows.Add(dr);
                dt.AcceptChanges();

                dtPersonas = dt;
                // Rebinding refreshes the grid; for a new record this is also the first time the
                // grid gets a data source.
                dgvPersonas.DataSource = dt;
            }
            catch (Exception ex)
            {
                MessageBox.Show("No se pudo agregar el item. " + ex.Message, "MELVATOR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Removes the interviewee whose name matches the first cell of the selected grid row. If
        /// no row is selected, SelectedRows[0] throws and the catch shows the error text.
        /// </summary>
        private void btnQuitar_Click(object sender, EventArgs e)
        {
            try
            {
                // Both checks reject a selected row whose first cell is null or blank before any
                // search is made.
                if (dgvPersonas.Rows[dgvPersonas.SelectedRows[0].Index].Cells[0].Value == null)
                {
                    MessageBox.Show("Seleccione un registro para quitar.", "MELVATOR", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (dgvPersonas.Rows[dgvPersonas.SelectedRows[0].Index].Cells[0].Value.ToString().Trim() == string.Empty)
                {
                    MessageBox.Show("Seleccione un registro para quitar.", "MELVATOR", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                DataTable dt = dtPersonas;
                foreach (DataRow dr in dt.Rows)
                {
                    if (dr["nombre"].ToString() == dgvPersonas.Rows[dgvPersonas.SelectedRows[0].Index].Cells[0].Value)
                    {
                        dr.Delete();
                        break;
                    }
                }

                // Delete only marks the row as deleted; AcceptChanges removes it, so the
                // Rows.Count check and the insert loops in guardar_registro no longer see it.
                dt.AcceptChanges();

                dtPersonas = dt;
                dgvPersonas.DataSource = dt;
            }
            catch (Exception ex)
            {
                MessageBox.Show("No se pudo quitar el item. " + ex.Message, "MELVATOR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// None of the injury-type handlers test Checked, so they run for the radio losing the
        /// check as well as for the one gaining it. Each one resets the location combo.
        /// </summary>
        private void rbTipoLesion1_CheckedChanged(object sender, EventArgs e)
        {
            habilita_ubicacion(true);
        }

        private void rbTipoLesion2_CheckedChanged(object sender, EventArgs e)
        {
            habilita_ubicacion(true);
        }

        private void rbTipoLesion3_CheckedChanged(object sender, EventArgs e)
        {
            habilita_ubicacion(true);
        }

        private void rbTipoLesion4_CheckedChanged(object sender, EventArgs e)
        {
            habilita_ubicacion(true);
        }

        /// <summary>
        /// A death entry disables the location combo, in line with btnAgregarTrab_Click, which
        /// requires a location only for the other injury types.
        /// </summary>
        private void rbTipoLesion5_CheckedChanged(object sender, EventArgs e)
        {
            habilita_ubicacion(false);
        }

        /// <summary>
        /// Index 0 is the empty first item in cboUbicacion, so a location must be chosen again
        /// after every change of injury type.
        /// </summary>
        private void habilita_ubicacion(bool se_habilita)
        {
            this.cboUbicacion.SelectedIndex = 0;
            this.cboUbicacion.Enabled = se_habilita;
        }

        /// <summary>
        /// Adds the selected worker with injury type, location and comment. The work is done on a
        /// copy of dtTrabajadores, and the field is replaced only after Rows.Add succeeds, so a
        /// rejected row leaves the list unchanged.
        /// </summary>
        private void btnAgregarTrab_Click(object sender, EventArgs e)
        {
            try
            {
                if (cboTrabajador.SelectedValue.ToString() == string.Empty)
                {
                    MessageBox.Show("Debe seleccionar al trabajador.", "MELVATOR", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // A blank location is accepted only when the injury type is death.
                if (cboUbicacion.SelectedItem.ToString() == string.Empty && !rbTipoLesion5.Checked)
                {
                    MessageBox.Show("Debe ingresar la ubicación.", "MELVATOR", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    cboUbicacion.Focus();
                    return;
                }

                // The radios map to the stored one-letter codes: temporary I, partial P, total T,
                // absolute A, and otherwise M for death. obtener_descripcion_tipo_lesion and the
                // print query translate these codes back into text.
                string tipo_lesion = (rbTipoLesion1.Checked == true ? "I" :
                                     (rbTipoLesion2.Checked == true ? "P" :
                                     (rbTipoLesion3.Checked == true ? "T" :
                                     (rbTipoLesion4.Checked == true ? "A" : "M"))));

                DataTable dt = dtTrabajadores.Copy();
                DataRow dr = dt.NewRow();
                dr["codigo_trab"] = cboTrabajador.SelectedValue.ToString();
                // The name is read from the database by worker code rather than taken from the
                // combo text; the query uses the same nombre + ' ' + apellido expression.
                dr["trabajador"] = DataAccess.EjecutarScalar("SELECT a.nombre + ' ' + a.apellido AS descripcion FROM Trabajador a WHERE a.codigo_trab = " + cboTrabajador.SelectedValue.ToString(), this.conexion).ToString();
                dr["tipo_lesion"] = tipo_lesion;
                dr["ubicacion"] = cboUbicacion.SelectedItem.ToString().Replace("'", string.Empty).Trim().ToUpper();
                dr["comentario"] = txtComentario.Text.Replace("'", string.Empty).Trim().ToUpper();
                // A worker already in the list makes Rows.Add throw on the codigo_trab key; the
                // catch reports it and the field keeps its previous table.
                dt.Rows.Add(dr);
                dt.AcceptChanges();

                dtTrabajadores = dt.Copy();
                // Fills descripcion_tipo_lesion for every row, the new one included, before the
                // grid receives its own copy.
                obtener_descripcion_tipo_lesion();

                dgvTrabajador.DataSource = dtTrabajadores.Copy();
            }
            catch (Exception ex)
            {
                MessageBox.Show("No se pudo agregar el item. " + ex.Message, "MELVATOR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Removes the worker whose codigo_trab equals the first cell of the selected row. That
        /// cell belongs to the hidden codigo_trab column, which is the first column of the grid.
        /// </summary>
        private void btnQuitarTrab_Click(object sender, EventArgs e)
        {
            try
            {
                if (dgvTrabajador.Rows[dgvTrabajador.SelectedRows[0].Index].Cells[0].Value == null)
                {
                    MessageBox.Show("Seleccione un registro para quitar.", "MELVATOR", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (dgvTrabajador.Rows[dgvTrabajador.SelectedRows[0].Index].Cells[0].Value.ToString().Trim() == string.Empty)
                {
                    MessageBox.Show("Seleccione un registro para quitar.", "MELVATOR", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                DataTable dt = dtTrabajadores.Copy();
                foreach (DataRow dr in dt.Rows)
                {
                    if (dr["codigo_trab"].ToString() == dgvTrabajador.Rows[dgvTrabajador.SelectedRows[0].Index].Cells[0].Value.ToString())
                    {
                        dr.Delete();
                        break;
                    }
                }

                // Accepting changes removes the deleted row, so the later Rows.Count check and the
                // save loops don't meet it.
                dt.AcceptChanges();

                dtTrabajadores = dt.Copy();

                // The grid is bound to dt while the field holds a copy of it, keeping the grid and
                // the field as separate tables as elsewhere in the form.
                dgvTrabajador.DataSource = dt;
            }
            catch (Exception ex)
            {
                MessageBox.Show("No se pudo quitar el item. " + ex.Message, "MELVATOR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Turns each row's tipo_lesion code into the text shown in the grid, for example "P" into
        /// "Incapacidad permanente parcial". Unknown or empty codes show as "Incapacidad temporal".
        /// Accepting changes leaves the rows unchanged for later copies, and any exception is
        /// ignored, so the column keeps its earlier text.
        /// </summary>
        private void obtener_descripcion_tipo_lesion()
        {
            try
            {
                string descripcion = string.Empty;
                foreach (DataRow dr in dtTrabajadores.Rows)
                {
                    switch (dr["tipo_lesion"].ToString())
                    {
                        case "I":
                            descripcion = "Incapacidad temporal";
                            break;
                        case "P":
                            descripcion = "Incapacidad permanente parcial";
                            break;
                        case "T":
                            descripcion = "Incapacidad permanente total";
                            break;
                        case "A":
                            descripcion = "Incapacidad permanente absoluta";
                            break;
                        case "M":
                            descripcion = "Muerte";
                            break;
                        default:
                            descripcion = "Incapacidad temporal";
                            break;
                    }

                    dr["descripcion_tipo_lesion"] = descripcion;
                    dr.AcceptChanges();
                }
                dtTrabajadores.AcceptChanges();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Validates in tab order and stops at the first failure, focusing that field and returning
        /// false. It then builds SQL by concatenation: free text loses apostrophes and is trimmed
        /// and upper-cased, and percentages lose their commas. A new record is inserted and its
        /// identity taken as the key for the child rows. An edit updates the main row, deletes all
        /// child rows and inserts them again from memory. Any exception shows a message and returns
        /// false.
        /// </summary>
        private bool guardar_registro()
        {
            try
            {
                if (txtFecha.Text.Trim() == string.Empty)
                {
                    MessageBox.Show("Debe ingresar la fecha del accidente.", "MELVATOR", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    txtFecha.Focus();
                    return false;
                }

                if (txtHora.Text.Trim() == string.Empty)
                {
                    MessageBox.Show("Debe ingresar la hora del accidente.", "MELVATOR", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    txtHora.Focus();
                    return false;
                }

                if (txtTrabRealiz.Text.Trim() == string.Empty)
                {
                    MessageBox.Show("Debe ingresar el trabajo realizado.", "MELVATOR", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    txtTrabRealiz.Focus();
                    return false;
                }

                if (txtDescripcion.Text.Trim() == string.Empty)
                {
                    MessageBox.Show("Debe ingresar la descripción.", "MELVATOR", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    txtDescripcion.Focus();
                    return false;
                }

                if (txtFechaInv.Text.Trim() == string.Empty)
                {
                    MessageBox.Show("Debe ingresar la fecha de investigación.", "MELVATOR", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    txtFechaInv.Focus();
                    return false;
                }

                if (txtDanoProp.Text.Trim() == string.Empty)
                {
                    MessageBox.Show("Debe ingresar el porcentaje de daño a la propiedad.", "MELVATOR", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    txtDanoProp.Focus();
                    return false;
                }

                // The text is parsed with the current culture; text that does not parse throws,
                // and the catch reports that the record could not be saved. Values above 100 are
                // refused here.
                if (Convert.ToDouble(txtDanoProp.Text) > 100)
                {
                    MessageBox.Show("El porcentaje de daño a la propiedad debe ser 100 o menos.", "MELVATOR", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    txtDanoProp.Focus();
                    return false;
                }

                if (txtDismPorcProd.Text.Trim() == string.Empty)
                {
                    MessageBox.Show("Debe ingresar el porcentaje de disminución de producción.", "MELVATOR", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    txtDismPorcProd.Focus();
                    return false;
                }

                if (Convert.ToDouble(txtDismPorcProd.Text) > 100)
                {
                    MessageBox.Show("El porcentaje de disminución de producción debe ser 100 o menos.", "MELVATOR", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    txtDismPorcProd.Focus();
                    return false;
                }

                if (txtIdNombre.Text.Trim() == string.Empty)
                {
                    MessageBox.Show("Debe ingresar el nombre del investigador.", "MELVATOR", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    txtIdNombre.Focus();
                    return false;
                }

                if (txtIdDepart.Text.Trim() == string.Empty)
                {
                    MessageBox.Show("Debe ingresar el nombre del departamento/grupo.", "MELVATOR", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    txtIdDepart.Focus();
                    return false;
                }

                if (txtIdFecha.Text.Trim() == string.Empty)
                {
                    MessageBox.Show("Debe ingresar la fecha de entrega del informe.", "MELVATOR", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    txtIdFecha.Focus();
                    return false;
                }

                // At least one interviewee and one worker are required; rows removed with the
                // Quitar buttons are already gone, because those handlers accept their changes.
                if (dtPersonas.Rows.Count == 0)
                {
                    MessageBox.Show("Debe agregar por lo menos una persona entrevistada.", "MELVATOR", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }

                if (dtTrabajadores.Rows.Count == 0)
                {
                    MessageBox.Show("Debe agregar por lo menos un trabajador.", "MELVATOR", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }

                string query = string.Empty;
                string tipo_lugar = (this.rbLugar1.Checked == true ? "I" : (this.rbLugar2.Checked == true ? "C" : "O"));
                int codigo_area = (this.rbLugar1.Checked == true ? Convert.ToInt32(this.cboCentro.SelectedValue) : 0);

                // The INSERT lists no columns, so its values must follow InvAccidente's column
                // order, from fecha and tipo_lugar through to fecha_entrega. The date and time
                // pickers are joined into one "dd/MM/yyyy HH:mm:ss" value.
                if (this.modo == Modo.Nuevo)
                {
                    //Guardar en la tabla principal de datos de accidente.
                    query = "INSERT INTO InvAccidente VALUES ('" +
                            txtFecha.Value.ToString("dd/MM/yyyy") + " " + txtHora.Value.ToString("HH:mm:ss") + "', '" + tipo_lugar + "', '" +
                            codigo_area + "', '" + txtLugar.Text.Replace("'", string.Empty).Trim().ToUpper() + "', '" + cboCiudad.SelectedValue.ToString() + "', '" + txtFechaInv.Value.ToString("dd/MM/yyyy") + "', '" +
                            txtTrabRealiz.Text.Replace("'", string.Empty).Trim().ToUpper() + "', '" + txtDescripcion.Text.Replace("'", string.Empty).Trim().ToUpper() + "', '" + txtCiCondSub.Text.Replace("'", string.Empty).Trim().ToUpper() + "', '" +
                            txtCiActosSub.Text.Replace("'", string.Empty).Trim().ToUpper() + "', '" + txtCbFactTrab.Text.Replace("'", string.Empty).Trim().ToUpper() + "', '" + txtCbFactPers.Text.Replace("'", string.Empty).Trim().ToUpper() + "', '" +
                            txtCbDefGest.Text.Replace("'", string.Empty).Trim().ToUpper() + "', '" + txtAgente.Text.Replace("'", string.Empty).Trim().ToUpper() + "', '" + txtParteAgente.Text.Replace("'", string.Empty).Trim().ToUpper() + "', '" +
                            txtFuenteActividad.Text.Replace("'", string.Empty).Trim().ToUpper() + "', '" + txtAnalTipoCont.Text.Replace("'", string.Empty).Trim().ToUpper() + "', '" + txtDanoProp.Text.Replace(",", string.Empty).Trim() + "', '" +
                            txtDismPorcProd.Text.Replace(",", string.Empty).Trim() + "', '" + txtPerdAmb.Text.Replace("'", string.Empty).Trim().ToUpper() + "', '" + txtMcCorrGest.Text.Replace("'", string.Empty).Trim().ToUpper() + "', '" +
                            txtMcCorrCausasBas.Text.Replace("'", string.Empty).Trim().ToUpper() + "', '" + txtMcCorrCausasInm.Text.Replace("'", string.Empty).Trim().ToUpper() + "', '" + txtIdNombre.Text.Replace("'", string.Empty).Trim().ToUpper() + "', '" +
                            txtIdDepart.Text.Replace("'", string.Empty).Trim().ToUpper() + "', '" + txtIdFecha.Value.ToString("dd/MM/yyyy") + "') SELECT @@IDENTITY";

                    // SELECT @@IDENTITY, appended to the INSERT, returns the new key, which is
                    // stored and then used by the child inserts below.
                    this._codigo_accidente = Convert.ToUInt64(DataAccess.EjecutarScalar(query, this.conexion));

                    //Guardar personas entrevistadas.
                    foreach (DataRow dr in dtPersonas.Rows)
                    {
                        // Names and functions were already stripped of apostrophes and upper-cased
                        // when they were added to the list, so they are written as they stand.
                        query = "INSERT INTO InvAccidentePersona VALUES (" + this._codigo_accidente.ToString() + ", '" + dr["nombre"].ToString() + "', '" + dr["funcion"].ToString() + "')";
                        DataAccess.EjecutarQuery(query, this.conexion);
                    }

                    //Guardar trabajadores.
                    foreach (DataRow dr in dtTrabajadores.Rows)
                    {
                        // Positional values: accident key, worker code, injury code, location and
                        // comment, in that order.
                        query = "INSERT INTO InvAccidenteTrab VALUES (" + this._codigo_accidente.ToString() + ", '" + dr["codigo_trab"].ToString() + "', '" + dr["tipo_lesion"].ToString() + "', '" +
                                dr["ubicacion"].ToString() + "', '" + dr["comentario"].ToString() + "')";
                        DataAccess.EjecutarQuery(query, this.conexion);
                    }

                    return true;
                }
                else if (modo == Modo.Edicion)
                {
                    //Guardar en la tabla principal de datos de accidente.
                    query = "UPDATE InvAccidente SET fecha = '" + txtFecha.Value.ToString("dd/MM/yyyy") + " " + txtHora.Value.ToString("HH:mm:ss")
                            + "', codigo_area = '" + codigo_area + "', lugar = '" + txtLugar.Text.Replace("'", string.Empty).Trim().ToUpper() + "', codigo_ciudad = '" + cboCiudad.SelectedValue.ToString() + "', fecha_investigacion = '" +
                            txtFechaInv.Value.ToString("dd/MM/yyyy") + "', trabajo_realizado = '" + txtTrabRealiz.Text.Replace("'", string.Empty).Trim().ToUpper() + "', descripcion = '" + txtDescripcion.Text.Replace("'", string.Empty).Trim().ToUpper() +
                            "', ci_condsubestandar = '" + txtCiCondSub.Text.Replace("'", string.Empty).Trim().ToUpper() + "', ci_actosubestandar = '" + txtCiActosSub.Text.Replace("'", string.Empty).Trim().ToUpper() + "', cb_factortrabajo = '" +
                            txtCbFactTrab.Text.Replace("'", string.Empty).Trim().ToUpper() + "', cb_factorpersonal = '" + txtCbFactPers.Text.Replace("'", string.Empty).Trim().ToUpper() + "', cb_deficitgestion = '" +
                            txtCbDefGest.Text.Replace("'", string.Empty).Trim().ToUpper() + "', agente_accidente = '" + txtAgente.Text.Replace("'", string.Empty).Trim().ToUpper() + "', parte_agente = '" +
                            txtParteAgente.Text.Replace("'", string.Empty).Trim().ToUpper() + "', fuente_actividad = '" + txtFuenteActividad.Text.Replace("'", string.Empty).Trim().ToUpper() + "', analisis_contacto = '" +
                            txtAnalTipoCont.Text.Replace("'", string.Empty).Trim().ToUpper() + "', dano_propiedad = '" + txtDanoProp.Text.Replace(",", string.Empty).Trim() + "', dism_porc_prod = '" +
                            txtDismPorcProd.Text.Replace(",", string.Empty).Trim() + "', perdida_ambiental = '" + txtPerdAmb.Text.Replace("'", string.Empty).Trim().ToUpper() + "', md_gestion = '" +
                            txtMcCorrGest.Text.Replace("'", string.Empty).Trim().ToUpper() + "', md_causa_basica = '" + txtMcCorrCausasBas.Text.Replace("'", string.Empty).Trim().ToUpper() + "', md_causa_inmediata = '" +
                            txtMcCorrCausasInm.Text.Replace("'", string.Empty).Trim().ToUpper() + "', nombre_investigador = '" + txtIdNombre.Text.Replace("'", string.Empty).Trim().ToUpper() + "', departamento = '" +
                            txtIdDepart.Text.Replace("'", string.Empty).Trim().ToUpper() + "', fecha_entrega = '" + txtIdFecha.Value.ToString("dd/MM/yyyy") + "' " +
                            "WHERE codigo_accidente = " + this._codigo_accidente.ToString();

                    // Unlike the insert, this UPDATE leaves tipo_lugar untouched, since the
                    // place-type radios are locked while editing.
                    DataAccess.EjecutarQuery(query, this.conexion);

                    //Eliminar personas y trabajadores para volverlos a guardar.
                    query = "DELETE FROM InvAccidentePersona WHERE codigo_accidente = " + this._codigo_accidente.ToString(); ;
                    // Child rows are replaced rather than merged: every stored interviewee and
                    // worker for this accident is deleted, then the in-memory lists are inserted
                    // again, so removals made in the grids reach the database.
                    DataAccess.EjecutarQuery(query, this.conexion);

                    query = "DELETE FROM InvAccidenteTrab WHERE codigo_accidente = " + this._codigo_accidente.ToString(); ;
                    DataAccess.EjecutarQuery(query, this.conexion);
                    
                    //Guardar personas entrevistadas.
                    foreach (DataRow dr in dtPersonas.Rows)
                    {
                        query = "INSERT INTO InvAccidentePersona VALUES (" + this._codigo_accidente.ToString() + ", '" + dr["nombre"].ToString() + "', '" + dr["funcion"].ToString() + "')";
                        DataAccess.EjecutarQuery(query, this.conexion);
                    }

                    //Guardar trabajadores.
                    foreach (DataRow dr in dtTrabajadores.Rows)
                    {
                        query = "INSERT INTO InvAccidenteTrab VALUES (" + this._codigo_accidente.ToString() + ", '" + dr["codigo_trab"].ToString() + "', '" + dr["tipo_lesion"].ToString() + "', '" +
                                dr["ubicacion"].ToString() + "', '" + dr["comentario"].ToString() + "')";
                        DataAccess.EjecutarQuery(query, this.conexion);
                    }

                    return true;
                }
                else
                {
                    // With modo set to neither value, nothing is written.
                    return false;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Registro no pudo ser grabado. " + ex.Message, "MELVATOR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// The dialog closes only after a successful save; if saving fails, the form stays open
        /// with all entries kept.
        /// </summary>
        private void btnGuardar_Click(object sender, EventArgs e)
        {
            if (guardar_registro())
            {
                MessageBox.Show("Registro grabado correctamente.", "MELVATOR", MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.Close();
            }
        }

        /// <summary>
        /// Reads the stored record, not the values on screen, into three tables: the main record,
        /// the injured workers and the interviewees. It hands them to a report form with
        /// TipoReporte.InvAccDetalle and shows that form modally.
        /// </summary>
        private void btnImprimir_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;

                // The LEFT JOINs keep records of non-internal places, whose codigo_area 0 matches
                // no area, and ISNULL then gives an empty nombre_area. The city is an inner join,
                // so a record without a matching city returns no row and the no-records message is
                // shown.
                string query = "SELECT a.codigo_accidente, a.fecha, a.codigo_ciudad, d.descripcion AS nombre_ciudad, CASE WHEN a.tipo_lugar = 'I' THEN 'INTERNO' WHEN a.tipo_lugar = 'C' THEN 'CLIENTE' ELSE 'OTROS' END tipo_lugar, a.codigo_area, " +
                               "ISNULL(c.descripcion + ' - ' + b.descripcion,'') AS nombre_area, a.lugar, a.fecha_investigacion, a.trabajo_realizado, " +
                               "a.descripcion, a.ci_condsubestandar, a.ci_actosubestandar, a.cb_factortrabajo, a.cb_factorpersonal, a.cb_deficitgestion, a.agente_accidente, a.parte_agente, " +
                               "a.fuente_actividad, a.analisis_contacto, a.dano_propiedad, a.dism_porc_prod, a.perdida_ambiental, a.md_gestion, a.md_causa_basica, " +
                               "a.md_causa_inmediata, a.nombre_investigador, a.departamento, a.fecha_entrega " +
                               "FROM InvAccidente a LEFT JOIN AreaSucursal b ON b.codigo_area = a.codigo_area LEFT JOIN Sucursal c ON c.codigo_sucursal = b.codigo_sucursal, Ciudad d " +
                               "WHERE a.codigo_ciudad = d.codigo_ciudad AND a.codigo_accidente = " + this._codigo_accidente.ToString();

                DataTable dtReporte = DataAccess.ObtenerDataTable(query, this.conexion);

                // Codes are translated in SQL here, and any code other than I, P, T or A prints as
                // Muerte, whereas obtener_descripcion_tipo_lesion shows unknown codes as
                // Incapacidad temporal.
                query = "SELECT CASE a.tipo_lesion WHEN 'I' THEN 'Incapacidad temporal' WHEN 'P' THEN 'Incapacidad permanente parcial' WHEN 'T' THEN 'Incapacidad permanente total' " +
                        "WHEN 'A' THEN 'Incapacidad permanente absoluta' ELSE 'Muerte' END tipo_lesion, a.ubicacion, a.comentario, b.cedula, b.nombre + ' ' + b.apellido AS trabajador " +
                        "FROM InvAccidenteTrab a, Trabajador b WHERE a.codigo_trab = b.codigo_trab AND a.codigo_accidente = " + this._codigo_accidente.ToString();

                DataTable dtSubReporte1 = DataAccess.ObtenerDataTable(query, this.conexion);

                query = "SELECT a.nombre, a.funcion FROM InvAccidentePersona a WHERE a.codigo_accidente = " + this._codigo_accidente.ToString();

                DataTable dtSubReporte2 = DataAccess.ObtenerDataTable(query, this.conexion);


                // Only the main table decides whether to print; empty worker or interviewee tables
                // are still passed to the report.
                if (dtReporte.Rows.Count > 0)
                {
                    Melvator.Reportes.Reporte reporte = new Melvator.Reportes.Reporte();
                    reporte.dtReporte = dtReporte;
                    reporte.dtSubReporte1 = dtSubReporte1;
                    reporte.dtSubReporte2 = dtSubReporte2;
                    reporte.TipoReporte = TipoReporte.InvAccDetalle;
                    reporte.ShowDialog();
                }
                else
                {
                    MessageBox.Show("No hay registros para imprimir.", "MELVATOR", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "MELVATOR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Runs whether the report opened, the message appeared or an exception was caught,
                // so the wait cursor never stays on.
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Has the same effect as pressing Escape, because btnSalir is the form's CancelButton with
        /// DialogResult Cancel; unsaved entries are discarded without a prompt.
        /// </summary>
        private void btnSalir_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
