using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Workflow.Activities;
using Validation;

namespace DelayActivityEditor
{
	/// <summary>
	/// Edits a DelayActivity's name, description and timeout; call SetActivity before showing.
	/// </summary>
	internal class DelayActivityForm : Form
	{
		private IContainer components;

		private TabControl tabControl;

		private TabPage generalTabPage;

		private Button okButton;

		private Button cancelButton;

		private TextBox descriptionTextBox;

		private TextBox nameTextBox;

		private TextBox timeoutTextBox;

		private Label descriptionLabel;

		private Label nameLabel;

		private Label timeoutLabel;

		private string originalName;

		private DelayActivity activity;

		public DelayActivityForm()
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
			timeoutTextBox = new TextBox();
			descriptionLabel = new Label();
			nameLabel = new Label();
			timeoutLabel = new Label();
			okButton = new Button();
			cancelButton = new Button();
			tabControl.SuspendLayout();
			generalTabPage.SuspendLayout();
			base.SuspendLayout();
			tabControl.Controls.Add(generalTabPage);
			tabControl.Location = new Point(12, 13);
			tabControl.Name = "tabControl";
			tabControl.SelectedIndex = 0;
			tabControl.Size = new Size(458, 312);
			tabControl.TabIndex = 0;
			generalTabPage.Controls.Add(timeoutTextBox);
			generalTabPage.Controls.Add(descriptionTextBox);
			generalTabPage.Controls.Add(nameTextBox);
			generalTabPage.Controls.Add(timeoutLabel);
			generalTabPage.Controls.Add(descriptionLabel);
			generalTabPage.Controls.Add(nameLabel);
			generalTabPage.Location = new Point(4, 22);
			generalTabPage.Name = "generalTabPage";
			generalTabPage.Padding = new Padding(3);
			generalTabPage.Size = new Size(450, 286);
			generalTabPage.TabIndex = 0;
			generalTabPage.Text = "常规";
			generalTabPage.UseVisualStyleBackColor = true;
			nameTextBox.Location = new Point(67, 24);
			nameTextBox.Name = "nameTextBox";
			nameTextBox.Size = new Size(376, 21);
			nameTextBox.TabIndex = 17;
			descriptionTextBox.Location = new Point(67, 65);
			descriptionTextBox.Name = "descriptionTextBox";
			descriptionTextBox.Size = new Size(376, 21);
			descriptionTextBox.TabIndex = 19;
			descriptionTextBox.TextChanged += new EventHandler(OnDescriptionTextChanged);
			timeoutTextBox.Location = new Point(67, 106);
			timeoutTextBox.Name = "timeoutTextBox";
			timeoutTextBox.Size = new Size(150, 21);
			timeoutTextBox.TabIndex = 21;
			nameLabel.AutoSize = true;
			nameLabel.Location = new Point(10, 28);
			nameLabel.Name = "nameLabel";
			nameLabel.Size = new Size(59, 12);
			nameLabel.TabIndex = 16;
			nameLabel.Text = "名称(&N)：";
			nameLabel.TextAlign = ContentAlignment.MiddleLeft;
			descriptionLabel.AutoSize = true;
			descriptionLabel.Location = new Point(10, 69);
			descriptionLabel.Name = "descriptionLabel";
			descriptionLabel.Size = new Size(59, 12);
			descriptionLabel.TabIndex = 18;
			descriptionLabel.Text = "描述(&D)：";
			descriptionLabel.TextAlign = ContentAlignment.MiddleLeft;
			timeoutLabel.AutoSize = true;
			timeoutLabel.Location = new Point(10, 110);
			timeoutLabel.Name = "timeoutLabel";
			timeoutLabel.Size = new Size(59, 12);
			timeoutLabel.TabIndex = 20;
			timeoutLabel.Text = "延时(&T)：";
			timeoutLabel.TextAlign = ContentAlignment.MiddleLeft;
			okButton.Location = new Point(292, 331);
			okButton.Name = "okButton";
			okButton.Size = new Size(75, 24);
			okButton.TabIndex = 1;
			okButton.Text = "确定(&O)";
			okButton.UseVisualStyleBackColor = true;
			okButton.Click += new EventHandler(OnOkButtonClick);
			cancelButton.DialogResult = DialogResult.Cancel;
			cancelButton.Location = new Point(391, 331);
			cancelButton.Name = "cancelButton";
			cancelButton.Size = new Size(75, 24);
			cancelButton.TabIndex = 2;
			cancelButton.Text = "取消(&C)";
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
			base.Name = "DelayActivityForm";
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "延时属性";
			tabControl.ResumeLayout(false);
			generalTabPage.ResumeLayout(false);
			generalTabPage.PerformLayout();
			base.ResumeLayout(false);
		}

		public DelayActivity GetActivity()
		{
			return activity;
		}

		public void SetActivity(DelayActivity value)
		{
			this.activity = value;
			if (value == null)
			{
				return;
			}
			this.originalName = value.Name;
			this.nameTextBox.Text = value.Name;
			this.descriptionTextBox.Text = value.Description;
			this.timeoutTextBox.Text = value.TimeoutDuration.ToString();
		}

		/// <summary>
		/// Whether the trimmed name differs from the name the activity had when it was set.
		/// </summary>
		public bool m6qPWAGT6k()
		{
			return this.originalName != this.nameTextBox.Text.Trim();
		}

		private void OnDescriptionTextChanged(object sender, EventArgs e)
		{
			this.GetActivity().Description = this.descriptionTextBox.Text;
		}

		private void OnOkButtonClick(object sender, EventArgs e)
		{
			string text = AdvUtil.CheckActivityName(this, this.tabControl, this.nameTextBox, this.originalName);
			if (text == null)
				return;
			TimeSpan timeout;
			if (!TimeSpan.TryParse(this.timeoutTextBox.Text.Trim(), out timeout))
			{
				MessageBox.Show(this, "延时格式不正确，例如 1.12:00:00 表示一天半。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				this.tabControl.SelectedIndex = 0;
				this.timeoutTextBox.SelectAll();
				this.timeoutTextBox.Focus();
				return;
			}
			GetActivity().TimeoutDuration = timeout;
			GetActivity().Name = text;
			base.DialogResult = DialogResult.OK;
			base.Close();
		}
	}
}
