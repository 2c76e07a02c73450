/*
 * Shown modally, the dialog closes as soon as either decision button sets DialogResult. Callers
 * read Comment and WasConfirmed after an OK result.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ApprovalDialogs
{
	/// <summary>
	/// 审批意见：同意或不同意都以 OK 关闭，WasConfirmed 区分两者；取消则为 Cancel。
	/// </summary>
	internal class CommentForm : Form
	{
		/// <summary>
		/// Stays false until approve is pressed, so a reject or a cancel both read as not
		/// confirmed.
		/// </summary>
		private bool confirmed;

		private IContainer components;

		private TextBox commentTextBox;

		private Label promptLabel;

		private Button cancelButton;

		private Button rejectButton;

		private Button approveButton;

		public CommentForm()
		{
			this.InitializeComponent();
		}

		public bool WasConfirmed()
		{
			return this.confirmed;
		}

		public string Comment
		{
			get { return this.commentTextBox.Text; }
		}

		private void ApproveButton_Click(object sender, EventArgs e)
		{
			this.confirmed = true;
			base.DialogResult = DialogResult.OK;
		}

		private void RejectButton_Click(object sender, EventArgs e)
		{
			this.confirmed = false;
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
			this.rejectButton = new Button();
			this.approveButton = new Button();
			this.SuspendLayout();
			this.commentTextBox.TabIndex = 1;
			this.commentTextBox.Location = new Point(12, 33);
			this.commentTextBox.Multiline = true;
			this.commentTextBox.Name = "commentTextBox";
			this.commentTextBox.ScrollBars = ScrollBars.Vertical;
			this.commentTextBox.Size = new Size(321, 109);
			this.promptLabel.AutoSize = true;
			this.promptLabel.Location = new Point(12, 12);
			this.promptLabel.Name = "promptLabel";
			this.promptLabel.Size = new Size(65, 12);
			this.promptLabel.TabIndex = 0;
			this.promptLabel.Text = "审批意见：";
			this.approveButton.Location = new Point(30, 155);
			this.approveButton.Name = "approveButton";
			this.approveButton.Size = new Size(75, 24);
			this.approveButton.TabIndex = 2;
			this.approveButton.Text = "同意(&A)";
			this.approveButton.UseVisualStyleBackColor = true;
			this.approveButton.Click += this.ApproveButton_Click;
			this.rejectButton.Location = new Point(135, 155);
			this.rejectButton.Name = "rejectButton";
			this.rejectButton.Size = new Size(75, 24);
			this.rejectButton.TabIndex = 3;
			this.rejectButton.Text = "不同意(&R)";
			this.rejectButton.UseVisualStyleBackColor = true;
			this.rejectButton.Click += this.RejectButton_Click;
			this.cancelButton.DialogResult = DialogResult.Cancel;
			this.cancelButton.Location = new Point(240, 155);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new Size(75, 24);
			this.cancelButton.TabIndex = 4;
			this.cancelButton.Text = "取消(&C)";
			this.cancelButton.UseVisualStyleBackColor = true;
			this.AutoScaleDimensions = new SizeF(6f, 12f);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new Size(345, 199);
			this.Controls.Add(this.commentTextBox);
			this.Controls.Add(this.promptLabel);
			this.Controls.Add(this.approveButton);
			this.Controls.Add(this.rejectButton);
			this.Controls.Add(this.cancelButton);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CommentForm";
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "审批";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
