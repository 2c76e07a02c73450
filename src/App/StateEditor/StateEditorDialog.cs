using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Workflow.Activities;
using Validation;

namespace App.StateEditor
{
	/// <summary>
	/// Edits a SetStateActivity's name, description and target state; call LoadActivity before
	/// showing.
	/// </summary>
	internal class StateEditorDialog : Form
	{
		private IContainer components;

		private TabControl tabControl;

		private TabPage generalTabPage;

		private Button okButton;

		private Button cancelButton;

		private TextBox descriptionTextBox;

		private TextBox nameTextBox;

		private ComboBox targetComboBox;

		private Label descriptionLabel;

		private Label nameLabel;

		private Label targetLabel;

		private string originalName;

		private string originalTarget;

		private SetStateActivity activity;

		public StateEditorDialog()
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
			targetComboBox = new ComboBox();
			descriptionLabel = new Label();
			nameLabel = new Label();
			targetLabel = new Label();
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
			generalTabPage.Controls.Add(targetComboBox);
			generalTabPage.Controls.Add(descriptionTextBox);
			generalTabPage.Controls.Add(nameTextBox);
			generalTabPage.Controls.Add(targetLabel);
			generalTabPage.Controls.Add(descriptionLabel);
			generalTabPage.Controls.Add(nameLabel);
			generalTabPage.Location = new Point(4, 22);
			generalTabPage.Name = "generalTabPage";
			generalTabPage.Padding = new Padding(3);
			generalTabPage.Size = new Size(450, 286);
			generalTabPage.TabIndex = 0;
			generalTabPage.Text = "常规";
			generalTabPage.UseVisualStyleBackColor = true;
			nameTextBox.Location = new Point(79, 24);
			nameTextBox.Name = "nameTextBox";
			nameTextBox.Size = new Size(364, 21);
			nameTextBox.TabIndex = 17;
			descriptionTextBox.Location = new Point(79, 65);
			descriptionTextBox.Name = "descriptionTextBox";
			descriptionTextBox.Size = new Size(364, 21);
			descriptionTextBox.TabIndex = 19;
			descriptionTextBox.TextChanged += new EventHandler(OnDescriptionTextChanged);
			targetComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			targetComboBox.FormattingEnabled = true;
			targetComboBox.Location = new Point(79, 106);
			targetComboBox.Name = "targetComboBox";
			targetComboBox.Size = new Size(364, 20);
			targetComboBox.TabIndex = 21;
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
			targetLabel.AutoSize = true;
			targetLabel.Location = new Point(10, 110);
			targetLabel.Name = "targetLabel";
			targetLabel.Size = new Size(71, 12);
			targetLabel.TabIndex = 20;
			targetLabel.Text = "目标状态(&S)：";
			targetLabel.TextAlign = ContentAlignment.MiddleLeft;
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
			base.Name = "StateEditorDialog";
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "状态转换属性";
			tabControl.ResumeLayout(false);
			generalTabPage.ResumeLayout(false);
			generalTabPage.PerformLayout();
			base.ResumeLayout(false);
		}

		public SetStateActivity GetActivity()
		{
			return activity;
		}

		/// <summary>
		/// Shows the activity; the target box offers the state activities of the workflow.
		/// </summary>
		public void LoadActivity(SetStateActivity value)
		{
			this.activity = value;
			if (value == null)
			{
				return;
			}
			this.originalName = value.Name;
			this.originalTarget = value.TargetStateName;
			this.nameTextBox.Text = value.Name;
			this.descriptionTextBox.Text = value.Description;
			this.targetComboBox.Items.Clear();
			this.targetComboBox.Items.AddRange(AdvUtil.GetStateActivityNames().ToArray());
			this.targetComboBox.SelectedItem = value.TargetStateName;
		}

		/// <summary>
		/// Whether the name or the target state differs from what the activity had when loaded.
		/// </summary>
		public bool HasChanges()
		{
			return this.originalName != this.nameTextBox.Text.Trim() || this.originalTarget != this.GetTargetStateName();
		}

		private string GetTargetStateName()
		{
			return this.targetComboBox.SelectedItem as string ?? this.originalTarget;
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
			GetActivity().TargetStateName = this.GetTargetStateName();
			GetActivity().Name = text;
			base.DialogResult = DialogResult.OK;
			base.Close();
		}
	}
}
