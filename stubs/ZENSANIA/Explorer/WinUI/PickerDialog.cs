// Stands in for the layout the platform's picker dialogs share: a list of rows (several may be
// picked) above OK and Cancel.
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ZENSANIA.Explorer.WinUI
{
    public class PickerDialog : Form
    {
        protected ListView list;
        private Panel panelButtons;
        private Button btnOK;
        private Button btnCancel;

        public PickerDialog()
        {
            InitializeComponent();
        }

        /// <summary>Adds a row showing the texts and standing for tag.</summary>
        protected void AddRow(object tag, params string[] texts)
        {
            list.Items.Add(new ListViewItem(texts) { Tag = tag });
        }

        /// <summary>The tags of the selected rows.</summary>
        protected T[] Picked<T>()
        {
            return list.SelectedItems.Cast<ListViewItem>().Select(i => (T)i.Tag).ToArray();
        }

        private void InitializeComponent()
        {
            this.list = new ListView();
            this.panelButtons = new Panel();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // list
            // 
            this.list.Dock = DockStyle.Fill;
            this.list.FullRowSelect = true;
            this.list.HideSelection = false;
            this.list.MultiSelect = true;
            this.list.Name = "list";
            this.list.TabIndex = 0;
            this.list.View = View.Details;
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
            this.btnOK.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(216, 8);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "确定";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(297, 8);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "取消";
            // 
            // PickerDialog
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(384, 361);
            this.Controls.Add(this.list);
            this.Controls.Add(this.panelButtons);
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.Name = "PickerDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
