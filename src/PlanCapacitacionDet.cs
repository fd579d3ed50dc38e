/*
 * Edits one training-plan record in a modal dialog. Load fills two lookup combos and builds two
 * empty keyed working tables. It then either seeds defaults or reads the stored record and its
 * participant rows, depending on modo. Three radio buttons choose who takes part: everyone, chosen
 * centres/areas, or chosen workers. Switching to any of them hides or shows the matching combo,
 * list and buttons and empties both working tables. Agregar and Quitar edit the active working
 * table and refill listDetalle from it, and Guardar validates, writes the PlanCapacitacion row
 * plus its participant rows through DataAccess using conexion, and closes only on success.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Data;

using CrystalDecisions.Windows.Forms;

namespace Melvator
{
   /// <summary>
   /// Summary description for PlanCapacitacionDet.
   /// </summary>
   public class PlanCapacitacionDet : System.Windows.Forms.Form
   {
      #region ****************Variables

      /// <summary>
      /// Owns imageList1 and toolTip1, which InitializeComponent creates with it, so Dispose
      /// releases them through this single container.
      /// </summary>
      private System.ComponentModel.IContainer components;
      private System.Windows.Forms.TextBox txtCosto;
      private System.Windows.Forms.Label lblCosto;
      private System.Windows.Forms.TextBox txtFacilitador;
      private System.Windows.Forms.Label lblFacilitador;
      private System.Windows.Forms.DateTimePicker txtHoraFin;
      private System.Windows.Forms.DateTimePicker txtHoraInicio;
      private System.Windows.Forms.DateTimePicker txtFechaFin;
      private System.Windows.Forms.Label lblFechaFin;
      private System.Windows.Forms.DateTimePicker txtFechaInicio;
      private System.Windows.Forms.Label lblFechaInicio;
      /// <summary>
      /// cboCentroArea and cboTrabajador sit at the same location; the participant radio handlers
      /// and consultar_registro keep at most one of them visible, so moving one without the other
      /// breaks that overlay.
      /// </summary>
      private System.Windows.Forms.ComboBox cboCentroArea;
      private System.Windows.Forms.Label lblCentroArea;
      private System.Windows.Forms.Label lblObjetivos;
      private System.Windows.Forms.TextBox txtObjetivos;
      private System.Windows.Forms.TextBox txtTema;
      private System.Windows.Forms.Label lblTema;
      private System.Windows.Forms.Button btnGuardar;
      private System.Windows.Forms.Button btnSalir;

      /// <summary>
      /// Connection string given to every DataAccess call in this form; it must be set before the
      /// form loads, because Load queries the database straight away.
      /// </summary>
      public string conexion;
      /// <summary>
      /// Key of the plan. In edition mode the caller sets it before Load; in insertion mode
      /// guardar_registro overwrites it with the new identity so the participant rows can reference
      /// it.
      /// </summary>
      public UInt64 _codigo_plan;
      /// <summary>
      /// Selects both the Load branch (defaults or read the record) and the save branch (INSERT or
      /// UPDATE); any other value leaves the designer defaults and makes saving return false
      /// without writing.
      /// </summary>
      public Melvator.Modo modo;
      private System.Windows.Forms.ImageList imageList1;
      private System.Windows.Forms.ToolTip toolTip1;
      private System.Windows.Forms.Label lblEstado;
      private System.Windows.Forms.Label lblPartic;
      private System.Windows.Forms.GroupBox groupBox2;
      private System.Windows.Forms.RadioButton rbPartic3;
      private System.Windows.Forms.RadioButton rbPartic2;
      private System.Windows.Forms.RadioButton rbPartic1;
      private System.Windows.Forms.ComboBox cboTrabajador;
      private System.Windows.Forms.Label lblTrabajador;
      private System.Windows.Forms.Button btnAgregar;
      private System.Windows.Forms.Button btnQuitar;
      private System.Windows.Forms.ListBox listDetalle;
      private System.Windows.Forms.ComboBox cboEstado;

      /// <summary>
      /// Working lists of chosen centres/areas and workers, keyed on their code column so a
      /// repeated add throws and btnAgregar_Click reports it; crear_data_table creates them empty
      /// and consultar_registro may replace them with query results.
      /// </summary>
      public DataTable dtCentros;
      public DataTable dtTrabajadores;
      #endregion
      
      protected override void Dispose(bool disposing)
      {
         // Components are released only on explicit disposal, not on the finalizer path.
         if (disposing && (components != null))
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      #region Windows Form Designer generated code
      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
         this.components = new System.ComponentModel.Container();
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PlanCapacitacionDet));
         this.txtCosto = new System.Windows.Forms.TextBox();
         this.lblCosto = new System.Windows.Forms.Label();
         this.txtFacilitador = new System.Windows.Forms.TextBox();
         this.lblFacilitador = new System.Windows.Forms.Label();
         this.txtHoraFin = new System.Windows.Forms.DateTimePicker();
         this.txtHoraInicio = new System.Windows.Forms.DateTimePicker();
         this.txtFechaFin = new System.Windows.Forms.DateTimePicker();
         this.lblFechaFin = new System.Windows.Forms.Label();
         this.txtFechaInicio = new System.Windows.Forms.DateTimePicker();
         this.lblFechaInicio = new System.Windows.Forms.Label();
         this.cboCentroArea = new System.Windows.Forms.ComboBox();
         this.lblCentroArea = new System.Windows.Forms.Label();
         this.lblObjetivos = new System.Windows.Forms.Label();
         this.txtObjetivos = new System.Windows.Forms.TextBox();
         this.txtTema = new System.Windows.Forms.TextBox();
         this.lblTema = new System.Windows.Forms.Label();
         this.btnGuardar = new System.Windows.Forms.Button();
         this.imageList1 = new System.Windows.Forms.ImageList(this.components);
         this.btnSalir = new System.Windows.Forms.Button();
         this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
         this.btnAgregar = new System.Windows.Forms.Button();
         this.btnQuitar = new System.Windows.Forms.Button();
         this.lblEstado = new System.Windows.Forms.Label();
         this.lblPartic = new System.Windows.Forms.Label();
         this.groupBox2 = new System.Windows.Forms.GroupBox();
         this.rbPartic3 = new System.Windows.Forms.RadioButton();
         this.rbPartic2 = new System.Windows.Forms.RadioButton();
         this.rbPartic1 = new System.Windows.Forms.RadioButton();
         this.cboTrabajador = new System.Windows.Forms.ComboBox();
         this.lblTrabajador = new System.Windows.Forms.Label();
         this.listDetalle = new System.Windows.Forms.ListBox();
         this.cboEstado = new System.Windows.Forms.ComboBox();
         this.groupBox2.SuspendLayout();
         this.SuspendLayout();
         // 
         // txtCosto
         // 
         this.txtCosto.AllowDrop = true;
         this.txtCosto.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
         this.txtCosto.Location = new System.Drawing.Point(98, 147);
         this.txtCosto.MaxLength = 12;
         this.txtCosto.Name = "txtCosto";
         this.txtCosto.Size = new System.Drawing.Size(172, 20);
         this.txtCosto.TabIndex = 8;
         this.txtCosto.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtCosto_KeyPress);
         // 
         // lblCosto
         // 
         this.lblCosto.AutoSize = true;
         this.lblCosto.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.lblCosto.Location = new System.Drawing.Point(10, 150);
         this.lblCosto.Name = "lblCosto";
         this.lblCosto.Size = new System.Drawing.Size(62, 13);
         this.lblCosto.TabIndex = 79;
         this.lblCosto.Text = "Costo ($):";
         // 
         // txtFacilitador
         // 
         this.txtFacilitador.AllowDrop = true;
         this.txtFacilitador.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
         this.txtFacilitador.Location = new System.Drawing.Point(98, 122);
         this.txtFacilitador.MaxLength = 100;
         this.txtFacilitador.Name = "txtFacilitador";
         this.txtFacilitador.Size = new System.Drawing.Size(433, 20);
         this.txtFacilitador.TabIndex = 7;
         // 
         // lblFacilitador
         // 
         this.lblFacilitador.AutoSize = true;
         this.lblFacilitador.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.lblFacilitador.Location = new System.Drawing.Point(10, 125);
         this.lblFacilitador.Name = "lblFacilitador";
         this.lblFacilitador.Size = new System.Drawing.Size(70, 13);
         this.lblFacilitador.TabIndex = 78;
         this.lblFacilitador.Text = "Facilitador:";
         // 
         // txtHoraFin
         // 
         this.txtHoraFin.Format = System.Windows.Forms.DateTimePickerFormat.Time;
         this.txtHoraFin.Location = new System.Drawing.Point(457, 97);
         this.txtHoraFin.Name = "txtHoraFin";
         this.txtHoraFin.Size = new System.Drawing.Size(74, 20);
         this.txtHoraFin.TabIndex = 6;
         // 
         // txtHoraInicio
         // 
         this.txtHoraInicio.Format = System.Windows.Forms.DateTimePickerFormat.Time;
         this.txtHoraInicio.Location = new System.Drawing.Point(196, 97);
         this.txtHoraInicio.Name = "txtHoraInicio";
         this.txtHoraInicio.Size = new System.Drawing.Size(74, 20);
         this.txtHoraInicio.TabIndex = 4;
         // 
         // txtFechaFin
         // 
         this.txtFechaFin.Format = System.Windows.Forms.DateTimePickerFormat.Short;
         this.txtFechaFin.Location = new System.Drawing.Point(362, 97);
         this.txtFechaFin.Name = "txtFechaFin";
         this.txtFechaFin.Size = new System.Drawing.Size(92, 20);
         this.txtFechaFin.TabIndex = 5;
         // 
         // lblFechaFin
         // 
         this.lblFechaFin.AutoSize = true;
         this.lblFechaFin.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.lblFechaFin.Location = new System.Drawing.Point(282, 100);
         this.lblFechaFin.Name = "lblFechaFin";
         this.lblFechaFin.Size = new System.Drawing.Size(70, 13);
         this.lblFechaFin.TabIndex = 77;
         this.lblFechaFin.Text = "Termina el:";
         // 
         // txtFechaInicio
         // 
         this.txtFechaInicio.Format = System.Windows.Forms.DateTimePickerFormat.Short;
         this.txtFechaInicio.Location = new System.Drawing.Point(98, 97);
         this.txtFechaInicio.Name = "txtFechaInicio";
         this.txtFechaInicio.Size = new System.Drawing.Size(92, 20);
         this.txtFechaInicio.TabIndex = 3;
         // 
         // lblFechaInicio
         // 
         this.lblFechaInicio.AutoSize = true;
         this.lblFechaInicio.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.lblFechaInicio.Location = new System.Drawing.Point(10, 100);
         this.lblFechaInicio.Name = "lblFechaInicio";
         this.lblFechaInicio.Size = new System.Drawing.Size(56, 13);
         this.lblFechaInicio.TabIndex = 76;
         this.lblFechaInicio.Text = "Inicia el:";
         // 
         // cboCentroArea
         // 
         this.cboCentroArea.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.cboCentroArea.FormattingEnabled = true;
         this.cboCentroArea.Location = new System.Drawing.Point(98, 204);
         this.cboCentroArea.Name = "cboCentroArea";
         this.cboCentroArea.Size = new System.Drawing.Size(433, 21);
         this.cboCentroArea.TabIndex = 13;
         this.cboCentroArea.Visible = false;
         // 
         // lblCentroArea
         // 
         this.lblCentroArea.AutoSize = true;
         this.lblCentroArea.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.lblCentroArea.Location = new System.Drawing.Point(10, 207);
         this.lblCentroArea.Name = "lblCentroArea";
         this.lblCentroArea.Size = new System.Drawing.Size(80, 13);
         this.lblCentroArea.TabIndex = 75;
         this.lblCentroArea.Text = "Centro/Area:";
         this.lblCentroArea.Visible = false;
         // 
         // lblObjetivos
         // 
         this.lblObjetivos.AutoSize = true;
         this.lblObjetivos.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.lblObjetivos.Location = new System.Drawing.Point(10, 36);
         this.lblObjetivos.Name = "lblObjetivos";
         this.lblObjetivos.Size = new System.Drawing.Size(64, 13);
         this.lblObjetivos.TabIndex = 71;
         this.lblObjetivos.Text = "Objetivos:";
         // 
         // txtObjetivos
         // 
         this.txtObjetivos.AllowDrop = true;
         this.txtObjetivos.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
         this.txtObjetivos.Location = new System.Drawing.Point(98, 33);
         this.txtObjetivos.Multiline = true;
         this.txtObjetivos.Name = "txtObjetivos";
         this.txtObjetivos.Size = new System.Drawing.Size(433, 60);
         this.txtObjetivos.TabIndex = 2;
         // 
         // txtTema
         // 
         this.txtTema.AllowDrop = true;
         this.txtTema.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
         this.txtTema.Location = new System.Drawing.Point(98, 8);
         this.txtTema.MaxLength = 100;
         this.txtTema.Name = "txtTema";
         this.txtTema.Size = new System.Drawing.Size(433, 20);
         this.txtTema.TabIndex = 1;
         // 
         // lblTema
         // 
         this.lblTema.AutoSize = true;
         this.lblTema.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.lblTema.Location = new System.Drawing.Point(10, 11);
         this.lblTema.Name = "lblTema";
         this.lblTema.Size = new System.Drawing.Size(42, 13);
         this.lblTema.TabIndex = 72;
         this.lblTema.Text = "Tema:";
         // 
         // btnGuardar
         // 
         this.btnGuardar.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.btnGuardar.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
         this.btnGuardar.ImageIndex = 1;
         this.btnGuardar.ImageList = this.imageList1;
         this.btnGuardar.Location = new System.Drawing.Point(156, 466);
         this.btnGuardar.Name = "btnGuardar";
         this.btnGuardar.Size = new System.Drawing.Size(75, 50);
         this.btnGuardar.TabIndex = 18;
         this.btnGuardar.Text = "Guardar";
         this.btnGuardar.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
         this.toolTip1.SetToolTip(this.btnGuardar, "Guardar el registro de plan de capacitación");
         this.btnGuardar.UseVisualStyleBackColor = true;
         this.btnGuardar.Click += new System.EventHandler(this.btnGuardar_Click);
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
         // 
         // btnSalir
         // 
         this.btnSalir.DialogResult = System.Windows.Forms.DialogResult.Cancel;
         this.btnSalir.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.btnSalir.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
         this.btnSalir.ImageIndex = 2;
         this.btnSalir.ImageList = this.imageList1;
         this.btnSalir.Location = new System.Drawing.Point(309, 466);
         this.btnSalir.Name = "btnSalir";
         this.btnSalir.Size = new System.Drawing.Size(75, 50);
         this.btnSalir.TabIndex = 19;
         this.btnSalir.Text = "Salir";
         this.btnSalir.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
         this.toolTip1.SetToolTip(this.btnSalir, "Salir");
         this.btnSalir.UseVisualStyleBackColor = true;
         this.btnSalir.Click += new System.EventHandler(this.btnSalir_Click);
         // 
         // btnAgregar
         // 
         this.btnAgregar.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.btnAgregar.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
         this.btnAgregar.ImageIndex = 3;
         this.btnAgregar.ImageList = this.imageList1;
         this.btnAgregar.Location = new System.Drawing.Point(156, 231);
         this.btnAgregar.Name = "btnAgregar";
         this.btnAgregar.Size = new System.Drawing.Size(75, 50);
         this.btnAgregar.TabIndex = 15;
         this.btnAgregar.Text = "Agregar";
         this.btnAgregar.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
         this.toolTip1.SetToolTip(this.btnAgregar, "Agregar item");
         this.btnAgregar.UseVisualStyleBackColor = true;
         this.btnAgregar.Visible = false;
         this.btnAgregar.Click += new System.EventHandler(this.btnAgregar_Click);
         // 
         // btnQuitar
         // 
         this.btnQuitar.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.btnQuitar.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
         this.btnQuitar.ImageIndex = 4;
         this.btnQuitar.ImageList = this.imageList1;
         this.btnQuitar.Location = new System.Drawing.Point(314, 231);
         this.btnQuitar.Name = "btnQuitar";
         this.btnQuitar.Size = new System.Drawing.Size(75, 50);
         this.btnQuitar.TabIndex = 16;
         this.btnQuitar.Text = "Quitar";
         this.btnQuitar.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
         this.toolTip1.SetToolTip(this.btnQuitar, "Quitar item");
         this.btnQuitar.UseVisualStyleBackColor = true;
         this.btnQuitar.Visible = false;
         this.btnQuitar.Click += new System.EventHandler(this.btnQuitar_Click);
         // 
         // lblEstado
         // 
         this.lblEstado.AutoSize = true;
         this.lblEstado.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.lblEstado.Location = new System.Drawing.Point(282, 150);
         this.lblEstado.Name = "lblEstado";
         this.lblEstado.Size = new System.Drawing.Size(50, 13);
         this.lblEstado.TabIndex = 82;
         this.lblEstado.Text = "Estado:";
         // 
         // lblPartic
         // 
         this.lblPartic.AutoSize = true;
         this.lblPartic.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.lblPartic.Location = new System.Drawing.Point(10, 175);
         this.lblPartic.Name = "lblPartic";
         this.lblPartic.Size = new System.Drawing.Size(85, 13);
         this.lblPartic.TabIndex = 100;
         this.lblPartic.Text = "Participantes:";
         // 
         // groupBox2
         // 
         this.groupBox2.Controls.Add(this.rbPartic3);
         this.groupBox2.Controls.Add(this.rbPartic2);
         this.groupBox2.Controls.Add(this.rbPartic1);
         this.groupBox2.Location = new System.Drawing.Point(98, 164);
         this.groupBox2.Name = "groupBox2";
         this.groupBox2.Size = new System.Drawing.Size(433, 32);
         this.groupBox2.TabIndex = 9;
         this.groupBox2.TabStop = false;
         // 
         // rbPartic3
         // 
         this.rbPartic3.AutoSize = true;
         this.rbPartic3.Location = new System.Drawing.Point(216, 11);
         this.rbPartic3.Name = "rbPartic3";
         this.rbPartic3.Size = new System.Drawing.Size(91, 17);
         this.rbPartic3.TabIndex = 12;
         this.rbPartic3.Text = "Por trabajador";
         this.rbPartic3.UseVisualStyleBackColor = true;
         this.rbPartic3.CheckedChanged += new System.EventHandler(this.rbPartic3_CheckedChanged);
         // 
         // rbPartic2
         // 
         this.rbPartic2.AutoSize = true;
         this.rbPartic2.Location = new System.Drawing.Point(136, 11);
         this.rbPartic2.Name = "rbPartic2";
         this.rbPartic2.Size = new System.Drawing.Size(74, 17);
         this.rbPartic2.TabIndex = 11;
         this.rbPartic2.Text = "Por centro";
         this.rbPartic2.UseVisualStyleBackColor = true;
         this.rbPartic2.CheckedChanged += new System.EventHandler(this.rbPartic2_CheckedChanged);
         // 
         // rbPartic1
         // 
         this.rbPartic1.AutoSize = true;
         this.rbPartic1.Checked = true;
         this.rbPartic1.Location = new System.Drawing.Point(6, 11);
         this.rbPartic1.Name = "rbPartic1";
         this.rbPartic1.Size = new System.Drawing.Size(125, 17);
         this.rbPartic1.TabIndex = 10;
         this.rbPartic1.TabStop = true;
         this.rbPartic1.Text = "Todos los empleados";
         this.rbPartic1.UseVisualStyleBackColor = true;
         this.rbPartic1.CheckedChanged += new System.EventHandler(this.rbPartic1_CheckedChanged);
         // 
         // cboTrabajador
         // 
         this.cboTrabajador.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.cboTrabajador.FormattingEnabled = true;
         this.cboTrabajador.Location = new System.Drawing.Point(98, 204);
         this.cboTrabajador.Name = "cboTrabajador";
         this.cboTrabajador.Size = new System.Drawing.Size(433, 21);
         this.cboTrabajador.TabIndex = 14;
         this.cboTrabajador.Visible = false;
         // 
         // lblTrabajador
         // 
         this.lblTrabajador.AutoSize = true;
         this.lblTrabajador.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.lblTrabajador.Location = new System.Drawing.Point(10, 207);
         this.lblTrabajador.Name = "lblTrabajador";
         this.lblTrabajador.Size = new System.Drawing.Size(72, 13);
         this.lblTrabajador.TabIndex = 102;
         this.lblTrabajador.Text = "Trabajador:";
         this.lblTrabajador.Visible = false;
         // 
         // listDetalle
         // 
         this.listDetalle.FormattingEnabled = true;
         this.listDetalle.Location = new System.Drawing.Point(98, 287);
         this.listDetalle.Name = "listDetalle";
         this.listDetalle.Size = new System.Drawing.Size(433, 173);
         this.listDetalle.TabIndex = 17;
         this.listDetalle.Visible = false;
         // 
         // cboEstado
         // 
         this.cboEstado.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.cboEstado.FormattingEnabled = true;
         this.cboEstado.Items.AddRange(new object[] {
            "Pendiente",
            "Realizado",
            "Cancelado"});
         this.cboEstado.Location = new System.Drawing.Point(362, 146);
         this.cboEstado.Name = "cboEstado";
         this.cboEstado.Size = new System.Drawing.Size(169, 21);
         this.cboEstado.TabIndex = 103;
         // 
         // PlanCapacitacionDet
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.CancelButton = this.btnSalir;
         this.ClientSize = new System.Drawing.Size(541, 527);
         this.Controls.Add(this.cboEstado);
         this.Controls.Add(this.listDetalle);
         this.Controls.Add(this.btnQuitar);
         this.Controls.Add(this.btnAgregar);
         this.Controls.Add(this.cboTrabajador);
         this.Controls.Add(this.lblTrabajador);
         this.Controls.Add(this.lblPartic);
         this.Controls.Add(this.lblEstado);
         this.Controls.Add(this.btnGuardar);
         this.Controls.Add(this.btnSalir);
         this.Controls.Add(this.txtCosto);
         this.Controls.Add(this.lblCosto);
         this.Controls.Add(this.txtFacilitador);
         this.Controls.Add(this.lblFacilitador);
         this.Controls.Add(this.txtHoraFin);
         this.Controls.Add(this.txtHoraInicio);
         this.Controls.Add(this.txtFechaFin);
         this.Controls.Add(this.lblFechaFin);
         this.Controls.Add(this.txtFechaInicio);
         this.Controls.Add(this.lblFechaInicio);
         this.Controls.Add(this.cboCentroArea);
         this.Controls.Add(this.lblCentroArea);
         this.Controls.Add(this.lblObjetivos);
         this.Controls.Add(this.txtObjetivos);
         this.Controls.Add(this.txtTema);
         this.Controls.Add(this.lblTema);
         this.Controls.Add(this.groupBox2);
         this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
         this.MaximizeBox = false;
         this.MinimizeBox = false;
         this.Name = "PlanCapacitacionDet";
         this.ShowInTaskbar = false;
         this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
         this.Text = "Datos de plan de capacitación";
         this.Load += new System.EventHandler(this.PlanCapacitacionDet_Load);
         this.groupBox2.ResumeLayout(false);
         this.groupBox2.PerformLayout();
         this.ResumeLayout(false);
         this.PerformLayout();

      }
      #endregion

      #region *************Constructores
      /// <summary>
      /// Builds the controls only; data loading waits for the Load event, so conexion, modo and
      /// _codigo_plan can still be set after construction.
      /// </summary>
      public PlanCapacitacionDet()
      {
         InitializeComponent();
      }

      
      #endregion

      #region *************Eventos
      /// <summary>
      /// Order matters here: the combos are filled first, and the working tables must exist before
      /// consultar_registro or any radio handler calls Rows.Clear on dtCentros and dtTrabajadores.
      /// </summary>
      private void PlanCapacitacionDet_Load(object sender, System.EventArgs e)
      {
         this.carga_controles();
         this.crear_data_table();
         
         if (this.modo == Melvator.Modo.Insercion)
         {
            // Insertion defaults: cost zero, state locked at index 0 (Pendiente), and start and
            // end both at today 08:00, so the end-before-start check passes until the user changes
            // them.
            txtCosto.Text = "0.00";
            cboEstado.Enabled = false;
            txtFechaInicio.Value = System.DateTime.Today;
            // Convert.ToDateTime on a time-only string gives that time on the current date; only
            // the time part is used, since saving joins it with the date pickers.
            txtHoraInicio.Value = Convert.ToDateTime("08:00");
            txtFechaFin.Value = System.DateTime.Today;
            txtHoraFin.Value = Convert.ToDateTime("08:00");
            cboEstado.SelectedIndex = 0;
            // Index -1 when a lookup query returned no rows avoids an out-of-range assignment.
            cboCentroArea.SelectedIndex = cboCentroArea.Items.Count > 0 ? 0 : -1;
            cboTrabajador.SelectedIndex = cboTrabajador.Items.Count > 0 ? 0 : -1;
         }
         else if (modo == Melvator.Modo.Edicion)
         {
            this.consultar_registro();
         }
         txtTema.Focus();
      }

      /// <summary>
      /// Any failure while filling the combos is shown in a message box and the form stays open
      /// with whatever was loaded.
      /// </summary>
      private void carga_controles()
      {
         try
         {
            // Each area is labelled "Sucursal description - area description", with ISNULL falling
            // back to the Sucursal description when the area has none; codigo_area becomes the
            // combo value later copied into dtCentros.
            string strConsulta = "SELECT b.codigo_area, a.descripcion + ' - ' + ISNULL(b.descripcion, a.descripcion) AS descripcion " +
               "FROM Sucursal a JOIN AreaSucursal b ON a.codigo_sucursal = b.codigo_sucursal " +
               "ORDER BY a.descripcion, b.descripcion";
            DataAccess.LlenarCombo(strConsulta, cboCentroArea, "codigo_area", "descripcion", false, String.Empty, conexion);

            // Worker label is first name and surname joined by a space; codigo_trab becomes the
            // combo value.
            strConsulta = "SELECT codigo_trab, nombre + ' ' + apellido AS trabajador FROM Trabajador ORDER BY nombre";
            DataAccess.LlenarCombo(strConsulta, cboTrabajador, "codigo_trab", "trabajador", false, String.Empty, conexion);
         }
         catch (Exception e)
         {
            MessageBox.Show(e.Message, "MELVATOR", MessageBoxButtons.OK, MessageBoxIcon.Error);
         }
      }

      /// <summary>
      /// Both tables get string columns by default; the primary key makes Rows.Add throw on a
      /// repeated code, and AcceptChanges leaves them with no pending changes.
      /// </summary>
      private void crear_data_table()
      { 
         DataTable tablaCentros = new DataTable();
         tablaCentros.Columns.Add("codigo_area");
         tablaCentros.Columns.Add("descripcion");
         tablaCentros.PrimaryKey = new DataColumn[] { tablaCentros.Columns["codigo_area"] };
         tablaCentros.AcceptChanges();
         dtCentros = tablaCentros;

         DataTable tablaTrabajadores = new DataTable();
         tablaTrabajadores.Columns.Add("codigo_trab");
         tablaTrabajadores.Columns.Add("trabajador");
         tablaTrabajadores.PrimaryKey = new DataColumn[] { tablaTrabajadores.Columns["codigo_trab"] };
         tablaTrabajadores.AcceptChanges();
         dtTrabajadores = tablaTrabajadores;
      }

      /// <summary>
      /// Keystroke filtering for the cost box is handed to DataAccess.TextBoxCantidadDecimal;
      /// MaxLength 12 also bounds the text.
      /// </summary>
      private void txtCosto_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
      {
         DataAccess.TextBoxCantidadDecimal(txtCosto, e);
      }

      /// <summary>
      /// CheckedChanged fires for the button turning off as well as the one turning on, so each
      /// handler acts only when its own button is checked. Everyone mode hides all detail controls
      /// and discards both lists, since such a plan stores no participant rows.
      /// </summary>
      private void rbPartic1_CheckedChanged(object sender, System.EventArgs e)
      {
         if (rbPartic1.Checked)
         {
            this.lblCentroArea.Visible = false;
            this.cboCentroArea.Visible = false;
            this.lblTrabajador.Visible = false;
            this.cboTrabajador.Visible = false;
            this.btnAgregar.Visible = false;
            this.btnQuitar.Visible = false;
            this.listDetalle.Visible = false;

            DataTable tbCentros = dtCentros;
            tbCentros.Rows.Clear();
            tbCentros.AcceptChanges();

            DataTable tbTrabajadores = dtTrabajadores;
            tbTrabajadores.Rows.Clear();
            tbTrabajadores.AcceptChanges();

            // Refills listDetalle from the emptied worker table so earlier picks no longer appear,
            // even though the list is hidden.
            DataAccess.LlenarListBox(tbTrabajadores, listDetalle, "codigo_trab", "trabajador");
         }
      }

      /// <summary>
      /// Centre mode shows the area combo and list controls; entering it drops any items already
      /// picked in either list.
      /// </summary>
      private void rbPartic2_CheckedChanged(object sender, System.EventArgs e)
      {
         if (rbPartic2.Checked)
         {
            this.lblCentroArea.Visible = true;
            this.cboCentroArea.Visible = true;
            this.lblTrabajador.Visible = false;
            this.cboTrabajador.Visible = false;
            this.btnAgregar.Visible = true;
            this.btnQuitar.Visible = true;
            this.listDetalle.Visible = true;
            
            // Detaches listDetalle from whichever table it showed before it is refilled from
            // dtCentros.
            listDetalle.DataSource = null;

            DataTable tbCentros = dtCentros;
            tbCentros.Rows.Clear();
            tbCentros.AcceptChanges();
            DataAccess.LlenarListBox(tbCentros, listDetalle, "codigo_area", "descripcion");

            DataTable tbTrabajadores = dtTrabajadores;
            tbTrabajadores.Rows.Clear();
            tbTrabajadores.AcceptChanges();
         }
      }

      /// <summary>
      /// Worker mode mirrors centre mode with the worker combo; both tables are emptied before
      /// listDetalle is refilled from dtTrabajadores.
      /// </summary>
      private void rbPartic3_CheckedChanged(object sender, System.EventArgs e)
      {
         if (rbPartic3.Checked)
         {
            this.lblCentroArea.Visible = false;
            this.cboCentroArea.Visible = false;
            this.lblTrabajador.Visible = true;
            this.cboTrabajador.Visible = true;
            this.btnAgregar.Visible = true;
            this.btnQuitar.Visible = true;
            this.listDetalle.Visible = true;
            
            listDetalle.DataSource = null;

            DataTable tbCentros = dtCentros;
            tbCentros.Rows.Clear();
            tbCentros.AcceptChanges();

            DataTable tbTrabajadores = dtTrabajadores;
            tbTrabajadores.Rows.Clear();
            tbTrabajadores.AcceptChanges();
            DataAccess.LlenarListBox(tbTrabajadores, listDetalle, "codigo_trab", "trabajador");
         }
      }

      /// <summary>
      /// Reads the plan by _codigo_plan; when no row matches, the controls keep their designer
      /// values and no message appears. Query errors are shown in a message box.
      /// </summary>
      private void consultar_registro()
      {
         try
         {
            string strConsulta = "SELECT a.tema, a.objetivos, a.fecha_inicio, a.fecha_fin, a.facilitador, a.costo, a.bd_participante, a.estado " +
               "FROM PlanCapacitacion a WHERE a.codigo_plan = " + this._codigo_plan.ToString();
            DataTable tabla = DataAccess.ObtenerDataTable(strConsulta, conexion);
            if (tabla.Rows.Count > 0)
            {
               DataRow registro = tabla.Rows[0];
               txtTema.Text = registro["tema"].ToString();
               txtObjetivos.Text = registro["objetivos"].ToString();
               // The stored start and end datetimes feed both the date and the time picker, each
               // displaying only its own part.
               txtFechaInicio.Value = Convert.ToDateTime(registro["fecha_inicio"]);
               txtHoraInicio.Value = Convert.ToDateTime(registro["fecha_inicio"]);
               txtFechaFin.Value = Convert.ToDateTime(registro["fecha_fin"]);
               txtHoraFin.Value = Convert.ToDateTime(registro["fecha_fin"]);
               txtFacilitador.Text = registro["facilitador"].ToString();
               // Shown with group separators, e.g. 1250.5 becomes 1,250.50 where the separator is
               // a comma; guardar_registro strips commas again before writing.
               txtCosto.Text = Convert.ToDouble(registro["costo"]).ToString("#,##0.00");
               // State letters map to indexes P→0, R→1 and anything else→2, the reverse of the
               // mapping used when saving.
               cboEstado.SelectedIndex = registro["estado"].ToString() == "P" ? 0 : (registro["estado"].ToString() == "R" ? 1 : 2);

               // Setting Checked raises the radio handlers, which empty the working tables and
               // refill the list. That is why the participant queries below run afterwards and
               // replace dtCentros or dtTrabajadores outright.
               rbPartic1.Checked = registro["bd_participante"].ToString() == "T" ? true : false;
               rbPartic2.Checked = registro["bd_participante"].ToString() == "C" ? true : false;
               rbPartic3.Checked = registro["bd_participante"].ToString() == "P" ? true : false;

               // C loads the plan's areas and P its workers; T needs no detail rows.
               if (registro["bd_participante"].ToString() == "C")
               {
                  this.lblCentroArea.Visible = true;
                  this.cboCentroArea.Visible = true;
                  this.btnAgregar.Visible = true;
                  this.btnQuitar.Visible = true;
                  this.listDetalle.Visible = true;

                  strConsulta = "SELECT b.codigo_area, c.descripcion + ' - ' + b.descripcion AS descripcion " +
                     "FROM PlanCapacitacionSucursal a, AreaSucursal b, Sucursal c " +
                     "WHERE a.codigo_area = b.codigo_area AND b.codigo_sucursal = c.codigo_sucursal AND a.codigo_plan = " + this._codigo_plan.ToString() +
                     " ORDER BY c.descripcion, b.descripcion";
                  tabla = DataAccess.ObtenerDataTable(strConsulta, conexion);
                  // Restores the key on the loaded table so later duplicate adds are still
                  // rejected, as with the tables crear_data_table builds.
                  tabla.PrimaryKey = new DataColumn[] { tabla.Columns["codigo_area"] };
                  dtCentros = tabla;

                  DataAccess.LlenarListBox(tabla, listDetalle, "codigo_area", "descripcion");
               }
               else if (registro["bd_participante"].ToString() == "P")
               {
                  this.lblTrabajador.Visible = true;
                  this.cboTrabajador.Visible = true;
                  this.btnAgregar.Visible = true;
                  this.btnQuitar.Visible = true;
                  this.listDetalle.Visible = true;

                  strConsulta = "SELECT a.codigo_trab, b.nombre + ' ' + b.apellido AS trabajador " +
                     "FROM PlanCapacitacionTrab a, Trabajador b " +
                     "WHERE a.codigo_trab = b.codigo_trab AND a.codigo_plan = " + this._codigo_plan.ToString() +
                     " ORDER BY b.nombre + ' ' + b.apellido";
                  tabla = DataAccess.ObtenerDataTable(strConsulta, conexion);
                  tabla.PrimaryKey = new DataColumn[] { tabla.Columns["codigo_trab"] };
                  dtTrabajadores = tabla;

                  DataAccess.LlenarListBox(tabla, listDetalle, "codigo_trab", "trabajador");
               }
            }
         }
         catch (Exception ex)
         {
            MessageBox.Show(ex.Message, "MELVATOR", MessageBoxButtons.OK, MessageBoxIcon.Error);
         }
      }

      /// <summary>
      /// Appends the current combo selection to the active working table, fetching its label with a
      /// scalar query, then refills the list. A code already listed violates the primary key and
      /// lands in the catch. When the combo has no items, SelectedValue is null and ToString throws
      /// into the same catch.
      /// </summary>
      private void btnAgregar_Click(object sender, System.EventArgs e)
      {
         try
         {
            if (rbPartic2.Checked)
            {
               if (cboCentroArea.SelectedValue.ToString() == String.Empty)
               {
                  MessageBox.Show("Debe seleccionar un centro/área.", "MELVATOR", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                  return;
               }

               DataTable tabla = dtCentros;
               DataRow nuevoRegistro = tabla.NewRow();
               nuevoRegistro["codigo_area"] = cboCentroArea.SelectedValue.ToString();
               // The label is built with the same expression carga_controles uses, so list text
               // matches the combo text.
               nuevoRegistro["descripcion"] = DataAccess.EjecutarScalar("SELECT a.descripcion + ' - ' + ISNULL(b.descripcion, a.descripcion) AS descripcion " +
                  "FROM Sucursal a JOIN AreaSucursal b ON a.codigo_sucursal = b.codigo_sucursal AND b.codigo_area = " + cboCentroArea.SelectedValue.ToString(), conexion).ToString();
               // AcceptChanges right after Add keeps every row Unchanged, which lets
               // btnQuitar_Click's Delete followed by AcceptChanges remove rows outright.
               tabla.Rows.Add(nuevoRegistro);
               tabla.AcceptChanges();
               dtCentros = tabla;
               DataAccess.LlenarListBox(tabla, listDetalle, "codigo_area", "descripcion");
            }
            else if (rbPartic3.Checked)
            {
               if (cboTrabajador.SelectedValue.ToString() == String.Empty)
               {
                  MessageBox.Show("Debe seleccionar un trabajador.", "MELVATOR", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                  return;
               }

               DataTable tabla = dtTrabajadores;
               DataRow nuevoRegistro = tabla.NewRow();
               nuevoRegistro["codigo_trab"] = cboTrabajador.SelectedValue.ToString();
               nuevoRegistro["trabajador"] = DataAccess.EjecutarScalar("SELECT a.nombre + ' ' + a.apellido AS descripcion FROM Trabajador a WHERE a.codigo_trab = " + cboTrabajador.SelectedValue.ToString(), conexion).ToString();
               tabla.Rows.Add(nuevoRegistro);
               tabla.AcceptChanges();
               dtTrabajadores = tabla;
               DataAccess.LlenarListBox(tabla, listDetalle, "codigo_trab", "trabajador");
            }
         }
         catch (Exception ex)
         {
            MessageBox.Show("No se pudo agregar el item. " + ex.Message, "MELVATOR", MessageBoxButtons.OK, MessageBoxIcon.Error);
         }
      }

      /// <summary>
      /// Finds the row whose code equals listDetalle's selected value, deletes it and refills the
      /// list. Codes are unique under the primary key, so the loop stops at the first match.
      /// </summary>
      private void btnQuitar_Click(object sender, System.EventArgs e)
      {
         try
         {
            if (rbPartic2.Checked)
            {
               DataTable tabla = dtCentros;
               foreach (DataRow registro in tabla.Rows)
               {
                  if (registro["codigo_area"].ToString() == listDetalle.SelectedValue.ToString())
                  {
                     registro.Delete();
                     break;
                  }
               }
               // The row was Unchanged, so AcceptChanges now removes it from Rows instead of
               // leaving it flagged Deleted, and the save loops never see it.
               tabla.AcceptChanges();
               dtCentros = tabla;
               DataAccess.LlenarListBox(tabla, listDetalle, "codigo_area", "descripcion");
            }
            else if (rbPartic3.Checked)
            {
               DataTable tabla = dtTrabajadores;
               foreach (DataRow registro in tabla.Rows)
               {
                  if (registro["codigo_trab"].ToString() == listDetalle.SelectedValue.ToString())
                  {
                     registro.Delete();
                     break;
                  }
               }
               tabla.AcceptChanges();
               dtTrabajadores = tabla;
               DataAccess.LlenarListBox(tabla, listDetalle, "codigo_trab", "trabajador");
            }
         }
         catch (Exception ex)
         {
            MessageBox.Show("No se pudo quitar el ítem. " + ex.Message, "MELVATOR", MessageBoxButtons.OK, MessageBoxIcon.Error);
         }
      }

      /// <summary>
      /// Validates in screen order, focusing the first failing control and returning false. It then
      /// writes according to modo, and any exception during the writes shows a message and returns
      /// false, so the dialog stays open.
      /// </summary>
      private Boolean guardar_registro()
      {
         try
         {
            if (txtTema.Text.Trim() == String.Empty)
            {
               MessageBox.Show("Debe ingresar el tema.", "MELVATOR", MessageBoxButtons.OK, MessageBoxIcon.Warning);
               txtTema.Focus();
               return false;
            }

            if (txtObjetivos.Text.Trim() == String.Empty)
            {
               MessageBox.Show("Debe ingresar los objetivos.", "MELVATOR", MessageBoxButtons.OK, MessageBoxIcon.Warning);
               txtObjetivos.Focus();
               return false;
            }

            if (txtFechaInicio.Text.Trim() == String.Empty)
            {
               MessageBox.Show("Debe ingresar la fecha de inicio.", "MELVATOR", MessageBoxButtons.OK, MessageBoxIcon.Warning);
               txtFechaInicio.Focus();
               return false;
            }

            if (txtHoraInicio.Text.Trim() == String.Empty)
            {
               MessageBox.Show("Debe ingresar la hora de inicio.", "MELVATOR", MessageBoxButtons.OK, MessageBoxIcon.Warning);
               txtHoraInicio.Focus();
               return false;
            }

            if (txtFechaFin.Text.Trim() == String.Empty)
            {
               MessageBox.Show("Debe ingresar la fecha de fin.", "MELVATOR", MessageBoxButtons.OK, MessageBoxIcon.Warning);
               txtFechaFin.Focus();
               return false;
            }

            if (txtHoraFin.Text.Trim() == String.Empty)
            {
               MessageBox.Show("Debe ingresar la hora de fin.", "MELVATOR", MessageBoxButtons.OK, MessageBoxIcon.Warning);
               txtHoraFin.Focus();
               return false;
            }

            // Dates and times are combined before comparing. Example: start today 09:00 and end
            // today 08:30 gives 08:30 < 09:00, which is rejected; equal start and end pass because
            // the test is strict.
            if (txtFechaFin.Value.Date + txtHoraFin.Value.TimeOfDay < txtFechaInicio.Value.Date + txtHoraInicio.Value.TimeOfDay)
            {
               MessageBox.Show("La fecha de fin debe ser mayor a la fecha de inicio.", "MELVATOR", MessageBoxButtons.OK, MessageBoxIcon.Warning);
               txtFechaFin.Focus();
               return false;
            }

            if (txtFacilitador.Text.Trim() == String.Empty)
            {
               MessageBox.Show("Debe ingresar el nombre del facilitador.", "MELVATOR", MessageBoxButtons.OK, MessageBoxIcon.Warning);
               txtFacilitador.Focus();
               return false;
            }

            if (txtCosto.Text.Trim() == String.Empty)
            {
               MessageBox.Show("Debe ingresar el costo de la capacitación.", "MELVATOR", MessageBoxButtons.OK, MessageBoxIcon.Warning);
               txtCosto.Focus();
               return false;
            }

            // Centre or worker mode needs at least one listed item; everyone mode needs none.
            if (rbPartic2.Checked && listDetalle.Items.Count == 0)
            {
               MessageBox.Show("Debe agregar por lo menos un centro/área.", "MELVATOR", MessageBoxButtons.OK, MessageBoxIcon.Warning);
               cboCentroArea.Focus();
               return false;
            }

            if (rbPartic3.Checked && listDetalle.Items.Count == 0)
            {
               MessageBox.Show("Debe agregar por lo menos un trabajador.", "MELVATOR", MessageBoxButtons.OK, MessageBoxIcon.Warning);
               cboTrabajador.Focus();
               return false;
            }

            String strConsulta = String.Empty;
            // Mode letters: T everyone, C centres, P workers. State letters P, R and C follow
            // cboEstado indexes 0, 1 and 2.
            String participacion = rbPartic1.Checked ? "T" : (rbPartic2.Checked ? "C" : "P");
            String estado = cboEstado.SelectedIndex == 0 ? "P" : (cboEstado.SelectedIndex == 1 ? "R" : "C");

            if (modo == Melvator.Modo.Insercion)
            {
               // Single quotes are removed from text fields and commas from the cost before
               // concatenation, e.g. "1,250.50" is written as '1250.50'. Dates go in as
               // day/month/year with 24-hour time, and a new plan is written with state 'P',
               // matching the locked combo.
               strConsulta = "INSERT INTO PlanCapacitacion VALUES (1, '" +
                  txtTema.Text.Replace("'", String.Empty).Trim().ToUpper() + "', '" +
                  txtObjetivos.Text.Replace("'", String.Empty).Trim().ToUpper() + "', '" +
                  txtFechaInicio.Value.ToString("dd/MM/yyyy") + " " + txtHoraInicio.Value.ToString("HH:mm:ss") + "', '" +
                  txtFechaFin.Value.ToString("dd/MM/yyyy") + " " + txtHoraFin.Value.ToString("HH:mm:ss") + "', '" +
                  txtFacilitador.Text.Replace("'", String.Empty).Trim().ToUpper() + "', '" +
                  txtCosto.Text.Replace(",", String.Empty).Replace("'", String.Empty).Trim() + "', '" + participacion + "', 'P') SELECT @@IDENTITY";
               // The trailing SELECT @@IDENTITY returns the new key, which the participant inserts
               // below depend on, so it must be captured first.
               _codigo_plan = Convert.ToUInt64(DataAccess.EjecutarScalar(strConsulta, conexion));

               // One child row per working-table row; only the list for the active mode is
               // written.
               if (participacion == "C")
               {
                  foreach (DataRow dr in dtCentros.Rows)
                  {
                     strConsulta = "INSERT INTO PlanCapacitacionSucursal VALUES (" + _codigo_plan.ToString() + ", '" + dr["codigo_area"].ToString() + "')";
                     DataAccess.EjecutarQuery(strConsulta, conexion);
                  }
               }
               else if (participacion == "P")
               {
                  foreach (DataRow dr in dtTrabajadores.Rows)
                  {
                     strConsulta = "INSERT INTO PlanCapacitacionTrab VALUES (" + _codigo_plan.ToString() + ", '" + dr["codigo_trab"].ToString() + "')";
                     DataAccess.EjecutarQuery(strConsulta, conexion);
                  }
               }
               return true;
            }
            else if (modo == Melvator.Modo.Edicion)
            {
               // Unlike insertion, the update writes estado from the combo.
               strConsulta = "UPDATE PlanCapacitacion SET " +
                  "tema = '" + txtTema.Text.Replace("'", String.Empty).Trim().ToUpper() +
                  "', objetivos = '" + txtObjetivos.Text.Replace("'", String.Empty).Trim().ToUpper() +
                  "', fecha_inicio = '" + txtFechaInicio.Value.ToString("dd/MM/yyyy") + " " + txtHoraInicio.Value.ToString("HH:mm:ss") +
                  "', fecha_fin = '" + txtFechaFin.Value.ToString("dd/MM/yyyy") + " " + txtHoraFin.Value.ToString("HH:mm:ss") +
                  "', facilitador = '" + txtFacilitador.Text.Replace("'", String.Empty).Trim().ToUpper() +
                  "', costo = '" + txtCosto.Text.Replace(",", String.Empty).Replace("'", String.Empty).Trim() +
                  "', bd_participante = '" + participacion +
                  "', estado = '" + estado +
                  "' WHERE codigo_plan = " + this._codigo_plan.ToString();
               DataAccess.EjecutarQuery(strConsulta, conexion);

               // Both child tables are cleared before re-inserting. A mode change therefore leaves
               // no rows from the old mode, and the on-screen list becomes the full replacement
               // set.
               strConsulta = "DELETE FROM PlanCapacitacionSucursal WHERE codigo_plan = " + this._codigo_plan.ToString();
               DataAccess.EjecutarQuery(strConsulta, conexion);

               strConsulta = "DELETE FROM PlanCapacitacionTrab WHERE codigo_plan = " + this._codigo_plan.ToString();
               DataAccess.EjecutarQuery(strConsulta, conexion);

               if (participacion == "C")
               {
                  foreach (DataRow dr in dtCentros.Rows)
                  {
                     strConsulta = "INSERT INTO PlanCapacitacionSucursal VALUES (" + _codigo_plan.ToString() + ", '" + dr["codigo_area"].ToString() + "')";
                     DataAccess.EjecutarQuery(strConsulta, conexion);
                  }
               }
               else if (participacion == "P")
               {
                  foreach (DataRow dr in dtTrabajadores.Rows)
                  {
                     strConsulta = "INSERT INTO PlanCapacitacionTrab VALUES (" + _codigo_plan.ToString() + ", '" + dr["codigo_trab"].ToString() + "')";
                     DataAccess.EjecutarQuery(strConsulta, conexion);
                  }
               }
               return true;
            }
            // Reached only when modo is neither insertion nor edition; nothing is written.
            return false;
         }
         catch (Exception ex)
         {
            MessageBox.Show("Registro no pudo ser grabado. " + ex.Message, "MELVATOR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
         }
      }

      /// <summary>
      /// Closes only after a successful save; on failure guardar_registro has already shown why,
      /// and the dialog stays open for correction.
      /// </summary>
      private void btnGuardar_Click(object sender, System.EventArgs e)
      {
         if (this.guardar_registro())
         {
            MessageBox.Show("Registro grabado correctamente.", "MELVATOR", MessageBoxButtons.OK, MessageBoxIcon.Information);
            this.Close();
         }
      }

      /// <summary>
      /// btnSalir is also the form's CancelButton with DialogResult Cancel, so Escape closes the
      /// dialog without saving as well.
      /// </summary>
      private void btnSalir_Click(object sender, System.EventArgs e)
      {
         this.Close();
      }
      #endregion
   }
}
