/*
 * Edits the error text of a terminate activity inside the shared activity dialog. The constructor
 * chain creates a multiline text box that the base form lays out. The Activity setter fills the
 * box when ShowActivity accepts the value. StoreFields copies the text back without checks, so
 * storing always succeeds.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Workflow.ComponentModel;
using ActivityEditor;

namespace TerminateActivityEditor
{
	/// <summary>
	/// Edits a TerminateActivity's name, description and error text; set Activity before showing.
	/// </summary>
	internal class TerminateActivityDialog : ActivityDialog<TerminateActivity>
	{
		private readonly TextBox errorTextBox;

		public TerminateActivityDialog() : this(new TextBox { Name = "errorTextBox", Multiline = true, ScrollBars = ScrollBars.Vertical, Size = new Size(376, 100) })
		{
		}

		private TerminateActivityDialog(TextBox errorTextBox) : base("TerminateActivityDialog", "终止属性", 59, "错误(&E)：", errorTextBox)
		{
			this.errorTextBox = errorTextBox;
		}

		public TerminateActivity Activity
		{
			get
			{
				return GetActivity();
			}
			set
			{
				if (ShowActivity(value))
					errorTextBox.Text = value.Error;
			}
		}

		protected override bool StoreFields(string name)
		{
			this.Activity.Error = this.errorTextBox.Text;
			return true;
		}
	}
}
