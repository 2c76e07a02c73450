/*
 * Lists the workflow instances created by the logged-in account, filtered by flow, a creation-date
 * range and completion state, and shows them one page at a time. StartEx sets a seven-day range
 * and runs the search. btnFind_Click builds the shared _query through GetDataList and gives its
 * count to the pager. The pager's PageChanged handler pages that same query into the grid.
 * Printing and paging both read _query, so a search must run first. Grid selection turns the view
 * and restore buttons on, and these open the selected instance in a dialog.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using ZENSANIA.BPM.Entities;
using ZENSANIA.Data.ORM;
using ZENSANIA.Data.Linq;
using ZENSANIA.Explorer;
using ZENSANIA.Explorer.Entities;
using ZENSANIA.Modularization;
using Dialogs;
using Windowing;
using WorkflowDesigner;
using WorkflowSearchUi;
using SessionAccess;

namespace ZENSANIA.BPM.WinUI
{
    /// <summary>
    /// 我的申请
    /// </summary>
    [Module("C2A6E8E5-CE06-43A3-A9D9-3641A0CF034B", "我的申请", "列举监控当前账户发现的工作流请求")]
    public partial class WFMyApplyList : UserControl
    {
        private ZENSANIA.Report.Controls.PrintViewDialog m_PrintForm;

        private ZENSANIA.Explorer.Entities.Report m_Report;

        private IQueryable<WFInstance> _query;

        public WFMyApplyList()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 当前账户自己发起的流程实例：指定流程（为空则全部）、创建于[startTime, endTime)、state 1 已完成 / 0 进行中。
        /// </summary>
        public void GetDataList(string flowID, DateTime startTime, DateTime endTime, int state)
        {
            // loginID and complete are captured by the query, so paging and printing reuse these
            // values until the next search rebuilds it.
            string loginID = SessionAccessor.Account.LoginID;
            bool complete = state == 1;
            // The query is deferred and runs against the data source only on Count, on the paged
            // ToList, or when printing.
            _query = from o in new DataEntityQuery<WFInstance>()
                     where o.Creator == loginID
                           && (string.IsNullOrEmpty(flowID) || o.FlowID == flowID)
                           && o.CreateTime >= startTime && o.CreateTime < endTime
                           && o.IsComplete == complete
                     select o;
        }

        protected ZENSANIA.Explorer.Entities.Report Report
        {
            get
            {
                // Created on first use and kept, so later prints reuse the same report object.
                if (m_Report == null)
                {
                    m_Report = new ZENSANIA.Explorer.Entities.Report();
                    m_Report.Name = string.Empty;
                }
                return m_Report;
            }
        }

        protected ZENSANIA.Report.Controls.PrintViewDialog PrintForm
        {
            get
            {
                if (m_PrintForm == null)
                {
                    m_PrintForm = new ZENSANIA.Report.Controls.PrintViewDialog();
                }

                return m_PrintForm;
            }
        }

        [ModuleStart]
        public void StartEx()
        {
            DateTime currentTime = new DateTime();
            DateTime inputTime;
            inputTime = DateTime.Now;
            // Formatting as a short date and parsing it back drops the time of day. At 14:30 on
            // day D this gives D 00:00, so the range starts at D-7 00:00.
            currentTime = DateTime.Parse(inputTime.ToShortDateString());
            DTime1.Value = currentTime.AddDays(-7);
            DTime2.Value = currentTime;
            // Calls the search handler directly so the list is filled as soon as the module
            // starts.
            this.btnFind_Click(this.btnFind, new EventArgs());
        }

        private IList<WFInstance> WFInstances
        {
            get
            {
                return entityBindingSource.DataSource as IList<WFInstance>;
            }
        }

        private void dataPager1_PageChanged(object sender, EventArgs e)
        {
            IQueryable<WFInstance> data;

            // The grid rows are about to be replaced, so both buttons stay off until
            // Browser_SelectionChanged sees a new selection.
            this.btnView.Enabled = this.btnOpen.Enabled = false;

            // The pager supplies the offset and page size. Only this slice is loaded into the
            // grid.
            data = _query.Skip(dataPager1.Skip).Take(dataPager1.Take);
            Browser.DataSource = data.ToList();
        }

        private void btnFind_Click(object sender, EventArgs e)
        {
            int state = 0;
            string flowID = string.Empty;
            // A checked box maps to state 1, which GetDataList turns into IsComplete == true.
            if (this.dFinish.Checked)
                state = 1;
            // The Tag holds the FlowID stored by btnFlowModel_Click. While it is null, flowID
            // stays empty and all flows match.
            if (this.textFlow.Tag != null)
                flowID = this.textFlow.Tag.ToString();
            // The end bound is the day after DTime2 at midnight, and GetDataList treats it as
            // exclusive. A range of D-7 to D therefore covers CreateTime from D-7 00:00 up to D+1
            // 00:00, which includes all of day D.
            this.GetDataList(flowID, DateTime.Parse(this.DTime1.Value.ToShortDateString()), DateTime.Parse(this.DTime2.Value.AddDays(1).ToShortDateString()), state);
            this.dataPager1.RecordCount = _query.Count();
        }

        private void btnFlowModel_Click(object sender, EventArgs e)
        {
            WorkflowSearchForm f = new WorkflowSearchForm();
            // The filter changes only on OK. Cancelling keeps the previously chosen flow.
            if (f.ShowDialog(this.ParentForm) == DialogResult.OK)
            {
                this.textFlow.Text = f.GetSelectedDefinition().Name;
                this.textFlow.Tag = f.GetSelectedDefinition().FlowID;
            }
            f.Dispose();
        }

        private void btnView_Click(object sender, EventArgs e)
        {
            if (this.Browser.CurrentRow != null)
            {
                var instance = this.Browser.CurrentRow.DataBoundItem as WFInstance;
                var editorForm = new WorkflowEditorForm();
                editorForm.InstanceID = instance.ID;
                editorForm.ShowDialog(this.ParentForm);
                editorForm.Dispose();
            }
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            this.Report.Name = string.Empty;
            this.Report.Refresh();

            if (!this.Report.Exists)
            {
                MessageBox.Show("名称为“" + this.Report.Name + "”的报表不存在。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            this.PrintForm.Report = this.Report;
            // Sends the full query result to the preview, not only the current page.
            this.PrintForm.DataObject = this._query.ToList();
            this.PrintForm.PrintPreview();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Application.Instance.CloseModule();
        }

        private void Browser_SelectionChanged(object sender, EventArgs e)
        {
            // MultiSelect is off, so at most one row can be selected here.
            this.btnOpen.Enabled = this.Browser.SelectedRows.Count > 0;
            this.btnView.Enabled = this.Browser.SelectedRows.Count > 0;
        }

        private void btnOpen_Click(object sender, EventArgs e)
        {
            if (this.Browser.CurrentRow != null)
            {
                var instance = this.Browser.CurrentRow.DataBoundItem as WFInstance;
                // Opens the selected instance by ID in a modal dialog and disposes the dialog once
                // it closes.
                var repariForm = new MainDialog();
                repariForm.InstanceID = instance.ID;
                repariForm.ShowDialog(this.ParentForm);
                repariForm.Dispose();
            }
        }

        private void Browser_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (this.Browser.CurrentRow != null)
            {
                var instance = this.Browser.CurrentRow.DataBoundItem as WFInstance;
                // The bound item is checked for null before the instance is passed on to
                // WorkflowHelper.
                if (instance != null)
                {
                    WorkflowHelper.OpenInstance(instance, false);
                }
            }
        }
    }
}
