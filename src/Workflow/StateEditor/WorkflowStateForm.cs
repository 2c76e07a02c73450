using System;
using System.Drawing;
using System.Windows.Forms;
using System.Workflow.Activities;
using ZENSANIA.BPM.Entities;
using AclPrivilegeEditor;
using ActivityEditor;

namespace Workflow.StateEditor
{
	/// <summary>
	/// Edits a StateActivity and its WFState (the DataEntity): name, description, AddLimit and
	/// the state's access rights. Set DataEntity, then SetActivity, before showing.
	/// </summary>
	internal class WorkflowStateForm : ActivityDialog<StateActivity>
	{
		private readonly NumericUpDown addLimitUpDown;

		private readonly AclEditorControl aclEditor = new AclEditorControl { Name = "aclEditor", Dock = DockStyle.Fill };

		public WorkflowStateForm() : this(new NumericUpDown { Name = "addLimitUpDown", Maximum = int.MaxValue, Size = new Size(120, 21) })
		{
		}

		private WorkflowStateForm(NumericUpDown addLimitUpDown) : base("WorkflowStateForm", "状态属性", 71, "新增限制(&L)：", addLimitUpDown)
		{
			this.addLimitUpDown = addLimitUpDown;
			TabPage aclTabPage = new TabPage { Name = "aclTabPage", Padding = new Padding(3), TabIndex = 1, Text = "处理权限", UseVisualStyleBackColor = true };
			aclTabPage.Controls.Add(aclEditor);
			tabControl.Controls.Add(aclTabPage);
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

		/// <summary>
		/// Sets the state activity the form edits.
		/// </summary>
		public void SetActivity(StateActivity value)
		{
			ShowActivity(value);
		}

		protected override bool StoreFields(string name)
		{
			// The state is found by its activity's name, so it takes the new name too.
			this.GetState().Name = name;
			this.GetState().AddLimit = (int)this.addLimitUpDown.Value;
			this.aclEditor.MergeItemsIntoAcls();
			return true;
		}
	}
}
