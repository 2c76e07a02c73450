/*
 * Toolbar-and-list control for the variables of the definition open in the editor. List rows keep
 * their Variable objects in Tag, so edit and delete act on the very objects inside the editor's
 * VariableDefine. Every change ends with LoadVariables rebuilding the rows from that definition.
 * Add and edit open a modal VariableEditorForm and reload only when it returns OK. Edit and delete
 * are enabled only while a row is selected.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZENSANIA.BPM.Activities;
using ZENSANIA.BPM.WinUI.Properties;
using Session;

namespace VariableEditing
{
    /// <summary>
    /// Lists the variables of the workflow definition being edited; add, edit and delete go
    /// through VariableEditorForm and change WorkflowDefinitionEditor's VariableDefine in place.
    /// </summary>
    internal class VariableListControl : UserControl
    {
        private IContainer components;
        private ToolStrip toolStrip1;
        private ToolStripButton btnAdd;
        private ToolStripButton btnEdit;
        private ToolStripButton btnDelete;
        private ListView lvVariables;
        private ColumnHeader colName;
        private ColumnHeader colType;
        private ColumnHeader colText;
        private ColumnHeader colExpression;

        public VariableListControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// (Re)loads the list from the editor's variable definition.
        /// </summary>
        public void LoadVariables()
        {
            // Cleared first so that reloading never duplicates rows; a null definition leaves the
            // list empty.
            this.lvVariables.Items.Clear();
            VariableDefine define = WorkflowDefinitionEditor.GetInstance().GetVariableDefine();
            if (define != null)
            {
                foreach (Variable variable in define.Variables)
                {
                    ListViewItem item = new ListViewItem(new string[] { variable.Name, variable.VType, variable.Text, variable.Expression });
                    item.Tag = variable;
                    this.lvVariables.Items.Add(item);
                }
            }
            // The rebuilt rows start unselected, so this disables edit and delete again.
            this.UpdateButtons();
        }

        private Variable SelectedVariable
        {
            get
            {
                // Multiselect is off, so the first selected item is the only one.
                return this.lvVariables.SelectedItems.Count > 0 ? this.lvVariables.SelectedItems[0].Tag as Variable : null;
            }
        }

        private void UpdateButtons()
        {
            this.btnEdit.Enabled = this.SelectedVariable != null;
            this.btnDelete.Enabled = this.SelectedVariable != null;
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            using (VariableEditorForm form = new VariableEditorForm())
            {
                if (form.ShowDialog(this) == DialogResult.OK)
                    this.LoadVariables();
            }
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            // Double-click is also wired here, so this can run with nothing selected.
            if (this.SelectedVariable == null)
                return;
            using (VariableEditorForm form = new VariableEditorForm())
            {
                form.Text = "编辑变量";
                // Passing the selected object lets the form change it in place.
                form.EditedVariable = this.SelectedVariable;
                if (form.ShowDialog(this) == DialogResult.OK)
                    this.LoadVariables();
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (this.SelectedVariable == null)
                return;
            // Removes by reference from the editor's list; the rows are then rebuilt.
            WorkflowDefinitionEditor.GetInstance().GetVariableDefine().Variables.Remove(this.SelectedVariable);
            this.LoadVariables();
        }

        private void lvVariables_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.UpdateButtons();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnAdd = new System.Windows.Forms.ToolStripButton();
            this.btnEdit = new System.Windows.Forms.ToolStripButton();
            this.btnDelete = new System.Windows.Forms.ToolStripButton();
            this.lvVariables = new System.Windows.Forms.ListView();
            this.colName = new System.Windows.Forms.ColumnHeader();
            this.colType = new System.Windows.Forms.ColumnHeader();
            this.colText = new System.Windows.Forms.ColumnHeader();
            this.colExpression = new System.Windows.Forms.ColumnHeader();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAdd,
            this.btnEdit,
            this.btnDelete});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(530, 25);
            this.toolStrip1.TabIndex = 0;
            // 
            // btnAdd
            // 
            this.btnAdd.Image = BpmResources.btnAdd;
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Text = "新增";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnEdit
            // 
            this.btnEdit.Image = BpmResources.btnModify;
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Text = "编辑";
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Image = BpmResources.btnDelete;
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Text = "删除";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // lvVariables
            // 
            this.lvVariables.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colName,
            this.colType,
            this.colText,
            this.colExpression});
            this.lvVariables.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvVariables.FullRowSelect = true;
            this.lvVariables.HideSelection = false;
            this.lvVariables.MultiSelect = false;
            this.lvVariables.Name = "lvVariables";
            this.lvVariables.TabIndex = 1;
            this.lvVariables.UseCompatibleStateImageBehavior = false;
            this.lvVariables.View = System.Windows.Forms.View.Details;
            this.lvVariables.SelectedIndexChanged += new System.EventHandler(this.lvVariables_SelectedIndexChanged);
            this.lvVariables.DoubleClick += new System.EventHandler(this.btnEdit_Click);
            // 
            // colName
            // 
            this.colName.Text = "变量名称";
            this.colName.Width = 120;
            // 
            // colType
            // 
            this.colType.Text = "类型";
            this.colType.Width = 110;
            // 
            // colText
            // 
            this.colText.Text = "说明";
            this.colText.Width = 140;
            // 
            // colExpression
            // 
            this.colExpression.Text = "映射字段";
            this.colExpression.Width = 120;
            // 
            // VariableListControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lvVariables);
            this.Controls.Add(this.toolStrip1);
            this.Name = "VariableListControl";
            this.Size = new System.Drawing.Size(530, 310);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
