// Stands in for the platform's report renderer: a preview window showing the report's name and
// the rows of DataObject in a grid.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ZENSANIA.Report.Controls
{
    public class PrintViewDialog : Form
    {
        private Label lblReport;
        private DataGridView gridRows;
        private Button btnClose;

        public PrintViewDialog()
        {
            InitializeComponent();
        }

        /// <summary>The report to render.</summary>
        public ZENSANIA.Explorer.Entities.Report Report { get; set; }

        /// <summary>The report's data: a list of rows or a single object.</summary>
        public object DataObject { get; set; }

        /// <summary>Shows the preview window with the report's name and rows.</summary>
        public void PrintPreview()
        {
            string name = Report == null ? string.Empty : Report.Name;
            string caption = Report == null ? null : Report.Caption;
            this.Text = "打印预览 - " + name;
            this.lblReport.Text = string.IsNullOrEmpty(caption) ? name : caption + " (" + name + ")";
            object rows = DataObject;
            if (rows != null && !(rows is IList))
                rows = rows is IEnumerable && !(rows is string) ? ((IEnumerable)rows).Cast<object>().ToList() : (object)new List<object> { rows };
            this.gridRows.DataSource = rows;
            this.ShowDialog();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void InitializeComponent()
        {
            this.lblReport = new Label();
            this.gridRows = new DataGridView();
            this.btnClose = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.gridRows)).BeginInit();
            this.SuspendLayout();
            // 
            // lblReport
            // 
            this.lblReport.Dock = DockStyle.Top;
            this.lblReport.Font = new Font("宋体", 12F, FontStyle.Bold, GraphicsUnit.Point, 134);
            this.lblReport.Name = "lblReport";
            this.lblReport.Size = new Size(784, 32);
            this.lblReport.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // gridRows
            // 
            this.gridRows.AllowUserToAddRows = false;
            this.gridRows.AllowUserToDeleteRows = false;
            this.gridRows.Dock = DockStyle.Fill;
            this.gridRows.Name = "gridRows";
            this.gridRows.ReadOnly = true;
            this.gridRows.TabIndex = 0;
            // 
            // btnClose
            // 
            this.btnClose.Dock = DockStyle.Bottom;
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(784, 28);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "关闭";
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // PrintViewDialog
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(784, 561);
            this.Controls.Add(this.gridRows);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.lblReport);
            this.Name = "PrintViewDialog";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "打印预览";
            ((System.ComponentModel.ISupportInitialize)(this.gridRows)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
