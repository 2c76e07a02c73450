/*
 * Edits a WhileActivity's name, description and rule condition in a modal dialog. A caller passes
 * the activity to SetEditedActivity, which records its original name and fills the General tab and
 * the condition editor. The description is written back to the activity as it is typed, but the
 * name is written only when OK passes validation. After the dialog closes, HasNameChanged and
 * GetEditedActivity report the result.
 */
namespace WorkflowEditor
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Workflow.Activities.Rules;
    using System.Workflow.Activities;
    using RuleConditionEditor;

    internal class WhileActivityDialog : Form
    {
        private IContainer components;
        private TabControl tabControl;
        private TabPage tabPageGeneral;
        private Button buttonOK;
        private Button buttonCancel;
        private TextBox textBoxDescription;
        private TextBox textBoxName;
        private Label labelDescription;
        private Label labelName;
        private TabPage tabPageCondition;
        private RuleConditionEditorControl ConditionEditControl;
        private string name;
        private WhileActivity whileActivity;

        public WhileActivityDialog()
        {
            this.InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.tabControl = new TabControl();
            this.tabPageGeneral = new TabPage();
            this.textBoxDescription = new TextBox();
            this.textBoxName = new TextBox();
            this.labelDescription = new Label();
            this.labelName = new Label();
            this.tabPageCondition = new TabPage();
            this.ConditionEditControl = new RuleConditionEditorControl();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.tabControl.SuspendLayout();
            this.tabPageGeneral.SuspendLayout();
            this.tabPageCondition.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabPageGeneral);
            this.tabControl.Controls.Add(this.tabPageCondition);
            this.tabControl.Location = new Point(8, 11);
            this.tabControl.Name = Localization.ResourceStrings.GetString(20804);
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new Size(458, 312);
            this.tabControl.TabIndex = 0;
            // 
            // tabPageGeneral
            // 
            this.tabPageGeneral.Controls.Add(this.textBoxDescription);
            this.tabPageGeneral.Controls.Add(this.textBoxName);
            this.tabPageGeneral.Controls.Add(this.labelDescription);
            this.tabPageGeneral.Controls.Add(this.labelName);
            this.tabPageGeneral.Location = new Point(4, 22);
            this.tabPageGeneral.Name = Localization.ResourceStrings.GetString(20830);
            this.tabPageGeneral.Padding = new Padding(3);
            this.tabPageGeneral.Size = new Size(450, 286);
            this.tabPageGeneral.TabIndex = 0;
            this.tabPageGeneral.Text = Localization.ResourceStrings.GetString(20850);
            this.tabPageGeneral.UseVisualStyleBackColor = true;
            // 
            // textBoxDescription
            // 
            this.textBoxDescription.Location = new Point(67, 65);
            this.textBoxDescription.Name = Localization.ResourceStrings.GetString(20862);
            this.textBoxDescription.Size = new Size(376, 21);
            this.textBoxDescription.TabIndex = 19;
            this.textBoxDescription.TextChanged += new EventHandler(this.textBoxDescription_TextChanged);
            // 
            // textBoxName
            // 
            this.textBoxName.Location = new Point(67, 24);
            this.textBoxName.Name = Localization.ResourceStrings.GetString(20892);
            this.textBoxName.Size = new Size(376, 21);
            this.textBoxName.TabIndex = 17;
            // 
            // labelDescription
            // 
            this.labelDescription.AutoSize = true;
            this.labelDescription.Location = new Point(10, 69);
            this.labelDescription.Name = Localization.ResourceStrings.GetString(20908);
            this.labelDescription.Size = new Size(59, 12);
            this.labelDescription.TabIndex = 18;
            this.labelDescription.Text = Localization.ResourceStrings.GetString(20936);
            this.labelDescription.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelName
            // 
            this.labelName.AutoSize = true;
            this.labelName.Location = new Point(10, 28);
            this.labelName.Name = Localization.ResourceStrings.GetString(20954);
            this.labelName.Size = new Size(59, 12);
            this.labelName.TabIndex = 16;
            this.labelName.Text = Localization.ResourceStrings.GetString(20976);
            this.labelName.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // tabPageCondition
            // 
            this.tabPageCondition.Controls.Add(this.ConditionEditControl);
            this.tabPageCondition.Location = new Point(4, 22);
            this.tabPageCondition.Name = Localization.ResourceStrings.GetString(20994);
            this.tabPageCondition.Size = new Size(450, 286);
            this.tabPageCondition.TabIndex = 1;
            this.tabPageCondition.Text = Localization.ResourceStrings.GetString(21014);
            this.tabPageCondition.UseVisualStyleBackColor = true;
            // 
            // ConditionEditControl
            // 
            this.ConditionEditControl.Dock = DockStyle.Fill;
            this.ConditionEditControl.Location = new Point(0, 0);
            this.ConditionEditControl.Name = Localization.ResourceStrings.GetString(21026);
            this.ConditionEditControl.Size = new Size(450, 286);
            this.ConditionEditControl.TabIndex = 0;
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new Point(292, 331);
            this.buttonOK.Name = Localization.ResourceStrings.GetString(21080);
            this.buttonOK.Size = new Size(75, 24);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = Localization.ResourceStrings.GetString(21094);
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(391, 331);
            this.buttonCancel.Name = Localization.ResourceStrings.GetString(21110);
            this.buttonCancel.Size = new Size(75, 24);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = Localization.ResourceStrings.GetString(21130);
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // WhileActivityDialog
            // 
            this.AutoScaleDimensions = new SizeF(6f, 12f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(476, 362);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.tabControl);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = Localization.ResourceStrings.GetString(21146);
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = Localization.ResourceStrings.GetString(21176);
            this.tabControl.ResumeLayout(false);
            this.tabPageGeneral.ResumeLayout(false);
            this.tabPageGeneral.PerformLayout();
            this.tabPageCondition.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        public WhileActivity GetEditedActivity()
        {
            return this.whileActivity;
        }

        public void SetEditedActivity(WhileActivity value)
        {
            // This is assigned before the text boxes are filled because setting
            // textBoxDescription.Text raises TextChanged, and that handler writes through
            // GetEditedActivity.
            this.whileActivity = value;

            if (value != null)
            {
                this.name = this.GetEditedActivity().Name;
                this.textBoxName.Text = this.GetEditedActivity().Name;
                this.textBoxDescription.Text = this.GetEditedActivity().Description;

                this.ConditionEditControl.SetActivity(this.GetEditedActivity());
                // The as cast passes null when the condition is absent or is not a
                // RuleConditionReference.
                this.ConditionEditControl.SetConditionReference(this.whileActivity.Condition as RuleConditionReference);
            }
        }

        public bool HasNameChanged()
        {
            // The text is trimmed as in buttonOK_Click, so added surrounding spaces alone don't
            // count as a rename.
            return (!string.Equals(this.name, this.textBoxName.Text.Trim()));
        }

        #region Event Handler.
        private void textBoxDescription_TextChanged(object sender, EventArgs e)
        {
            // This runs on every text change, so the description stays updated even if the dialog
            // is later cancelled.
            this.GetEditedActivity().Description = this.textBoxDescription.Text;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            string text = string.Empty;
            // Index of the General tab, which is reselected so the name box is visible when
            // validation fails.
            int selectedIndex = 0;
            text = this.textBoxName.Text.Trim();
            if (string.Equals(text, string.Empty))
            {
                MessageBox.Show(this, "Name isn't empty.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.tabControl.SelectedIndex = selectedIndex;
                this.textBoxName.Focus();
                return;
            }
            else if (!string.Equals(this.name, text) && !Validation.AdvUtil.IsActivityNameUnique(text))
            {
                // This is reached only for a changed, non-unique name. For example, with the
                // original name "loop1", the entry " loop1 " trims to "loop1", equals the original
                // and skips the uniqueness lookup.
                MessageBox.Show(this, string.Format("Name '{0}' is existed.", text), "Error", MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.tabControl.SelectedIndex = selectedIndex;
                this.textBoxName.SelectAll();
                this.textBoxName.Focus();
                return;
            }
            else
            {
                // The trimmed name that passed the checks above is stored.
                this.GetEditedActivity().Name = text;
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }
        #endregion
    }
}
