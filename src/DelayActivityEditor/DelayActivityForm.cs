/*
 * Edits the timeout of a delay activity inside the shared activity dialog. The public constructor
 * creates the timeout text box and passes it through the private constructor to the base form,
 * which lays it out. The field keeps the box so SetActivity can fill it and StoreFields can parse
 * it back into TimeoutDuration.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Workflow.Activities;
using ActivityEditor;

namespace DelayActivityEditor
{
	/// <summary>
	/// Edits a DelayActivity's name, description and timeout; call SetActivity before showing.
	/// </summary>
	internal class DelayActivityForm : ActivityDialog<DelayActivity>
	{
		private readonly TextBox timeoutTextBox;

		public DelayActivityForm() : this(new TextBox { Name = "timeoutTextBox", Size = new Size(150, 21) })
		{
		}

		private DelayActivityForm(TextBox timeoutTextBox) : base("DelayActivityForm", "延时属性", 59, "延时(&T)：", timeoutTextBox)
		{
			this.timeoutTextBox = timeoutTextBox;
		}

		public void SetActivity(DelayActivity value)
		{
			if (ShowActivity(value))
				this.timeoutTextBox.Text = value.TimeoutDuration.ToString();
		}

		protected override bool StoreFields(string name)
		{
			TimeSpan timeout;
			// Input is trimmed before parsing; for example "1.12:00:00" parses as one day and
			// twelve hours.
			if (!TimeSpan.TryParse(this.timeoutTextBox.Text.Trim(), out timeout))
			{
				MessageBox.Show(this, "延时格式不正确，例如 1.12:00:00 表示一天半。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				this.tabControl.SelectedIndex = 0;
				this.timeoutTextBox.SelectAll();
				this.timeoutTextBox.Focus();
				return false;
			}
			GetActivity().TimeoutDuration = timeout;
			return true;
		}
	}
}
