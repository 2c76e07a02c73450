// Stand-in for the rule dialogs of Windows Workflow Foundation 3 (System.Workflow.Activities.Rules.Design):
// RuleConditionDialog, a text box for the condition whose text becomes the Expression, and RuleNameDialog,
// a text box for a name that the caller's validator must accept.
using System.CodeDom;
using System.Drawing;
using System.Windows.Forms;
using System.Workflow.ComponentModel;

namespace System.Workflow.Activities.Rules.Design
{
    public sealed class RuleConditionDialog : Form
    {
        private TextBox conditionTextBox;
        private Label conditionLabel;
        private Button okButton;
        private Button cancelButton;
        private CodeExpression expression;

        public RuleConditionDialog(Activity activity, CodeExpression expression)
        {
            InitializeComponent();
            this.expression = expression;
            if (expression != null) conditionTextBox.Text = new RuleExpressionCondition(expression).ToString();
        }

        /// <summary>The condition's text as a snippet expression (after OK), or the expression given.</summary>
        public CodeExpression Expression { get { return expression; } }

        private void InitializeComponent()
        {
            this.conditionLabel = new Label();
            this.conditionTextBox = new TextBox();
            this.okButton = new Button();
            this.cancelButton = new Button();
            this.SuspendLayout();
            // 
            // conditionLabel
            // 
            this.conditionLabel.AutoSize = true;
            this.conditionLabel.Location = new Point(10, 10);
            this.conditionLabel.Name = "conditionLabel";
            this.conditionLabel.Text = "条件表达式:";
            // 
            // conditionTextBox
            // 
            this.conditionTextBox.Location = new Point(12, 30);
            this.conditionTextBox.Multiline = true;
            this.conditionTextBox.Name = "conditionTextBox";
            this.conditionTextBox.ScrollBars = ScrollBars.Vertical;
            this.conditionTextBox.Size = new Size(440, 180);
            this.conditionTextBox.TabIndex = 0;
            // 
            // okButton
            // 
            this.okButton.Location = new Point(296, 220);
            this.okButton.Name = "okButton";
            this.okButton.Size = new Size(75, 24);
            this.okButton.TabIndex = 1;
            this.okButton.Text = "确定";
            this.okButton.Click += new EventHandler(this.OnOkClick);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new Point(377, 220);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new Size(75, 24);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = "取消";
            // 
            // RuleConditionDialog
            // 
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(464, 254);
            this.Controls.Add(this.conditionLabel);
            this.Controls.Add(this.conditionTextBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RuleConditionDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "条件编辑器";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void OnOkClick(object sender, EventArgs e)
        {
            string text = conditionTextBox.Text.Trim();
            if (text.Length == 0)
            {
                MessageBox.Show(this, "条件不能为空。", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                conditionTextBox.Focus();
                return;
            }
            expression = new CodeSnippetExpression(text);
            DialogResult = DialogResult.OK;
            Close();
        }
    }

    public sealed class RuleNameDialog : Form
    {
        public delegate bool NameValidator(string name);

        private readonly string originalName;
        private readonly NameValidator nameValidator;
        private TextBox nameTextBox;
        private Label nameLabel;
        private Button okButton;
        private Button cancelButton;

        public RuleNameDialog(IServiceProvider serviceProvider, string name, NameValidator nameValidator)
        {
            InitializeComponent();
            originalName = name ?? string.Empty;
            this.nameValidator = nameValidator;
            nameTextBox.Text = originalName;
            NewName = originalName;
        }

        public string NewName { get; private set; }

        private void InitializeComponent()
        {
            this.nameLabel = new Label();
            this.nameTextBox = new TextBox();
            this.okButton = new Button();
            this.cancelButton = new Button();
            this.SuspendLayout();
            // 
            // nameLabel
            // 
            this.nameLabel.AutoSize = true;
            this.nameLabel.Location = new Point(10, 15);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Text = "名称:";
            // 
            // nameTextBox
            // 
            this.nameTextBox.Location = new Point(60, 12);
            this.nameTextBox.Name = "nameTextBox";
            this.nameTextBox.Size = new Size(250, 21);
            this.nameTextBox.TabIndex = 0;
            // 
            // okButton
            // 
            this.okButton.Location = new Point(154, 45);
            this.okButton.Name = "okButton";
            this.okButton.Size = new Size(75, 24);
            this.okButton.TabIndex = 1;
            this.okButton.Text = "确定";
            this.okButton.Click += new EventHandler(this.OnOkClick);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new Point(235, 45);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new Size(75, 24);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = "取消";
            // 
            // RuleNameDialog
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(322, 80);
            this.Controls.Add(this.nameLabel);
            this.Controls.Add(this.nameTextBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RuleNameDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "重命名";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void OnOkClick(object sender, EventArgs e)
        {
            string name = nameTextBox.Text.Trim();
            // The unchanged name is accepted; another name must pass the caller's validator.
            if (name.Length == 0 || (name != originalName && nameValidator != null && !nameValidator(name)))
            {
                MessageBox.Show(this, "名称无效或已被使用。", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                nameTextBox.SelectAll();
                nameTextBox.Focus();
                return;
            }
            NewName = name;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
