using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Workflow.Activities;
using ZENSANIA.BPM.Entities;
using AclPrivilegeEditor;
using Validation;

namespace Workflow.StateEditor
{
	/// <summary>
	/// Edits a StateActivity and its WFState (the DataEntity): name, description, AddLimit and
	/// the state's access rights. Set DataEntity, then dKW5EH8P0, before showing.
	/// </summary>
	internal class WorkflowStateForm : ZENSANIA.Windows.UI.Data.Form
	{
		private IContainer components;

		private TabControl tabControl;

		private TabPage generalTabPage;

		private TabPage aclTabPage;

		private Button okButton;

		private Button cancelButton;

		private TextBox descriptionTextBox;

		private TextBox nameTextBox;

		private NumericUpDown addLimitUpDown;

		private Label descriptionLabel;

		private Label nameLabel;

		private Label addLimitLabel;

		private AclEditorControl aclEditor;

		private string originalName;

		private StateActivity activity;

		public WorkflowStateForm()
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
			aclTabPage = new TabPage();
			descriptionTextBox = new TextBox();
			nameTextBox = new TextBox();
			addLimitUpDown = new NumericUpDown();
			descriptionLabel = new Label();
			nameLabel = new Label();
			addLimitLabel = new Label();
			aclEditor = new AclEditorControl();
			okButton = new Button();
			cancelButton = new Button();
			tabControl.SuspendLayout();
			generalTabPage.SuspendLayout();
			aclTabPage.SuspendLayout();
			((ISupportInitialize)addLimitUpDown).BeginInit();
			base.SuspendLayout();
			tabControl.Controls.Add(generalTabPage);
			tabControl.Controls.Add(aclTabPage);
			tabControl.Location = new Point(12, 13);
			tabControl.Name = "tabControl";
			tabControl.SelectedIndex = 0;
			tabControl.Size = new Size(458, 312);
			tabControl.TabIndex = 0;
			generalTabPage.Controls.Add(addLimitUpDown);
			generalTabPage.Controls.Add(descriptionTextBox);
			generalTabPage.Controls.Add(nameTextBox);
			generalTabPage.Controls.Add(addLimitLabel);
			generalTabPage.Controls.Add(descriptionLabel);
			generalTabPage.Controls.Add(nameLabel);
			generalTabPage.Location = new Point(4, 22);
			generalTabPage.Name = "generalTabPage";
			generalTabPage.Padding = new Padding(3);
			generalTabPage.Size = new Size(450, 286);
			generalTabPage.TabIndex = 0;
			generalTabPage.Text = "常规";
			generalTabPage.UseVisualStyleBackColor = true;
			aclTabPage.Controls.Add(aclEditor);
			aclTabPage.Location = new Point(4, 22);
			aclTabPage.Name = "aclTabPage";
			aclTabPage.Padding = new Padding(3);
			aclTabPage.Size = new Size(450, 286);
			aclTabPage.TabIndex = 1;
			aclTabPage.Text = "处理权限";
			aclTabPage.UseVisualStyleBackColor = true;
			aclEditor.Dock = DockStyle.Fill;
			aclEditor.Location = new Point(3, 3);
			aclEditor.Name = "aclEditor";
			aclEditor.Size = new Size(444, 280);
			aclEditor.TabIndex = 0;
			nameTextBox.Location = new Point(79, 24);
			nameTextBox.Name = "nameTextBox";
			nameTextBox.Size = new Size(364, 21);
			nameTextBox.TabIndex = 17;
			descriptionTextBox.Location = new Point(79, 65);
			descriptionTextBox.Name = "descriptionTextBox";
			descriptionTextBox.Size = new Size(364, 21);
			descriptionTextBox.TabIndex = 19;
			descriptionTextBox.TextChanged += new EventHandler(OnDescriptionTextChanged);
			addLimitUpDown.Location = new Point(79, 106);
			addLimitUpDown.Maximum = int.MaxValue;
			addLimitUpDown.Name = "addLimitUpDown";
			addLimitUpDown.Size = new Size(120, 21);
			addLimitUpDown.TabIndex = 21;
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
			addLimitLabel.AutoSize = true;
			addLimitLabel.Location = new Point(10, 110);
			addLimitLabel.Name = "addLimitLabel";
			addLimitLabel.Size = new Size(71, 12);
			addLimitLabel.TabIndex = 20;
			addLimitLabel.Text = "新增限制(&L)：";
			addLimitLabel.TextAlign = ContentAlignment.MiddleLeft;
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
			base.Name = "WorkflowStateForm";
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "状态属性";
			tabControl.ResumeLayout(false);
			generalTabPage.ResumeLayout(false);
			generalTabPage.PerformLayout();
			aclTabPage.ResumeLayout(false);
			((ISupportInitialize)addLimitUpDown).EndInit();
			base.ResumeLayout(false);
		}

		public WFState GetState()
		{
			return this.DataEntity as WFState;
		}

		protected override void OnDataEntityChanged(EventArgs e)
		{
			base.OnDataEntityChanged(e);
			if (this.GetState() == null)
				return;
			this.addLimitUpDown.Value = this.GetState().AddLimit;
			// The state's access rights are the ACLs whose PObject is its ID.
			this.aclEditor.LoadAcls(this.GetState().ID);
		}

		public StateActivity GetActivity()
		{
			return activity;
		}

		/// <summary>
		/// Sets the state activity the form edits.
		/// </summary>
		public void dKW5EH8P0(StateActivity value)
		{
			this.activity = value;
			if (value == null)
			{
				return;
			}
			this.originalName = value.Name;
			this.nameTextBox.Text = value.Name;
			this.descriptionTextBox.Text = value.Description;
		}

		/// <summary>
		/// Whether the trimmed name differs from the name the activity had when it was set.
		/// </summary>
		public bool aYjD4tTqK()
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
			// The state is found by its activity's name, so it takes the new name too.
			this.GetState().Name = text;
			this.GetState().AddLimit = (int)this.addLimitUpDown.Value;
			this.aclEditor.MergeItemsIntoAcls();
			GetActivity().Name = text;
			base.DialogResult = DialogResult.OK;
			base.Close();
		}
	}
}
