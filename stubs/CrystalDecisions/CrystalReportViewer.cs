// Stand-in for the Crystal Reports viewer control, which can't be had here: it shows the
// report's name and, for it and each subreport, each row's values as plain lines.
using System.Drawing;
using System.Windows.Forms;

namespace CrystalDecisions.Windows.Forms
{
    public class CrystalReportViewer : TextBox
    {
        private object reportSource;

        public CrystalReportViewer()
        {
            Multiline = true;
            ReadOnly = true;
            ScrollBars = ScrollBars.Both;
            WordWrap = false;
            Font = new Font(FontFamily.GenericMonospace, 9f);
        }

        public object ReportSource
        {
            get { return reportSource; }
            set
            {
                reportSource = value;
                Text = value == null ? string.Empty : value.ToString().Replace("\r\n", "\n").Replace("\n", "\r\n");
            }
        }
    }
}
