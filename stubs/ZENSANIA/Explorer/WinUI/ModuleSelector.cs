// Stands in for the platform's module picker: a dialog listing the stored Module rows.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZENSANIA.Data.Linq;
using ZENSANIA.Explorer.Entities;
using ZENSANIA.Objects;
using ZENSANIA.Workflow;

namespace ZENSANIA.Explorer.WinUI
{
    public class ModuleSelector : Form
    {
        private ListView listModules;
        private ColumnHeader colName;
        private ColumnHeader colType;
        private ColumnHeader colAssembly;
        private Panel panelButtons;
        private Button btnOK;
        private Button btnCancel;

        public ModuleSelector()
        {
            InitializeComponent();
        }

        /// <summary>Whether several modules may be picked.</summary>
        public bool MultiSelect
        {
            get { return listModules.MultiSelect; }
            set { listModules.MultiSelect = value; }
        }

        /// <summary>The kinds of module the caller asks for (kept for the caller; the store holds no kind).</summary>
        public int SelectMask { get; set; }

        /// <summary>When true only modules whose type carries WorkflowAddInAttribute are listed.</summary>
        public bool WfAddIn { get; set; }

        /// <summary>The picked rows.</summary>
        public Module[] Modules
        {
            get { return listModules.SelectedItems.Cast<ListViewItem>().Select(i => (Module)i.Tag).ToArray(); }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            listModules.Items.Clear();
            foreach (Module module in new DataEntityQuery<Module>().OrderBy(m => m.Name))
            {
                if (WfAddIn && !IsWorkflowAddIn(module))
                    continue;
                ListViewItem item = new ListViewItem(new[] { module.Name, module.Type, module.Assembly });
                item.Tag = module;
                listModules.Items.Add(item);
            }
        }

        private static bool IsWorkflowAddIn(Module module)
        {
            Type type = ClassProvider.GetType(module.Assembly, module.Type);
            return type != null && Attribute.IsDefined(type, typeof(WorkflowAddInAttribute));
        }

        private void InitializeComponent()
        {
            this.listModules = new ListView();
            this.colName = new ColumnHeader();
            this.colType = new ColumnHeader();
            this.colAssembly = new ColumnHeader();
            this.panelButtons = new Panel();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // listModules
            // 
            this.listModules.Columns.AddRange(new ColumnHeader[] { this.colName, this.colType, this.colAssembly });
            this.listModules.Dock = DockStyle.Fill;
            this.listModules.FullRowSelect = true;
            this.listModules.HideSelection = false;
            this.listModules.MultiSelect = true;
            this.listModules.Name = "listModules";
            this.listModules.TabIndex = 0;
            this.listModules.View = View.Details;
            this.colName.Text = "模块名称";
            this.colName.Width = 140;
            this.colType.Text = "类型";
            this.colType.Width = 200;
            this.colAssembly.Text = "程序集";
            this.colAssembly.Width = 120;
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.btnOK);
            this.panelButtons.Controls.Add(this.btnCancel);
            this.panelButtons.Dock = DockStyle.Bottom;
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new Size(484, 40);
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(316, 8);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "确定";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(397, 8);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "取消";
            // 
            // ModuleSelector
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(484, 361);
            this.Controls.Add(this.listModules);
            this.Controls.Add(this.panelButtons);
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.Name = "ModuleSelector";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "选择模块";
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
