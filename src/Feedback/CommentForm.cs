/*
 * Shows a fixed-size dialog for typing a multi-line comment. OK sets the acceptance flag and
 * closes the dialog, while Cancel or Escape closes it without setting the flag, so callers check
 * IsAccepted before reading Comment.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Localization;

namespace Feedback
{
	internal class CommentForm : Form
	{
		private bool accepted;

		private IContainer components;

		private TextBox commentTextBox;

		private Label promptLabel;

		private Button cancelButton;

		private Button okButton;

		public CommentForm()
		{
			this.InitializeComponent();
		}

		public bool IsAccepted()
		{
			return this.accepted;
		}

		public string Comment
		{
			get
			{
				return this.commentTextBox.Text;
			}
		}

		private void OkButton_Click(object sender, EventArgs e)
		{
			// The flag stays false on any other close, including the title-bar button, so only OK
			// counts as accepted.
			this.accepted = true;
			base.DialogResult = DialogResult.OK;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.commentTextBox = new TextBox();
			this.promptLabel = new Label();
			this.cancelButton = new Button();
			this.okButton = new Button();
			this.SuspendLayout();
			this.commentTextBox.TabIndex = 1;
			this.commentTextBox.Location = new Point(12, 33);
			this.commentTextBox.Multiline = true;
			this.commentTextBox.Name = ResourceStrings.GetString(15548);
			this.commentTextBox.ScrollBars = ScrollBars.Vertical;
			this.commentTextBox.Size = new Size(321, 109);
			this.promptLabel.AutoSize = true;
			this.promptLabel.Location = new Point(12, 12);
			this.promptLabel.Name = ResourceStrings.GetString(15570);
			this.promptLabel.Size = new Size(65, 12);
			this.promptLabel.TabIndex = 0;
			this.promptLabel.Text = ResourceStrings.GetString(15586);
			this.cancelButton.DialogResult = DialogResult.Cancel;
			this.cancelButton.Location = new Point(185, 155);
			this.cancelButton.Name = ResourceStrings.GetString(15600);
			this.cancelButton.Size = new Size(75, 24);
			this.cancelButton.TabIndex = 4;
			this.cancelButton.Text = ResourceStrings.GetString(15620);
			this.cancelButton.UseVisualStyleBackColor = true;
			this.okButton.Location = new Point(48, 155);
			this.okButton.Name = ResourceStrings.GetString(15636);
			this.okButton.Size = new Size(75, 24);
			this.okButton.TabIndex = 2;
			this.okButton.Text = ResourceStrings.GetString(15656);
			this.okButton.UseVisualStyleBackColor = true;
			this.okButton.Click += this.OkButton_Click;
			this.AutoScaleDimensions = new SizeF(6f, 12f);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new Size(345, 199);
			this.Controls.Add(this.commentTextBox);
			this.Controls.Add(this.promptLabel);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.okButton);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = ResourceStrings.GetString(15672);
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = ResourceStrings.GetString(15700);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
