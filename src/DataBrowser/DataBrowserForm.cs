/*
 * A picker that fills a details list with one row per property of the edited definition's data
 * type. Each row carries a Column in its Tag, and SelectedItem hands the chosen one back. OK stays
 * disabled until a row is selected. Double-clicking a row takes the same handler as OK, which
 * tests the selection again before closing with OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZENSANIA.BPM.Entities;
using ZENSANIA.BPM.WinUI;
using ZENSANIA.Objects;
using Session;

namespace DataBrowser
{
    /// <summary>
    /// Lists the public properties of the definition's data entity type ("Type,Assembly" in
    /// WFDefine.DataType) so that a variable can be mapped to one of them.
    /// </summary>
    internal class DataBrowserForm : Form
    {
        private IContainer components;
        private ListView lvColumns;
        private ColumnHeader colName;
        private ColumnHeader colCaption;
        private ColumnHeader colType;
        private Button okButton;
        private Button cancelButton;

        public DataBrowserForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Fills the list; it stays empty when no definition is edited or its data type can't be
        /// resolved.
        /// </summary>
        public void LoadData()
        {
            this.lvColumns.Items.Clear();
            WFDefine define = WorkflowDefinitionEditor.GetInstance().Definition;
            Type type = define == null ? null : ClassProvider.GetType(define.DataType);
            if (type == null)
                return;
            // TypeDescriptor's DisplayName is the property name unless a DisplayName attribute
            // gives another.
            foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(type))
            {
                Column column = new Column();
                column.Name = property.Name;
                column.Caption = property.DisplayName;
                // Nullable types list their underlying type, so an int? property shows as
                // System.Int32.
                column.VType = (Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType).FullName;
                ListViewItem item = new ListViewItem(new string[] { column.Name, column.Caption, column.VType });
                item.Tag = column;
                this.lvColumns.Items.Add(item);
            }
        }

        /// <summary>
        /// The chosen column, or null when none is selected.
        /// </summary>
        public Column SelectedItem()
        {
            return this.lvColumns.SelectedItems.Count > 0 ? this.lvColumns.SelectedItems[0].Tag as Column : null;
        }

        private void lvColumns_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.okButton.Enabled = this.SelectedItem() != null;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // The double-click path arrives here without the button's enabled check, so the
            // selection is tested again.
            if (this.SelectedItem() == null)
                return;
            this.DialogResult = DialogResult.OK;
            this.Close();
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
            this.lvColumns = new System.Windows.Forms.ListView();
            this.colName = new System.Windows.Forms.ColumnHeader();
            this.colCaption = new System.Windows.Forms.ColumnHeader();
            this.colType = new System.Windows.Forms.ColumnHeader();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lvColumns
            // 
            this.lvColumns.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colName,
            this.colCaption,
            this.colType});
            this.lvColumns.FullRowSelect = true;
            this.lvColumns.HideSelection = false;
            this.lvColumns.Location = new System.Drawing.Point(12, 12);
            this.lvColumns.MultiSelect = false;
            this.lvColumns.Name = "lvColumns";
            this.lvColumns.Size = new System.Drawing.Size(418, 260);
            this.lvColumns.TabIndex = 0;
            this.lvColumns.UseCompatibleStateImageBehavior = false;
            this.lvColumns.View = System.Windows.Forms.View.Details;
            this.lvColumns.SelectedIndexChanged += new System.EventHandler(this.lvColumns_SelectedIndexChanged);
            this.lvColumns.DoubleClick += new System.EventHandler(this.okButton_Click);
            // 
            // colName
            // 
            this.colName.Text = "字段名称";
            this.colName.Width = 130;
            // 
            // colCaption
            // 
            this.colCaption.Text = "标题";
            this.colCaption.Width = 130;
            // 
            // colType
            // 
            this.colType.Text = "类型";
            this.colType.Width = 130;
            // 
            // okButton
            // 
            this.okButton.Enabled = false;
            this.okButton.Location = new System.Drawing.Point(274, 282);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 24);
            this.okButton.TabIndex = 1;
            this.okButton.Text = "确定(&O)";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(355, 282);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 24);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = "取消(&C)";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // DataBrowserForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(442, 316);
            this.Controls.Add(this.lvColumns);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DataBrowserForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "选择数据字段";
            this.ResumeLayout(false);
        }
    }
}
