/*
 * Edits a WFDefine taken from the base form's DataEntity and keeps it in step with a
 * MainWorkflowActivity. When the data entity changes, its fields fill the controls and the access
 * list loads for its FlowID. The two module buttons write the chosen module onto the definition
 * straight away, and the OK button checks the inputs, copies the remaining fields, merges access
 * items and closes with OK. Workflow needs to be set before a data entity is assigned, because
 * filling the description raises the handler that writes through Workflow.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ZENSANIA.Data;
using ZENSANIA.Data.ORM;
using ZENSANIA.Objects;
using ZENSANIA.Workflow;
using ZENSANIA.BPM.Activities;
using ZENSANIA.BPM.Entities;
using ZENSANIA.Explorer.WinUI;
using ZENSANIA.Explorer.Entities;
using Localization;
using SessionAccess;
namespace WorkflowDesigner
{
    internal partial class WorkflowDefineForm : ZENSANIA.Windows.UI.Data.Form
    {
        /// <summary>
        /// Stays null until the Workflow setter receives a value.
        /// </summary>
        private MainWorkflowActivity m_Workflow;

        public WorkflowDefineForm()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            this.designerShell.LoadConditions();
            base.OnLoad(e);
        }
        /// <summary>
        /// Yields null when DataEntity is null or not a WFDefine; every other method reads and
        /// writes the definition through this cast.
        /// </summary>
        public WFDefine GetWorkflowDefine()
        {
            return this.DataEntity as WFDefine;
        }
        /// <summary>
        /// A null value is stored but leaves the condition shell and the variable list as they
        /// were; a non-null one becomes the shell's context activity and reloads the variables.
        /// </summary>
        public MainWorkflowActivity Workflow
        {
            get
            {
                return m_Workflow;
            }
            set
            {
                m_Workflow = value;
                if (value != null)
                {
                    this.designerShell.ContextActivity = m_Workflow;
                    this.variableListControl.LoadVariables();
                }
            }
        }
        public bool IsEditLocked()
        {
            return false;
        }
        /// <summary>
        /// Nothing is filled when no WFDefine is attached; otherwise an IsPublish of 1 checks the
        /// box and puts the publisher into the formatted label text, and any other value shows the
        /// plain text.
        /// </summary>
        protected override void OnDataEntityChanged(EventArgs e)
        {
            base.OnDataEntityChanged(e);
            if (this.GetWorkflowDefine() == null)
                return;

            this.txtID.Text = this.GetWorkflowDefine().FlowID;
            this.txtName.Text = this.GetWorkflowDefine().Name;
            this.txtDescription.Text = this.GetWorkflowDefine().Desctiption;
            this.dtpStartTime.Value = this.GetWorkflowDefine().StartTime;
            this.dtpEndTime.Value = this.GetWorkflowDefine().EndTime;
            this.dtpFCTime.Value = this.GetWorkflowDefine().FCTime;
            this.dtpPublishTime.Value = this.GetWorkflowDefine().PublishTime;
            this.txtModule.Text = this.GetWorkflowDefine().Module;
            this.txtDataEntity.Text = this.GetWorkflowDefine().DataType;
            this.chkIsPublish.Checked = this.GetWorkflowDefine().IsPublish == 1;
            if (this.chkIsPublish.Checked)
                this.labFCTime.Text = string.Format(ResourceStrings.GetString(2182), this.GetWorkflowDefine().Publisher);
            else
                this.labFCTime.Text = ResourceStrings.GetString(2200);
            // Access entries are keyed by FlowID, so they load after the ID is known.
            this.wfDefine.LoadAcls(this.GetWorkflowDefine().FlowID);
        }
        /// <summary>
        /// Also fires when OnDataEntityChanged sets the text, not only on user typing.
        /// </summary>
        private void txtDescription_TextChanged(object sender, EventArgs e)
        {
            this.Workflow.Description = this.txtDescription.Text;
        }
        /// <summary>
        /// Sets the business module with mask 1, single selection; the module is reloaded by Guid,
        /// and its type must resolve and carry WorkflowAddInAttribute, otherwise nothing on the
        /// form changes.
        /// </summary>
        private void btnSelectDataEntity_Click(object sender, EventArgs e)
        {
            ModuleSelector ms = new ModuleSelector();
            ms.MultiSelect = false;
            ms.SelectMask = 1;
            ms.WfAddIn = true;
            if (ms.ShowDialog(this) == DialogResult.OK)
            {
                if (ms.Modules.Length > 0)
                {
                    Module m = new Module();
                    m.Guid = ms.Modules[0].Guid;
                    m.Refresh();

                    Type type = ClassProvider.GetType(m.Assembly, m.Type);
                    if (type == null)
                        return;
                    var wa = Attribute.GetCustomAttribute(type, typeof(WorkflowAddInAttribute)) as WorkflowAddInAttribute;
                    if (wa == null)
                        return;

                    this.txtModule.Text = m.Name;
                    this.txtModule.Tag = m;
                    this.GetWorkflowDefine().Module = this.txtModule.Text;
                    // Stored as "Type,Assembly", the same shape as DataType below.
                    this.GetWorkflowDefine().MType = string.Format("{0},{1}", m.Type, m.Assembly);

                    // The attribute's flow name and entity type only fill fields that are still
                    // empty, so user entries are kept.
                    if (this.txtName.Text.Trim().Length == 0)
                    {
                        this.txtName.Text = wa.FlowName;
                        this.GetWorkflowDefine().Name = wa.FlowName;
                    }

                    if (this.txtDataEntity.Text.Length == 0)
                    {
                        this.txtDataEntity.Text = string.Format("{0},{1}", wa.TDataEntity.ToString(), wa.TDataEntity.Assembly.GetName().Name);
                        this.txtDataEntity.Tag = wa.TDataEntity;
                        this.GetWorkflowDefine().DataType = this.txtDataEntity.Text;
                    }

                    // A definition that is already stored keeps its FlowID.
                    if (this.GetWorkflowDefine().Exists)
                        return;

                    // If another stored definition already uses the attribute's FlowID, that id is
                    // not taken over.
                    WFDefine wFDefine = new WFDefine();
                    wFDefine.FlowID = wa.FlowID;
                    wFDefine.Read();
                    if (wFDefine.Exists)
                        return;

                    Guid guid;
                    // The attribute's id is adopted only when it parses as a Guid; for example, a
                    // FlowID of "abc" leaves the current ID untouched.
                    if (Guid.TryParse(wa.FlowID, out guid))
                    {
                        this.GetWorkflowDefine().FlowID = wa.FlowID;
                        this.txtID.Text = wa.FlowID;
                        // Access rights are bound to the FlowID, so they are reloaded for the new one.
                        this.wfDefine.LoadAcls(wa.FlowID);
                    }
                }
            }
        }
        /// <summary>
        /// Sets the WinUI module with mask 4; unlike the business module, there is no attribute
        /// check and no change to name, entity type or FlowID.
        /// </summary>
        private void btnLogic_Click(object sender, EventArgs e)
        {
            ModuleSelector ms = new ModuleSelector();
            ms.MultiSelect = false;
            ms.SelectMask = 4;
            ms.WfAddIn = true;
            if (ms.ShowDialog(this) == DialogResult.OK)
            {
                if (ms.Modules.Length > 0)
                {
                    Module m = new Module();
                    m.Guid = ms.Modules[0].Guid;
                    m.Refresh();

                    this.txtWinModuleName.Text = m.Name;
                    this.txtWinModuleName.Tag = m;
                    this.GetWorkflowDefine().SilverModule = this.txtWinModuleName.Text;
                    this.GetWorkflowDefine().SilverMType = string.Format("{0},{1}", m.Type, m.Assembly);
                }
            }
        }
        /// <summary>
        /// Either the business module or the WinUI module is enough to pass the second check; on
        /// failure, the first tab is shown and focus moves to the offending input.
        /// </summary>
        private void btnPreview_Click(object sender, EventArgs e)
        {
            if (this.txtName.Text.Trim() == string.Empty)
            {
                MessageBox.Show(this, "流程名称不允许为空。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                this.tabControl1.SelectedIndex = 0;
                this.txtName.Focus();
                return;
            }

            if (this.txtModule.Text.Trim() == String.Empty && this.txtWinModuleName.Text.Trim() == string.Empty)
            {
                MessageBox.Show(this, "业务实体模块不允许为空。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                this.tabControl1.SelectedIndex = 0;
                this.btnSelectDataEntity.Focus();
                return;
            }

            this.GetWorkflowDefine().FlowID = this.txtID.Text;
            this.GetWorkflowDefine().Name = this.txtName.Text;
            this.GetWorkflowDefine().Desctiption = this.txtDescription.Text;
            // Only the date part is kept, so a picked 15:30 becomes midnight of that day.
            this.GetWorkflowDefine().StartTime = this.dtpStartTime.Value.Date;
            this.GetWorkflowDefine().EndTime = this.dtpEndTime.Value.Date;
            this.GetWorkflowDefine().FCTime = this.dtpFCTime.Value.Date;
            this.GetWorkflowDefine().PublishTime = this.dtpPublishTime.Value.Date;

            if (this.chkIsPublish.Checked)
            {
                this.GetWorkflowDefine().IsPublish = 1;
                // The publisher is the current session's login when checked and is cleared
                // otherwise.
                this.GetWorkflowDefine().Publisher = SessionAccessor.Account.LoginID;
            }
            else
            {
                this.GetWorkflowDefine().IsPublish = 0;
                this.GetWorkflowDefine().Publisher = string.Empty;
            }

            // Pending access edits are merged before the dialog closes with OK; the caller saves
            // the result.
            this.wfDefine.MergeItemsIntoAcls();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
