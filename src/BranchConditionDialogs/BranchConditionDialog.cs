/*
 * Edits an if-else branch activity's name, description and rule condition in a two-tab dialog.
 * Setting Branch loads the activity into the controls and remembers its name. Description edits
 * are written straight to the activity, but the name is written only when OK passes validation. A
 * caller sets Branch before showing the dialog, then reads IsRenamed to see whether the trimmed
 * name differs from the loaded one.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Workflow.Activities;
using System.Workflow.ComponentModel;
using System.Workflow.Activities.Rules;
using Localization;
using RuleConditionEditor;
namespace BranchConditionDialogs

{
	internal class BranchConditionDialog : Form

	{

		private IContainer components;

		private TabControl tabControl;

		private TabPage generalTabPage;

		private Button okButton;

		private Button cancelButton;

		private TextBox descriptionTextBox;

		private TextBox nameTextBox;

		private Label descriptionLabel;

		private Label nameLabel;

		private TabPage conditionTabPage;

		private RuleConditionEditorControl ruleConditionEditor;

		private string originalName;

		private IfElseBranchActivity branch;

		public BranchConditionDialog()
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)

		{

			if (disposing && components != null)

			{

				components.Dispose();

			}

			base.Dispose(disposing);

		}

		private void InitializeComponent()

		{


			this.tabControl = new TabControl();
			this.generalTabPage = new TabPage();
			this.descriptionTextBox = new TextBox();
			this.nameTextBox = new TextBox();
			this.descriptionLabel = new Label();
			this.nameLabel = new Label();
			this.conditionTabPage = new TabPage();
			this.ruleConditionEditor = new RuleConditionEditorControl();
			this.okButton = new Button();
			this.cancelButton = new Button();
			this.tabControl.SuspendLayout();
			this.generalTabPage.SuspendLayout();
			this.conditionTabPage.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl
			// 
			this.tabControl.Controls.Add(this.generalTabPage);
			this.tabControl.Controls.Add(this.conditionTabPage);
			this.tabControl.Location = new System.Drawing.Point(8, 11);
			this.tabControl.Name = ResourceStrings.GetString(1654);
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new System.Drawing.Size(458, 312);
			this.tabControl.TabIndex = 0;
			// 
			// generalTabPage
			// 
			this.generalTabPage.Controls.Add(this.descriptionTextBox);
			this.generalTabPage.Controls.Add(this.nameTextBox);
			this.generalTabPage.Controls.Add(this.descriptionLabel);
			this.generalTabPage.Controls.Add(this.nameLabel);
			this.generalTabPage.Location = new System.Drawing.Point(4, 22);
			this.generalTabPage.Name = ResourceStrings.GetString(1680);
			this.generalTabPage.Padding = new System.Windows.Forms.Padding(3);
			this.generalTabPage.Size = new System.Drawing.Size(450, 286);
			this.generalTabPage.TabIndex = 0;
			this.generalTabPage.Text = ResourceStrings.GetString(1700);
			this.generalTabPage.UseVisualStyleBackColor = true;
			// 
			// descriptionTextBox
			// 
			this.descriptionTextBox.Location = new System.Drawing.Point(67, 65);
			this.descriptionTextBox.Name = ResourceStrings.GetString(1712);
			this.descriptionTextBox.Size = new System.Drawing.Size(376, 21);
			this.descriptionTextBox.TabIndex = 19;
			this.descriptionTextBox.TextChanged += new System.EventHandler(descriptionTextBox_TextChanged);
			// 
			// nameTextBox
			// 
			this.nameTextBox.Location = new System.Drawing.Point(67, 24);
			this.nameTextBox.Name = ResourceStrings.GetString(1742);
			this.nameTextBox.Size = new System.Drawing.Size(376, 21);
			this.nameTextBox.TabIndex = 17;
			// 
			// descriptionLabel
			// 
			this.descriptionLabel.AutoSize = true;
			this.descriptionLabel.Location = new System.Drawing.Point(10, 69);
			this.descriptionLabel.Name = ResourceStrings.GetString(1758);
			this.descriptionLabel.Size = new System.Drawing.Size(59, 12);
			this.descriptionLabel.TabIndex = 18;
			this.descriptionLabel.Text = ResourceStrings.GetString(1786);
			this.descriptionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// nameLabel
			// 
			this.nameLabel.AutoSize = true;
			this.nameLabel.Location = new System.Drawing.Point(10, 28);
			this.nameLabel.Name = ResourceStrings.GetString(1804);
			this.nameLabel.Size = new System.Drawing.Size(59, 12);
			this.nameLabel.TabIndex = 16;
			this.nameLabel.Text = ResourceStrings.GetString(1826);
			this.nameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// conditionTabPage
			// 
			this.conditionTabPage.Controls.Add(this.ruleConditionEditor);
			this.conditionTabPage.Location = new System.Drawing.Point(4, 22);
			this.conditionTabPage.Name = ResourceStrings.GetString(1844);
			this.conditionTabPage.Size = new System.Drawing.Size(450, 286);
			this.conditionTabPage.TabIndex = 1;
			this.conditionTabPage.Text = ResourceStrings.GetString(1864);
			this.conditionTabPage.UseVisualStyleBackColor = true;
			// 
			// ruleConditionEditor
			// 
			this.ruleConditionEditor.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ruleConditionEditor.Location = new System.Drawing.Point(0, 0);
			this.ruleConditionEditor.Name = ResourceStrings.GetString(1942);
			this.ruleConditionEditor.Size = new System.Drawing.Size(450, 286);
			this.ruleConditionEditor.TabIndex = 0;
			// 
			// okButton
			// 
			this.okButton.Location = new System.Drawing.Point(292, 331);
			this.okButton.Name = ResourceStrings.GetString(1876);
			this.okButton.Size = new System.Drawing.Size(75, 24);
			this.okButton.TabIndex = 1;
			this.okButton.Text = ResourceStrings.GetString(1890);
			this.okButton.UseVisualStyleBackColor = true;
			this.okButton.Click += new System.EventHandler(okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(391, 331);
			this.cancelButton.Name = ResourceStrings.GetString(1906);
			this.cancelButton.Size = new System.Drawing.Size(75, 24);
			this.cancelButton.TabIndex = 2;
			this.cancelButton.Text = ResourceStrings.GetString(1926);
			this.cancelButton.UseVisualStyleBackColor = true;
			// 
			// BranchConditionDialog
			// 
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.tabControl);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(476, 362);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = ResourceStrings.GetString(1996);
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = ResourceStrings.GetString(2040);
			this.tabControl.ResumeLayout(false);
			this.generalTabPage.ResumeLayout(false);
			this.generalTabPage.PerformLayout();
			this.conditionTabPage.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		public IfElseBranchActivity Branch

		{

			get

			{

				return branch;

			}

			set

			{

				// The field is set before the text boxes are filled, because assigning the
				// description raises TextChanged, and that handler writes back through Branch.
				branch = value;

				if (value == null)

				{

					return;

				}

				originalName = Branch.Name;

				nameTextBox.Text = Branch.Name;

				descriptionTextBox.Text = Branch.Description;

				ruleConditionEditor.SetActivity(Branch);

				// A condition that is not a RuleConditionReference reaches the editor as null.
				ruleConditionEditor.SetConditionReference(branch.Condition as RuleConditionReference);

			}

		}

		public bool IsRenamed

		{

			get

			{

				return originalName != nameTextBox.Text.Trim();

			}

		}

		private void descriptionTextBox_TextChanged(object sender, EventArgs e)

		{

			// This runs on every change, so the new description stays on the activity even if the
			// dialog is cancelled.
			Branch.Description = descriptionTextBox.Text;

		}

		private void okButton_Click(object sender, EventArgs e)

		{

			string text = nameTextBox.Text.Trim();

			if (text == string.Empty)

			{

				MessageBox.Show(this, ResourceStrings.GetString(2056), ResourceStrings.GetString(2098), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

				tabControl.SelectedIndex = 0;

				nameTextBox.Focus();

				return;

			}

			// A trimmed name equal to the loaded one skips the uniqueness check, so a name of " a
			// " over an original "a" passes.
			if (originalName != text && !Validation.AdvUtil.IsActivityNameUnique(text))

			{

				MessageBox.Show(this, string.Format(ResourceStrings.GetString(2106), text), ResourceStrings.GetString(2162), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

				tabControl.SelectedIndex = 0;

				nameTextBox.SelectAll();

				nameTextBox.Focus();

				return;

			}

			Branch.Name = text;

			this.DialogResult = System.Windows.Forms.DialogResult.OK;

			Close();

		}

	}

}
