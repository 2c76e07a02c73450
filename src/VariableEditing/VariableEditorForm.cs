/*
 * A modal WinForms dialog that creates or edits one workflow Variable through a name box, a type
 * list, a text box, a mapper flag and a read-only expression. A caller may set EditedVariable
 * before showing it to load an existing variable into the controls. The mapper button lets the
 * user pick a column in DataBrowserForm, which fills the type and expression and may fill the
 * name. On OK the trimmed name is checked for emptiness and for clashes with the variable list
 * held by the WorkflowDefinitionEditor singleton. Only then are the control values written back
 * into the variable.
 */
namespace VariableEditing
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Forms;
    using DataBrowser;
    using ZENSANIA.BPM.Activities;
    using Localization;
    using Session;

    /// <summary>
    /// Edits one Variable; EditedVariable is null for a new one and holds the created or edited
    /// variable after OK.
    /// </summary>
    internal class VariableEditorForm : Form
    {
        private IContainer components;
        private TextBox nameTextBox;
        private Label typeLabel;
        private Label nameLabel;
        private TextBox textTextBox;
        private Label textLabel;
        private CheckBox mapperCheckBox;
        private TextBox expressionTextBox;
        private Label expressionLabel;
        private Button mapperButton;
        private Button cancelButton;
        private Button okButton;
        private ComboBox typeComboBox;
        /// <summary>
        /// Null until EditedVariable is given one or OK creates one; OK changes this same object in
        /// place, so an edited variable already in the list is updated without being added again.
        /// </summary>
        private Variable variable;
        private string originalName;

        public VariableEditorForm()
        {
            this.InitializeComponent();
            // The variable types, as full type names like the column types DataBrowserForm gives.
            this.typeComboBox.Items.AddRange(new string[] { typeof(string).FullName, typeof(int).FullName, typeof(long).FullName, typeof(decimal).FullName, typeof(double).FullName, typeof(bool).FullName, typeof(DateTime).FullName, typeof(Guid).FullName });
            // A new variable starts as System.String; EditedVariable later replaces the selection
            // through the combo's Text.
            this.typeComboBox.SelectedIndex = 0;
            // Empty marks a new variable for the OK check until EditedVariable is set.
            this.originalName = string.Empty;
        }

        protected override void Dispose(bool c)
        {
            if (c && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(c);
        }

        /// <summary>
        /// Designer-style layout, with most control names and captions read from ResourceStrings by
        /// number. The cancel button carries DialogResult.Cancel and is the form's CancelButton, so
        /// Esc also closes; the OK button has no DialogResult, so the dialog closes only if
        /// okButton_Click gets through every check.
        /// </summary>
        private void InitializeComponent()
        {
            this.nameTextBox = new System.Windows.Forms.TextBox();
            this.typeLabel = new System.Windows.Forms.Label();
            this.nameLabel = new System.Windows.Forms.Label();
            this.textTextBox = new System.Windows.Forms.TextBox();
            this.textLabel = new System.Windows.Forms.Label();
            this.mapperCheckBox = new System.Windows.Forms.CheckBox();
            this.expressionTextBox = new System.Windows.Forms.TextBox();
            this.expressionLabel = new System.Windows.Forms.Label();
            this.mapperButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.typeComboBox = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            this.nameTextBox.Location = new System.Drawing.Point(91, 13);
            this.nameTextBox.Name = ResourceStrings.GetString(8866);
            this.nameTextBox.Size = new System.Drawing.Size(238, 21);
            this.nameTextBox.TabIndex = 21;
            //
            // lblName
            //
            this.typeLabel.AutoSize = true;
            this.typeLabel.Location = new System.Drawing.Point(10, 51);
            this.typeLabel.Name = "lblName";
            this.typeLabel.Size = new System.Drawing.Size(83, 12);
            this.typeLabel.TabIndex = 22;
            this.typeLabel.Text = "类型(&T)：";
            this.typeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.nameLabel.AutoSize = true;
            this.nameLabel.Location = new System.Drawing.Point(10, 17);
            this.nameLabel.Name = ResourceStrings.GetString(8932);
            this.nameLabel.Size = new System.Drawing.Size(83, 12);
            this.nameLabel.TabIndex = 20;
            this.nameLabel.Text = ResourceStrings.GetString(8954);
            this.nameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.textTextBox.Location = new System.Drawing.Point(90, 81);
            this.textTextBox.Name = ResourceStrings.GetString(8976);
            this.textTextBox.Size = new System.Drawing.Size(238, 21);
            this.textTextBox.TabIndex = 25;
            this.textLabel.AutoSize = true;
            this.textLabel.Location = new System.Drawing.Point(22, 85);
            this.textLabel.Name = ResourceStrings.GetString(8994);
            this.textLabel.Size = new System.Drawing.Size(71, 12);
            this.textLabel.TabIndex = 24;
            this.textLabel.Text = ResourceStrings.GetString(9010);
            this.textLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.mapperCheckBox.AutoSize = true;
            this.mapperCheckBox.Location = new System.Drawing.Point(12, 115);
            this.mapperCheckBox.Name = ResourceStrings.GetString(9030);
            this.mapperCheckBox.Size = new System.Drawing.Size(108, 16);
            this.mapperCheckBox.TabIndex = 26;
            this.mapperCheckBox.Text = ResourceStrings.GetString(9044);
            this.mapperCheckBox.UseVisualStyleBackColor = true;
            this.expressionTextBox.Location = new System.Drawing.Point(91, 144);
            this.expressionTextBox.Name = ResourceStrings.GetString(9062);
            this.expressionTextBox.ReadOnly = true;
            this.expressionTextBox.Size = new System.Drawing.Size(155, 21);
            this.expressionTextBox.TabIndex = 28;
            this.expressionLabel.AutoSize = true;
            this.expressionLabel.Location = new System.Drawing.Point(11, 148);
            this.expressionLabel.Name = ResourceStrings.GetString(9076);
            this.expressionLabel.Size = new System.Drawing.Size(83, 12);
            this.expressionLabel.TabIndex = 27;
            this.expressionLabel.Text = ResourceStrings.GetString(9092);
            this.expressionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.mapperButton.Location = new System.Drawing.Point(253, 142);
            this.mapperButton.Name = ResourceStrings.GetString(9114);
            this.mapperButton.Size = new System.Drawing.Size(75, 24);
            this.mapperButton.TabIndex = 38;
            this.mapperButton.Text = ResourceStrings.GetString(9136);
            this.mapperButton.UseVisualStyleBackColor = true;
            this.mapperButton.Click += new System.EventHandler(this.mapperButton_Click);
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(186, 183);
            this.cancelButton.Name = ResourceStrings.GetString(9150);
            this.cancelButton.Size = new System.Drawing.Size(75, 24);
            this.cancelButton.TabIndex = 40;
            this.cancelButton.Text = ResourceStrings.GetString(9170);
            this.cancelButton.UseVisualStyleBackColor = true;
            this.okButton.Location = new System.Drawing.Point(63, 183);
            this.okButton.Name = ResourceStrings.GetString(9186);
            this.okButton.Size = new System.Drawing.Size(75, 24);
            this.okButton.TabIndex = 39;
            this.okButton.Text = ResourceStrings.GetString(9200);
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            this.typeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.typeComboBox.FormattingEnabled = true;
            this.typeComboBox.Location = new System.Drawing.Point(91, 51);
            this.typeComboBox.Name = ResourceStrings.GetString(9216);
            this.typeComboBox.Size = new System.Drawing.Size(238, 20);
            this.typeComboBox.TabIndex = 41;
            //
            // VariableForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(343, 228);
            this.Controls.Add(this.typeComboBox);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.mapperButton);
            this.Controls.Add(this.expressionTextBox);
            this.Controls.Add(this.expressionLabel);
            this.Controls.Add(this.mapperCheckBox);
            this.Controls.Add(this.textTextBox);
            this.Controls.Add(this.textLabel);
            this.Controls.Add(this.nameTextBox);
            this.Controls.Add(this.typeLabel);
            this.Controls.Add(this.nameLabel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "VariableForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "新增变量";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        // Properties
        public Variable EditedVariable
        {
            get
            {
                return this.variable;
            }
            set
            {
                this.variable = value;
                // Assigning null stores null but leaves the controls and originalName as they
                // were, so the dialog acts as a new-variable form.
                if (value != null)
                {
                    // Kept apart from the text box so okButton_Click can tell an edit from a new
                    // variable and spot a rename.
                    this.originalName = this.variable.Name;
                    this.nameTextBox.Text = this.variable.Name;
                    // On a DropDownList combo, setting Text selects the item with that text.
                    this.typeComboBox.Text = this.variable.VType;
                    this.textTextBox.Text = this.variable.Text;
                    this.mapperCheckBox.Checked = this.variable.IsMapper;
                    this.expressionTextBox.Text = this.variable.Expression;
                }
            }
        }

        #region 界面事件
        /// <summary>
        /// Any result other than OK from the browser leaves every field as it was.
        /// </summary>
        private void mapperButton_Click(object sender, EventArgs e)
        {
            DataBrowserForm form = new DataBrowserForm();
            form.LoadData();
            if (form.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            // Only an empty name is filled from the column caption; a name already typed is kept.
            if (this.nameTextBox.Text.Trim().Length == 0)
            {
                this.nameTextBox.Text = form.SelectedItem().Caption;
            }
            // Picking a column always turns mapping on and sets the expression to the column name.
            // The expression box is read-only, so this is the only way to change it here.
            this.typeComboBox.Text = form.SelectedItem().VType;
            this.mapperCheckBox.Checked = true;
            this.expressionTextBox.Text = form.SelectedItem().Name;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // Reset first so that any validation return below keeps the dialog open; only the
            // final step sets OK.
            this.DialogResult = DialogResult.None;
            string name = this.nameTextBox.Text.Trim();
            if (name.Length == 0)
            {
                MessageBox.Show(this, "请输入变量名称", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                this.nameTextBox.Focus();
                return;
            }
            // An empty original name marks a new variable, so the name must not match any existing
            // one. When editing, the check runs only if the name changed, since an unchanged name
            // would match the variable itself.
            if (this.originalName.Length == 0)
            {
                List<Variable> variables = WorkflowDefinitionEditor.GetInstance().GetVariableDefine().Variables;
                // String equality is ordinal and case-sensitive, so with "Amount" already defined,
                // a new "amount" passes this check.
                if (variables.Where(v => v.Name == name).Count() > 0)
                {
                    MessageBox.Show(this, string.Format("变量 [{0}] 已经存在.", name), "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    this.nameTextBox.Focus();
                    return;
                }
            }
            else if (this.originalName != name)
            {
                // For example, an edited variable "a" renamed to "b" is rejected only if a "b"
                // exists; keeping "a" skips the search.
                List<Variable> variables = WorkflowDefinitionEditor.GetInstance().GetVariableDefine().Variables;
                if (variables.Where(v => v.Name == name).Count() > 0)
                {
                    MessageBox.Show(this, string.Format(ResourceStrings.GetString(9396), name), ResourceStrings.GetString(9428), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    this.nameTextBox.Focus();
                    return;
                }
            }
            // A new variable joins the workflow definition only after every check has passed, so a
            // rejected or cancelled dialog leaves the definition untouched.
            if (this.variable == null)
            {
                this.variable = new Variable();
                // The object is added to the list before its fields are filled, and the list then
                // holds it by reference, so the assignments below are what the definition ends up
                // with.
                WorkflowDefinitionEditor.GetInstance().GetVariableDefine().Variables.Add(this.variable);
            }
            // Only the name is trimmed; the text and expression are stored exactly as shown.
            this.variable.Name = name;
            this.variable.VType = this.typeComboBox.Text;
            this.variable.Text = this.textTextBox.Text;
            this.variable.IsMapper = this.mapperCheckBox.Checked;
            this.variable.Expression = this.expressionTextBox.Text;
            // Set only after all fields are copied back to the variable.
            base.DialogResult = DialogResult.OK;
            // ShowDialog then returns OK, and the caller can read the result from EditedVariable.
            base.Close();
        }

        #endregion
    }
}
