// Stand-in for the Crystal Reports engine, which can't be had here: a report keeps the name of
// the layout it was loaded from, its data and its subreports, and prints them as plain lines.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;

namespace CrystalDecisions.CrystalReports.Engine
{
    public class ReportDocument
    {
        private string nombre = string.Empty;
        private DataTable datos;
        private readonly SubreportCollection subreportes = new SubreportCollection();

        public SubreportCollection Subreports
        {
            get { return subreportes; }
        }

        /// <summary>
        /// Load here reads no file and only keeps the name without folder or extension, which
        /// ToString prints; the real engine opens and parses the .rpt layout at that path.
        /// </summary>
        public void Load(string filename)
        {
            nombre = Path.GetFileNameWithoutExtension(filename.Replace('\\', '/'));
        }

        public void SetDataSource(DataTable dataSet)
        {
            datos = dataSet;
        }

        public override string ToString()
        {
            StringBuilder texto = new StringBuilder();
            texto.AppendLine(nombre);
            if (datos != null)
            {
                foreach (DataRow fila in datos.Rows)
                    texto.AppendLine(string.Join(" | ", fila.ItemArray));
            }
            foreach (ReportDocument subreporte in subreportes.Todos)
                texto.Append(Environment.NewLine).Append(subreporte);
            return texto.ToString();
        }
    }

    public class SubreportCollection
    {
        private readonly List<ReportDocument> todos = new List<ReportDocument>();
        private readonly Dictionary<string, ReportDocument> porNombre = new Dictionary<string, ReportDocument>();

        internal IEnumerable<ReportDocument> Todos
        {
            get { return todos; }
        }

        public ReportDocument this[string subreportName]
        {
            get
            {
                ReportDocument subreporte;
                if (!porNombre.TryGetValue(subreportName, out subreporte))
                {
                    subreporte = new ReportDocument();
                    subreporte.Load(subreportName);
                    porNombre.Add(subreportName, subreporte);
                    todos.Add(subreporte);
                }
                return subreporte;
            }
        }
    }
}
