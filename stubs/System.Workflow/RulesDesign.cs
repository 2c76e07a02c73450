// Stand-in for the rule dialogs of Windows Workflow Foundation 3 (System.Workflow.Activities.Rules.Design):
// RuleConditionDialog, a text box for the condition whose text becomes the Expression, and RuleNameDialog,
// a text box for a name that the caller's validator must accept. Both share RuleTextDialog's layout.
using System.CodeDom;
using System.Drawing;
using System.Windows.Forms;
using System.Workflow.ComponentModel;

namespace System.Workflow.Activities.Rules.Design
{
    /// <summary>A label, a text box, OK and Cancel; OK closes the dialog only when Accept takes the trimmed text.</summary>
    public abstract class RuleTextDialog : Form
    {
        private readonly string refusal;
        private Label label;
        internal TextBox textBox;
        internal Button okButton;
        private Button cancelButton;

        internal RuleTextDialog(string title, string caption, string refusal)
        {
            InitializeComponent();
            Text = title;
            label.Text = caption;
            this.refusal = refusal;
        }

        internal abstract bool Accept(string text);

        private void InitializeComponent()
        {
            this.label = new Label();
            this.textBox = new TextBox();
            this.okButton = new Button();
            this.cancelButton = new Button();
            this.SuspendLayout();
            // 
            // label
            // 
            this.label.AutoSize = true;
            this.label.Location = new Point(10, 10);
            this.label.Name = "label";
            // 
            // textBox
            // 
            this.textBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.textBox.Location = new Point(12, 30);
            this.textBox.Multiline = true;
            this.textBox.Name = "textBox";
            this.textBox.ScrollBars = ScrollBars.Vertical;
            this.textBox.Size = new Size(440, 180);
            this.textBox.TabIndex = 0;
            // 
            // okButton
            // 
            this.okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.okButton.Location = new Point(296, 220);
            this.okButton.Name = "okButton";
            this.okButton.Size = new Size(75, 24);
            this.okButton.TabIndex = 1;
            this.okButton.Text = "确定";
            this.okButton.Click += new EventHandler(this.OnOkClick);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new Point(377, 220);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new Size(75, 24);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = "取消";
            // 
            // RuleTextDialog
            // 
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(464, 254);
            this.Controls.Add(this.label);
            this.Controls.Add(this.textBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RuleTextDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void OnOkClick(object sender, EventArgs e)
        {
            if (!Accept(textBox.Text.Trim()))
            {
                MessageBox.Show(this, refusal, Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                textBox.SelectAll();
                textBox.Focus();
                return;
            }
            DialogResult = DialogResult.OK;
            Close();
        }
    }

    public sealed class RuleConditionDialog : RuleTextDialog
    {
        private CodeExpression expression;

        /// <summary>
        /// The activity argument goes unused and the text is never parsed: any non-empty text is
        /// kept as a snippet. The WF3 dialog instead parses the condition against the activity's
        /// type into a CodeDom tree and refuses text with errors.
        /// </summary>
        public RuleConditionDialog(Activity activity, CodeExpression expression) : base("条件编辑器", "条件表达式:", "条件不能为空。")
        {
            this.expression = expression;
            if (expression != null) textBox.Text = new RuleExpressionCondition(null, expression).ToString();
        }

        /// <summary>The condition's text as a snippet expression (after OK), or the expression given.</summary>
        public CodeExpression Expression { get { return expression; } }

        internal override bool Accept(string text)
        {
            if (text.Length == 0) return false;
            expression = new CodeSnippetExpression(text);
            return true;
        }
    }

    public sealed class RuleNameDialog : RuleTextDialog
    {
        public delegate bool NameValidator(string name);

        private readonly string originalName;
        private readonly NameValidator nameValidator;

        public RuleNameDialog(IServiceProvider serviceProvider, string name, NameValidator nameValidator) : base("重命名", "名称:", "名称无效或已被使用。")
        {
            originalName = NewName = textBox.Text = name ?? string.Empty;
            this.nameValidator = nameValidator;
            textBox.Multiline = false;
            ClientSize = new Size(464, 90);
            AcceptButton = okButton;
        }

        public string NewName { get; private set; }

        /// <summary>The unchanged name is accepted; another name must pass the caller's validator.</summary>
        internal override bool Accept(string name)
        {
            if (name.Length == 0 || (name != originalName && nameValidator != null && !nameValidator(name))) return false;
            NewName = name;
            return true;
        }
    }
}
