/*
 * Lists the workflow instances waiting for the signed-in account and lets the user open, view or
 * trace the selected one. A query, run by the query button or at module start, loads the full list
 * into _workflows through IWorkflowService and hands its count to dataPager. The pager's
 * PageChanged handler then cuts _pageWorkflows out of _workflows and binds it straight to dgvList.
 * Selecting a row enables the row action buttons. Opening an instance can remove it from the
 * current page only.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Dialogs;
using ZENSANIA.BPM.Activities;
using ZENSANIA.BPM.BLL;
using ZENSANIA.BPM.Entities;
using ZENSANIA.Data.ORM;
using ZENSANIA.Modularization;
using ZENSANIA.Services;
using ZENSANIA.Windows.UI.Controls;
using Localization;
using SessionAccess;
using Windowing;
using WorkflowDesigner;
using WorkflowSearchUi;

namespace ZENSANIA.BPM.WinUI
{
	/// <summary>
	/// Lists the workflow instances waiting for the signed-in account, filtered by workflow and
	/// date range, and paged through dataPager.
	/// </summary>
	[Module("46AF26D0-D4AA-490A-91EA-15795144F5B2", "待办事宜", "列举当前登录账户需要处理的工作流实例")]
	public class WFToDoList : UserControl
	{
		/// <summary>
		/// 始终和DataPager组件的数据集同步
		/// </summary>
		private IList<WFInstance> _workflows;

		/// <summary>
		/// 界面上DataGridView当前显示的数据集
		/// </summary>
		private IList<WFInstance> _pageWorkflows;

		private IContainer components;
		private BindingSource bsWorkflows;
		private Panel panelGrid;
		private DataPager dataPager;
		private Panel panelPager;
		private Label lblWorkflow;
		private TextBox txtWorkflowName;
		private Panel panelTop;
		private Label lblStartTime;
		private Button btnSelectFlow;
		private DateTimePicker dtpStartTime;
		private DateTimePicker dtbEndTimes;
		private Label lblTo;
		private Button btnClose;
		private Button btnFlowPath;
		private Button btnViewFlow;
		private Button btnQuery;
		private Button btnResendMsg;
		private DataGridView dgvList;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn7;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn8;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn9;

		#region 初始化

		public WFToDoList()
		{
			InitializeComponent();
			// Only the designer columns are shown. The empty list makes the grid start with no
			// rows; later handlers bind dgvList to plain lists instead of bsWorkflows.
			dgvList.AutoGenerateColumns = false;
			dgvList.DataSource = bsWorkflows;
			bsWorkflows.DataSource = new List<WFInstance>();
		}

		/// <summary>
		/// 模块启动时默认查询最近7天的待办
		/// </summary>
		[ModuleStart]
		public void StartEx()
		{
			DateTime today = DateTime.Now.Date;
			// Example: on the 10th the range is the 3rd through the 10th. The query then sends
			// midnight of the 11th as the end.
			dtpStartTime.Value = today.AddDays(-7);
			dtbEndTimes.Value = today;
			// Runs the same path as a user click, so the pager receives a record count.
			btnQuery_Click(btnQuery, new EventArgs());
		}

		#endregion

		#region 获取数据

		/// <summary>
		/// 获取数据
		/// </summary>
		public void GetDataList(string flowID, DateTime startTime, DateTime endTime)
		{
			var service = ServiceContainer.GetService<IWorkflowService>();
			// Replaces the whole result set but leaves the grid and pager alone, so callers must
			// update dataPager themselves, as btnQuery_Click does.
			_workflows = service.GetToDoWorkflows(SessionAccessor.Account.LoginID, flowID, startTime, endTime);
		}

		#endregion

		#region 重写DataPager.PagerChanged事件的处理函数

		private void dataPager_PageChanged(object sender, EventArgs e)
		{
			// Disabled before rebinding; dgvList_SelectionChanged turns them back on if the new
			// page ends up with a selected row.
			btnResendMsg.Enabled = btnViewFlow.Enabled = btnFlowPath.Enabled = false;
			// Example: Skip 20 and Take 10 give items 21 to 30. ToList makes a separate list, so
			// removals in btnResend_Click never touch _workflows.
			dgvList.DataSource = _pageWorkflows = _workflows.Skip(dataPager.Skip).Take(dataPager.Take).ToList();
		}

		#endregion

		#region 重写button查询事件的处理函数

		private void btnQuery_Click(object sender, EventArgs e)
		{
			string flowID = string.Empty;
			// Tag holds the FlowID chosen in btnSelectFlow_Click. With no choice made, flowID
			// stays empty.
			if (txtWorkflowName.Tag != null) flowID = txtWorkflowName.Tag.ToString();
			// Adding one day to the end date passes midnight after it, so the query reaches past
			// the chosen end day.
			GetDataList(flowID, dtpStartTime.Value.Date, dtbEndTimes.Value.Date.AddDays(1));
			//发送项数加载到DataPager中
			dataPager.RecordCount = _workflows.Count();
		}

		#endregion

		#region 关闭模块

		private void btnClose_Click(object sender, EventArgs e)
		{
			Application.Instance.CloseModule();
		}

		#endregion

		#region 选择工作流

		private void btnSelectFlow_Click(object sender, EventArgs e)
		{
			WorkflowSearchForm searchForm = new WorkflowSearchForm();
			// If the dialog is cancelled, the earlier workflow choice and its Tag are kept.
			if (searchForm.ShowDialog(this.ParentForm) == DialogResult.OK)
			{
				txtWorkflowName.Text = searchForm.GetSelectedDefinition().Name;
				// The name is only for display; btnQuery_Click reads the FlowID from Tag.
				txtWorkflowName.Tag = searchForm.GetSelectedDefinition().FlowID;
			}
			searchForm.Dispose();
		}

		#endregion

		#region 选中行变化

		private void dgvList_SelectionChanged(object sender, EventArgs e)
		{
			// MultiSelect is off, so at most one row can be selected and the buttons act on that
			// row.
			btnResendMsg.Enabled = btnViewFlow.Enabled = btnFlowPath.Enabled = dgvList.SelectedRows.Count > 0;
		}

		#endregion

		#region 重写button流转查看事件的处理函数

		private void btnFlowPath_Click(object sender, EventArgs e)
		{
			// CurrentRow is null when the page has no rows.
			if (dgvList.CurrentRow == null) return;
			WFInstance flowID = dgvList.CurrentRow.DataBoundItem as WFInstance;
			MainDialog FrmTaskView = new MainDialog();
			FrmTaskView.InstanceID = flowID.ID;
			FrmTaskView.ShowDialog(this.ParentForm);
			FrmTaskView.Dispose();
		}

		#endregion

		#region 重写button重新发送事件的处理函数

		/// <summary>
		/// 跳转页面
		/// </summary>
		private void btnResend_Click(object sender, EventArgs e)
		{
			if (dgvList.CurrentRow == null) return;
			// OpenInstance is passed true here, unlike the view and flow-path buttons, which open
			// their own dialogs.
			WFInstance instance = dgvList.CurrentRow.DataBoundItem as WFInstance;
			WorkflowHelper.OpenInstance(instance, true);
			// After the item is handled, it is reloaded and dropped from the shown page when the
			// login ID appears in its comma-separated Handlers. Only _pageWorkflows changes, so the
			// item comes back after a page change until the next query.
			if (_pageWorkflows.Contains(instance))
			{
				instance.Refresh();
				var IDS = instance.Handlers.Split(',');
				if (IDS.Where(x => x == SessionAccessor.Account.LoginID).Count() > 0) _pageWorkflows.Remove(instance);
			}
			// The list reference is unchanged after a removal, so the grid is cleared and rebound
			// to make it show the shorter list.
			dgvList.DataSource = null;
			dgvList.DataSource = _pageWorkflows;
		}

		#endregion

		#region 重写button查看事件的处理函数

		private void btnViewFlow_Click(object sender, EventArgs e)
		{
			if (dgvList.CurrentRow == null) return;
			var select = dgvList.CurrentRow.DataBoundItem as WFInstance;
			WorkflowEditorForm editorForm = new WorkflowEditorForm();
			editorForm.InstanceID = select.ID;
			editorForm.ShowDialog(this.ParentForm);
			editorForm.Dispose();
		}

		#endregion

		#region 重写button打开关闭事件的处理函数

		private void dgvList_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			// A double-click takes the same path as btnResendMsg, including the removal from the
			// page.
			btnResend_Click(sender, e);
		}

		#endregion

		#region 释放资源
		/// <summary>
		/// 重写父类dispose方法，当关闭此控件时执行
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			// components owns bsWorkflows, so it is disposed here with the control.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region 组件设计器生成的代码

		private void InitializeComponent()
		{
			this.components = new Container();
			DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle6 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle7 = new DataGridViewCellStyle();
			this.bsWorkflows = new BindingSource(this.components);
			this.panelGrid = new Panel();
			this.dgvList = new DataGridView();
			this.dataPager = new DataPager();
			this.panelPager = new Panel();
			this.lblWorkflow = new Label();
			this.txtWorkflowName = new TextBox();
			this.panelTop = new Panel();
			this.btnResendMsg = new Button();
			this.btnClose = new Button();
			this.btnFlowPath = new Button();
			this.btnViewFlow = new Button();
			this.btnQuery = new Button();
			this.dtpStartTime = new DateTimePicker();
			this.dtbEndTimes = new DateTimePicker();
			this.lblTo = new Label();
			this.lblStartTime = new Label();
			this.btnSelectFlow = new Button();
			this.dataGridViewTextBoxColumn1 = new DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn2 = new DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn3 = new DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn4 = new DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn5 = new DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn6 = new DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn7 = new DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn8 = new DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn9 = new DataGridViewTextBoxColumn();
			((ISupportInitialize)(this.bsWorkflows)).BeginInit();
			this.panelGrid.SuspendLayout();
			((ISupportInitialize)(this.dgvList)).BeginInit();
			this.panelPager.SuspendLayout();
			this.panelTop.SuspendLayout();
			this.SuspendLayout();
			// 
			// bsWorkflows
			// 
			this.bsWorkflows.DataSource = typeof(WFInstance);
			// 
			// panelGrid
			// 
			this.panelGrid.Controls.Add(this.dgvList);
			this.panelGrid.Dock = DockStyle.Fill;
			this.panelGrid.Location = new Point(0, 50);
			this.panelGrid.Name = ResourceStrings.GetString(29106);
			this.panelGrid.Size = new Size(1000, 525);
			this.panelGrid.TabIndex = 0;
			// 
			// dgvList
			// 
			this.dgvList.AutoGenerateColumns = false;
			dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle1.BackColor = SystemColors.Control;
			dataGridViewCellStyle1.Font = new Font(ResourceStrings.GetString(29122), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
			dataGridViewCellStyle1.ForeColor = SystemColors.WindowText;
			dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
			dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
			dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
			this.dgvList.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
			this.dgvList.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dgvList.Columns.AddRange(new DataGridViewColumn[] {
			this.dataGridViewTextBoxColumn1,
			this.dataGridViewTextBoxColumn2,
			this.dataGridViewTextBoxColumn3,
			this.dataGridViewTextBoxColumn4,
			this.dataGridViewTextBoxColumn5,
			this.dataGridViewTextBoxColumn6,
			this.dataGridViewTextBoxColumn7,
			this.dataGridViewTextBoxColumn8,
			this.dataGridViewTextBoxColumn9});
			this.dgvList.DataSource = this.bsWorkflows;
			this.dgvList.Dock = DockStyle.Fill;
			this.dgvList.Location = new Point(0, 0);
			this.dgvList.MultiSelect = false;
			this.dgvList.Name = ResourceStrings.GetString(29130);
			this.dgvList.ReadOnly = true;
			this.dgvList.RowTemplate.Height = 23;
			this.dgvList.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			this.dgvList.Size = new Size(1000, 525);
			this.dgvList.TabIndex = 1;
			this.dgvList.CellDoubleClick += new DataGridViewCellEventHandler(this.dgvList_CellDoubleClick);
			this.dgvList.SelectionChanged += new EventHandler(this.dgvList_SelectionChanged);
			// 
			// dataPager
			// 
			this.dataPager.CurrentPage = 1;
			this.dataPager.Dock = DockStyle.Fill;
			this.dataPager.Location = new Point(0, 0);
			this.dataPager.Name = ResourceStrings.GetString(29160);
			this.dataPager.RecordCount = 0;
			this.dataPager.Size = new Size(1000, 25);
			this.dataPager.TabIndex = 0;
			this.dataPager.PageChanged += new EventHandler(this.dataPager_PageChanged);
			// 
			// panelPager
			// 
			this.panelPager.Controls.Add(this.dataPager);
			this.panelPager.Dock = DockStyle.Bottom;
			this.panelPager.Location = new Point(0, 575);
			this.panelPager.Name = ResourceStrings.GetString(29182);
			this.panelPager.Size = new Size(1000, 25);
			this.panelPager.TabIndex = 1;
			// 
			// lblWorkflow
			// 
			this.lblWorkflow.AutoSize = true;
			this.lblWorkflow.Location = new Point(6, 19);
			this.lblWorkflow.Name = ResourceStrings.GetString(29210);
			this.lblWorkflow.Size = new Size(65, 12);
			this.lblWorkflow.TabIndex = 0;
			this.lblWorkflow.Text = ResourceStrings.GetString(29226);
			this.lblWorkflow.TextAlign = ContentAlignment.MiddleRight;
			// 
			// txtWorkflowName
			// 
			this.txtWorkflowName.Location = new Point(68, 15);
			this.txtWorkflowName.Name = ResourceStrings.GetString(29240);
			this.txtWorkflowName.ReadOnly = true;
			this.txtWorkflowName.Size = new Size(109, 21);
			this.txtWorkflowName.TabIndex = 1;
			// 
			// panelTop
			// 
			this.panelTop.Controls.Add(this.btnResendMsg);
			this.panelTop.Controls.Add(this.btnClose);
			this.panelTop.Controls.Add(this.btnFlowPath);
			this.panelTop.Controls.Add(this.btnViewFlow);
			this.panelTop.Controls.Add(this.btnQuery);
			this.panelTop.Controls.Add(this.dtpStartTime);
			this.panelTop.Controls.Add(this.dtbEndTimes);
			this.panelTop.Controls.Add(this.lblTo);
			this.panelTop.Controls.Add(this.lblStartTime);
			this.panelTop.Controls.Add(this.txtWorkflowName);
			this.panelTop.Controls.Add(this.btnSelectFlow);
			this.panelTop.Controls.Add(this.lblWorkflow);
			this.panelTop.Dock = DockStyle.Top;
			this.panelTop.Location = new Point(0, 0);
			this.panelTop.Name = ResourceStrings.GetString(29256);
			this.panelTop.Size = new Size(1000, 50);
			this.panelTop.TabIndex = 2;
			// 
			// btnResendMsg
			// 
			this.btnResendMsg.Location = new Point(666, 14);
			this.btnResendMsg.Name = ResourceStrings.GetString(29272);
			this.btnResendMsg.Size = new Size(70, 23);
			this.btnResendMsg.TabIndex = 13;
			this.btnResendMsg.Text = ResourceStrings.GetString(29296);
			this.btnResendMsg.UseVisualStyleBackColor = true;
			this.btnResendMsg.Click += new EventHandler(this.btnResend_Click);
			// 
			// btnClose
			// 
			this.btnClose.Location = new Point(885, 14);
			this.btnClose.Name = ResourceStrings.GetString(29308);
			this.btnClose.Size = new Size(70, 23);
			this.btnClose.TabIndex = 12;
			this.btnClose.Text = ResourceStrings.GetString(29328);
			this.btnClose.UseVisualStyleBackColor = true;
			this.btnClose.Click += new EventHandler(this.btnClose_Click);
			// 
			// btnFlowPath
			// 
			this.btnFlowPath.Enabled = false;
			this.btnFlowPath.Location = new Point(812, 14);
			this.btnFlowPath.Name = ResourceStrings.GetString(29336);
			this.btnFlowPath.Size = new Size(70, 23);
			this.btnFlowPath.TabIndex = 10;
			this.btnFlowPath.Text = ResourceStrings.GetString(29360);
			this.btnFlowPath.UseVisualStyleBackColor = true;
			this.btnFlowPath.Click += new EventHandler(this.btnFlowPath_Click);
			// 
			// btnViewFlow
			// 
			this.btnViewFlow.Enabled = false;
			this.btnViewFlow.Location = new Point(739, 14);
			this.btnViewFlow.Name = ResourceStrings.GetString(29372);
			this.btnViewFlow.Size = new Size(70, 23);
			this.btnViewFlow.TabIndex = 9;
			this.btnViewFlow.Text = ResourceStrings.GetString(29392);
			this.btnViewFlow.UseVisualStyleBackColor = true;
			this.btnViewFlow.Click += new EventHandler(this.btnViewFlow_Click);
			// 
			// btnQuery
			// 
			this.btnQuery.Location = new Point(593, 14);
			this.btnQuery.Name = ResourceStrings.GetString(29404);
			this.btnQuery.Size = new Size(70, 23);
			this.btnQuery.TabIndex = 8;
			this.btnQuery.Text = ResourceStrings.GetString(29424);
			this.btnQuery.UseVisualStyleBackColor = true;
			this.btnQuery.Click += new EventHandler(this.btnQuery_Click);
			// 
			// dtpStartTime
			// 
			this.dtpStartTime.Location = new Point(315, 15);
			this.dtpStartTime.Name = ResourceStrings.GetString(29432);
			this.dtpStartTime.Size = new Size(121, 21);
			this.dtpStartTime.TabIndex = 5;
			// 
			// dtbEndTimes
			// 
			this.dtbEndTimes.Location = new Point(463, 15);
			this.dtbEndTimes.Name = ResourceStrings.GetString(29452);
			this.dtbEndTimes.Size = new Size(121, 21);
			this.dtbEndTimes.TabIndex = 7;
			// 
			// lblTo
			// 
			this.lblTo.AutoSize = true;
			this.lblTo.Location = new Point(438, 19);
			this.lblTo.Name = ResourceStrings.GetString(29468);
			this.lblTo.Size = new Size(23, 12);
			this.lblTo.TabIndex = 6;
			this.lblTo.Text = ResourceStrings.GetString(29484);
			this.lblTo.TextAlign = ContentAlignment.MiddleRight;
			// 
			// lblStartTime
			// 
			this.lblStartTime.AutoSize = true;
			this.lblStartTime.Location = new Point(254, 19);
			this.lblStartTime.Name = ResourceStrings.GetString(29494);
			this.lblStartTime.Size = new Size(65, 12);
			this.lblStartTime.TabIndex = 4;
			this.lblStartTime.Text = ResourceStrings.GetString(29510);
			this.lblStartTime.TextAlign = ContentAlignment.MiddleRight;
			// 
			// btnSelectFlow
			// 
			this.btnSelectFlow.Location = new Point(181, 14);
			this.btnSelectFlow.Name = ResourceStrings.GetString(29524);
			this.btnSelectFlow.Size = new Size(65, 23);
			this.btnSelectFlow.TabIndex = 3;
			this.btnSelectFlow.Text = ResourceStrings.GetString(29546);
			this.btnSelectFlow.UseVisualStyleBackColor = true;
			this.btnSelectFlow.Click += new EventHandler(this.btnSelectFlow_Click);
			// 
			// dataGridViewTextBoxColumn1
			// 
			this.dataGridViewTextBoxColumn1.DataPropertyName = ResourceStrings.GetString(29554);
			this.dataGridViewTextBoxColumn1.HeaderText = ResourceStrings.GetString(29574);
			this.dataGridViewTextBoxColumn1.Name = ResourceStrings.GetString(29586);
			this.dataGridViewTextBoxColumn1.ReadOnly = true;
			// 
			// dataGridViewTextBoxColumn2
			// 
			this.dataGridViewTextBoxColumn2.DataPropertyName = ResourceStrings.GetString(29652);
			this.dataGridViewTextBoxColumn2.HeaderText = ResourceStrings.GetString(29670);
			this.dataGridViewTextBoxColumn2.Name = ResourceStrings.GetString(29678);
			this.dataGridViewTextBoxColumn2.ReadOnly = true;
			this.dataGridViewTextBoxColumn2.Width = 600;
			// 
			// dataGridViewTextBoxColumn3
			// 
			this.dataGridViewTextBoxColumn3.DataPropertyName = ResourceStrings.GetString(29746);
			dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleCenter;
			this.dataGridViewTextBoxColumn3.DefaultCellStyle = dataGridViewCellStyle2;
			this.dataGridViewTextBoxColumn3.HeaderText = ResourceStrings.GetString(29774);
			this.dataGridViewTextBoxColumn3.Name = ResourceStrings.GetString(29786);
			this.dataGridViewTextBoxColumn3.ReadOnly = true;
			this.dataGridViewTextBoxColumn3.Width = 90;
			// 
			// dataGridViewTextBoxColumn4
			// 
			this.dataGridViewTextBoxColumn4.DataPropertyName = ResourceStrings.GetString(29864);
			dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleCenter;
			this.dataGridViewTextBoxColumn4.DefaultCellStyle = dataGridViewCellStyle3;
			this.dataGridViewTextBoxColumn4.HeaderText = ResourceStrings.GetString(29896);
			this.dataGridViewTextBoxColumn4.Name = ResourceStrings.GetString(29908);
			this.dataGridViewTextBoxColumn4.ReadOnly = true;
			this.dataGridViewTextBoxColumn4.Width = 80;
			// 
			// dataGridViewTextBoxColumn5
			// 
			this.dataGridViewTextBoxColumn5.DataPropertyName = ResourceStrings.GetString(29982);
			dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleCenter;
			this.dataGridViewTextBoxColumn5.DefaultCellStyle = dataGridViewCellStyle4;
			this.dataGridViewTextBoxColumn5.HeaderText = ResourceStrings.GetString(29998);
			this.dataGridViewTextBoxColumn5.Name = ResourceStrings.GetString(30008);
			this.dataGridViewTextBoxColumn5.ReadOnly = true;
			// 
			// dataGridViewTextBoxColumn6
			// 
			this.dataGridViewTextBoxColumn6.DataPropertyName = ResourceStrings.GetString(30074);
			dataGridViewCellStyle5.Alignment = DataGridViewContentAlignment.MiddleCenter;
			this.dataGridViewTextBoxColumn6.DefaultCellStyle = dataGridViewCellStyle5;
			this.dataGridViewTextBoxColumn6.HeaderText = ResourceStrings.GetString(30092);
			this.dataGridViewTextBoxColumn6.Name = ResourceStrings.GetString(30102);
			this.dataGridViewTextBoxColumn6.ReadOnly = true;
			// 
			// dataGridViewTextBoxColumn7
			// 
			this.dataGridViewTextBoxColumn7.DataPropertyName = ResourceStrings.GetString(30170);
			dataGridViewCellStyle6.Alignment = DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle6.Format = ResourceStrings.GetString(30194);
			dataGridViewCellStyle6.NullValue = null;
			this.dataGridViewTextBoxColumn7.DefaultCellStyle = dataGridViewCellStyle6;
			this.dataGridViewTextBoxColumn7.HeaderText = ResourceStrings.GetString(30200);
			this.dataGridViewTextBoxColumn7.Name = ResourceStrings.GetString(30212);
			this.dataGridViewTextBoxColumn7.ReadOnly = true;
			this.dataGridViewTextBoxColumn7.Width = 125;
			// 
			// dataGridViewTextBoxColumn8
			// 
			this.dataGridViewTextBoxColumn8.DataPropertyName = ResourceStrings.GetString(30286);
			dataGridViewCellStyle7.Alignment = DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle7.Format = ResourceStrings.GetString(30312);
			dataGridViewCellStyle7.NullValue = null;
			this.dataGridViewTextBoxColumn8.DefaultCellStyle = dataGridViewCellStyle7;
			this.dataGridViewTextBoxColumn8.HeaderText = ResourceStrings.GetString(30318);
			this.dataGridViewTextBoxColumn8.Name = ResourceStrings.GetString(30330);
			this.dataGridViewTextBoxColumn8.ReadOnly = true;
			this.dataGridViewTextBoxColumn8.Width = 125;
			// 
			// dataGridViewTextBoxColumn9
			// 
			this.dataGridViewTextBoxColumn9.DataPropertyName = ResourceStrings.GetString(30406);
			this.dataGridViewTextBoxColumn9.HeaderText = ResourceStrings.GetString(30414);
			this.dataGridViewTextBoxColumn9.Name = ResourceStrings.GetString(30426);
			this.dataGridViewTextBoxColumn9.ReadOnly = true;
			this.dataGridViewTextBoxColumn9.Width = 240;
			// 
			// WFToDoList
			// 
			this.AutoScaleDimensions = new SizeF(6F, 12F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.panelGrid);
			this.Controls.Add(this.panelPager);
			this.Controls.Add(this.panelTop);
			this.Name = ResourceStrings.GetString(30484);
			this.Size = new Size(1000, 600);
			((ISupportInitialize)(this.bsWorkflows)).EndInit();
			this.panelGrid.ResumeLayout(false);
			((ISupportInitialize)(this.dgvList)).EndInit();
			this.panelPager.ResumeLayout(false);
			this.panelTop.ResumeLayout(false);
			this.panelTop.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
