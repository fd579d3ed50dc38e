/*
 * A maximized window that loads the report layout chosen by TipoReporte, binds the public
 * DataTables to it and to its subreports, and hands it to the viewer. Callers must set TipoReporte
 * and the tables before the window loads, since binding happens only in the Load handler.
 */
using System;
using System.Data;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Windows.Forms;

namespace Melvator.Reportes
{
    public class Reporte : Form
    {
        private CrystalReportViewer crystalReportViewer1;
        public DataTable dtReporte;
        public DataTable dtSubReporte1;
        public DataTable dtSubReporte2;
        public TipoReporte TipoReporte;

        public Reporte()
        {
            this.InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.crystalReportViewer1 = new CrystalReportViewer();
            this.SuspendLayout();
            this.crystalReportViewer1.Dock = DockStyle.Fill;
            this.crystalReportViewer1.Name = "crystalReportViewer1";
            this.crystalReportViewer1.TabIndex = 0;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Controls.Add(this.crystalReportViewer1);
            this.Name = "Reporte";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Reporte";
            this.WindowState = FormWindowState.Maximized;
            this.Load += new EventHandler(this.Reporte_Load);
            this.ResumeLayout(false);
        }

        private void Reporte_Load(object sender, EventArgs e)
        {
            try
            {
                ReportDocument reporte = new ReportDocument();
                switch (this.TipoReporte)
                {
                    case TipoReporte.InvAccDetalle:
                        reporte.Load("Reportes\\rptInvAccDetalle.rpt");
                        reporte.SetDataSource(this.dtReporte);
                        // Subreports are looked up by name inside the loaded layout, so these
                        // lines need Load to have run first.
                        reporte.Subreports["rptInvAccTrabajadores.rpt"].SetDataSource(this.dtSubReporte1);
                        reporte.Subreports["rptInvAccPersonas.rpt"].SetDataSource(this.dtSubReporte2);
                        break;
                    case TipoReporte.Tareas:
                        reporte.Load("Reportes\\rptTareas.rpt");
                        reporte.SetDataSource(this.dtReporte);
                        break;
                }
                this.crystalReportViewer1.ReportSource = reporte;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "MELVATOR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
