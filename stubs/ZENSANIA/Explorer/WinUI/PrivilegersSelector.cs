// Stands in for the platform's privileger picker: a dialog listing the store's roles and accounts;
// several may be picked.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZENSANIA.Data.Linq;
using ZENSANIA.Explorer.Entities;

namespace ZENSANIA.Explorer.WinUI
{
    public enum PrivilegerType
    {
        Role = 1,
        Account = 2
    }

    /// <summary>A picked role (Name is the role's Name) or account (Name is its LoginID).</summary>
    public class SelectedPrivileger
    {
        public string Name { get; set; }
        public PrivilegerType Type { get; set; }
    }

    public class PrivilegersSelector : Form
    {
        private ListView listPrivilegers;
        private ColumnHeader colName;
        private ColumnHeader colCaption;
        private ColumnHeader colType;
        private Panel panelButtons;
        private Button btnOK;
        private Button btnCancel;

        public PrivilegersSelector()
        {
            InitializeComponent();
            foreach (Role role in new DataEntityQuery<Role>().OrderBy(r => r.Name))
                AddRow(new SelectedPrivileger { Name = role.Name, Type = PrivilegerType.Role }, role.Caption, "角色");
            foreach (Account account in new DataEntityQuery<Account>().OrderBy(a => a.LoginID))
                AddRow(new SelectedPrivileger { Name = account.LoginID, Type = PrivilegerType.Account }, account.Name, "账户");
        }

        /// <summary>The rows selected in the list.</summary>
        public SelectedPrivileger[] SelectedPrivilegers
        {
            get { return listPrivilegers.SelectedItems.Cast<ListViewItem>().Select(i => (SelectedPrivileger)i.Tag).ToArray(); }
        }

        private void AddRow(SelectedPrivileger privileger, string caption, string type)
        {
            ListViewItem item = new ListViewItem(new[] { privileger.Name, caption ?? string.Empty, type });
            item.Tag = privileger;
            listPrivilegers.Items.Add(item);
        }

        private void InitializeComponent()
        {
            this.listPrivilegers = new ListView();
            this.colName = new ColumnHeader();
            this.colCaption = new ColumnHeader();
            this.colType = new ColumnHeader();
            this.panelButtons = new Panel();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // listPrivilegers
            // 
            this.listPrivilegers.Columns.AddRange(new ColumnHeader[] { this.colName, this.colCaption, this.colType });
            this.listPrivilegers.Dock = DockStyle.Fill;
            this.listPrivilegers.FullRowSelect = true;
            this.listPrivilegers.HideSelection = false;
            this.listPrivilegers.MultiSelect = true;
            this.listPrivilegers.Name = "listPrivilegers";
            this.listPrivilegers.TabIndex = 0;
            this.listPrivilegers.View = View.Details;
            this.colName.Text = "名称";
            this.colName.Width = 140;
            this.colCaption.Text = "说明";
            this.colCaption.Width = 160;
            this.colType.Text = "类型";
            this.colType.Width = 60;
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.btnOK);
            this.panelButtons.Controls.Add(this.btnCancel);
            this.panelButtons.Dock = DockStyle.Bottom;
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new Size(384, 40);
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(216, 8);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "确定";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(297, 8);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "取消";
            // 
            // PrivilegersSelector
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(384, 361);
            this.Controls.Add(this.listPrivilegers);
            this.Controls.Add(this.panelButtons);
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.Name = "PrivilegersSelector";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "选择角色或账户";
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
