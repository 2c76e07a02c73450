using System.Drawing;
using System.Windows.Forms;
using System.Workflow.Activities;
using ActivityEditor;
using Validation;

namespace App.StateEditor
{
	/// <summary>
	/// Edits a SetStateActivity's name, description and target state; call LoadActivity before
	/// showing.
	/// </summary>
	internal class StateEditorDialog : ActivityDialog<SetStateActivity>
	{
		private readonly ComboBox targetComboBox;

		private string originalTarget;

		public StateEditorDialog() : this(new ComboBox { Name = "targetComboBox", DropDownStyle = ComboBoxStyle.DropDownList, FormattingEnabled = true, Size = new Size(364, 20) })
		{
		}

		private StateEditorDialog(ComboBox targetComboBox) : base("StateEditorDialog", "状态转换属性", 71, "目标状态(&S)：", targetComboBox)
		{
			this.targetComboBox = targetComboBox;
		}

		/// <summary>
		/// Shows the activity; the target box offers the state activities of the workflow.
		/// </summary>
		public void LoadActivity(SetStateActivity value)
		{
			if (!ShowActivity(value))
				return;
			this.originalTarget = value.TargetStateName;
			this.targetComboBox.Items.Clear();
			this.targetComboBox.Items.AddRange(AdvUtil.GetStateActivityNames().ToArray());
			this.targetComboBox.SelectedItem = value.TargetStateName;
		}

		/// <summary>
		/// Whether the name or the target state differs from what the activity had when loaded.
		/// </summary>
		public bool HasChanges()
		{
			return HasNameChanged() || this.originalTarget != this.GetTargetStateName();
		}

		private string GetTargetStateName()
		{
			return this.targetComboBox.SelectedItem as string ?? this.originalTarget;
		}

		protected override bool StoreFields(string name)
		{
			GetActivity().TargetStateName = this.GetTargetStateName();
			return true;
		}
	}
}
