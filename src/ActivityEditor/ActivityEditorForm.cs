/*
 * A modal dialog for editing a workflow Activity's name and description. SetActivity loads the
 * activity and remembers its name. Description edits go straight to the activity as they are
 * typed. The name is written only when OK passes validation.
 */
using Localization;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Workflow.ComponentModel;

namespace ActivityEditor
{
	internal class ActivityEditorForm : Form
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

		/// <summary>
		/// The name captured by SetActivity, used to tell whether the user changed it.
		/// </summary>
		private string originalName;

		private Activity activity;

		public ActivityEditorForm()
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
			tabControl = new TabControl();
			generalTabPage = new TabPage();
			descriptionTextBox = new TextBox();
			nameTextBox = new TextBox();
			descriptionLabel = new Label();
			nameLabel = new Label();
			okButton = new Button();
			cancelButton = new Button();
			tabControl.SuspendLayout();
			generalTabPage.SuspendLayout();
			base.SuspendLayout();
			tabControl.Controls.Add(generalTabPage);
			tabControl.Location = new Point(12, 13);
			tabControl.Name = ResourceStrings.GetString(11952);
			tabControl.SelectedIndex = 0;
			tabControl.Size = new Size(458, 312);
			tabControl.TabIndex = 0;
			generalTabPage.Controls.Add(descriptionTextBox);
			generalTabPage.Controls.Add(nameTextBox);
			generalTabPage.Controls.Add(descriptionLabel);
			generalTabPage.Controls.Add(nameLabel);
			generalTabPage.Location = new Point(4, 22);
			generalTabPage.Name = ResourceStrings.GetString(11978);
			generalTabPage.Padding = new Padding(3);
			generalTabPage.Size = new Size(450, 286);
			generalTabPage.TabIndex = 0;
			generalTabPage.Text = ResourceStrings.GetString(11998);
			generalTabPage.UseVisualStyleBackColor = true;
			descriptionTextBox.Location = new Point(67, 65);
			descriptionTextBox.Name = ResourceStrings.GetString(12010);
			descriptionTextBox.Size = new Size(376, 21);
			descriptionTextBox.TabIndex = 19;
			descriptionTextBox.TextChanged += new EventHandler(OnDescriptionTextChanged);
			nameTextBox.Location = new Point(67, 24);
			nameTextBox.Name = ResourceStrings.GetString(12040);
			nameTextBox.Size = new Size(376, 21);
			nameTextBox.TabIndex = 17;
			descriptionLabel.AutoSize = true;
			descriptionLabel.Location = new Point(10, 69);
			descriptionLabel.Name = ResourceStrings.GetString(12056);
			descriptionLabel.Size = new Size(59, 12);
			descriptionLabel.TabIndex = 18;
			descriptionLabel.Text = ResourceStrings.GetString(12084);
			descriptionLabel.TextAlign = ContentAlignment.MiddleLeft;
			nameLabel.AutoSize = true;
			nameLabel.Location = new Point(10, 28);
			nameLabel.Name = ResourceStrings.GetString(12102);
			nameLabel.Size = new Size(59, 12);
			nameLabel.TabIndex = 16;
			nameLabel.Text = ResourceStrings.GetString(12124);
			nameLabel.TextAlign = ContentAlignment.MiddleLeft;
			okButton.Location = new Point(292, 331);
			okButton.Name = ResourceStrings.GetString(12142);
			okButton.Size = new Size(75, 24);
			okButton.TabIndex = 1;
			okButton.Text = ResourceStrings.GetString(12156);
			okButton.UseVisualStyleBackColor = true;
			okButton.Click += new EventHandler(OnOkButtonClick);
			cancelButton.DialogResult = DialogResult.Cancel;
			cancelButton.Location = new Point(391, 331);
			cancelButton.Name = ResourceStrings.GetString(12172);
			cancelButton.Size = new Size(75, 24);
			cancelButton.TabIndex = 2;
			cancelButton.Text = ResourceStrings.GetString(12192);
			cancelButton.UseVisualStyleBackColor = true;
			AutoScaleDimensions = new SizeF(6f, 12f);
			AutoScaleMode = AutoScaleMode.Font;
			CancelButton = cancelButton;
			base.ClientSize = new Size(476, 362);
			base.Controls.Add(cancelButton);
			base.Controls.Add(okButton);
			base.Controls.Add(tabControl);
			FormBorderStyle = FormBorderStyle.FixedSingle;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = ResourceStrings.GetString(12208);
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = ResourceStrings.GetString(12244);
			tabControl.ResumeLayout(false);
			generalTabPage.ResumeLayout(false);
			generalTabPage.PerformLayout();
			base.ResumeLayout(false);
		}

		public Activity GetActivity()
		{
			return activity;
		}

		public void SetActivity(Activity value)
		{
			this.activity = value;
			if (value == null)
			{
				return;
			}
			this.originalName = this.GetActivity().Name;
			this.nameTextBox.Text = this.GetActivity().Name;
			this.descriptionTextBox.Text = this.GetActivity().Description;
		}

		public bool HasNameChanged()
		{
			// Trimmed text is compared, so "Step1 " against "Step1" counts as unchanged.
			return this.originalName != this.nameTextBox.Text.Trim();
		}

		private void OnDescriptionTextChanged(object sender, EventArgs e)
		{
			// Needs a non-null activity. Edits apply immediately, so Cancel does not restore them.
			this.GetActivity().Description = this.descriptionTextBox.Text;
		}

		private void OnOkButtonClick(object sender, EventArgs e)
		{
			string text = this.nameTextBox.Text.Trim();
			if (text == string.Empty)
			{
				MessageBox.Show(this, ResourceStrings.GetString(12256), ResourceStrings.GetString(12298), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				this.tabControl.SelectedIndex = 0;
				this.nameTextBox.Focus();
				return;
			}
			// Uniqueness is checked only for a changed name, so an activity can keep its own name
			// without colliding with itself.
			if (this.originalName != text && !Validation.AdvUtil.IsActivityNameUnique(text))
			{
				MessageBox.Show(this, string.Format(ResourceStrings.GetString(12306), text), ResourceStrings.GetString(12362), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				this.tabControl.SelectedIndex = 0;
				this.nameTextBox.SelectAll();
				this.nameTextBox.Focus();
				return;
			}
			GetActivity().Name = text;
			base.DialogResult = DialogResult.OK;
			base.Close();
		}
	}
}
