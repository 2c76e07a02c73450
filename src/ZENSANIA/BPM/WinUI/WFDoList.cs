/*
 * Lists the workflow instances that the logged-in account has handled, in a paged, read-only grid
 * with a query bar above it. StartEx sets a seven-day draft-date range and runs a query.
 * buttonQuery_Click builds the filters, and GetDataList stores the full service result in
 * workflowList. The grid is filled only in dataPager_PageChanged, which shows one slice of that
 * list at a time. The row buttons and double-click open the selected instance by its ID, and
 * printing sends the whole result to the "rptWFTotal" report.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZENSANIA.Report;
using ZENSANIA.BPM.BLL;
using ZENSANIA.BPM.Entities;
using ZENSANIA.Data;
using ZENSANIA.Data.ORM;
using ZENSANIA.Modularization;
using ZENSANIA.Report.Controls;
using ZENSANIA.Services;
using ZENSANIA.Windows;
using ZENSANIA.Windows.UI.Controls;
using Dialogs;
using SessionAccess;
using WorkflowDesigner;
using WorkflowSearchUi;
namespace ZENSANIA.BPM.WinUI
{
	/// <summary>
	/// 已办事宜
	/// </summary>
	[Module("1BC87813-C768-48DF-9F53-6D162FB03CD7", "已办事宜", "列举当前登录账户已处理的工作流实例")]
	public class WFDoList : UserControl
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.BindingSource bindingSource;
		private System.Windows.Forms.Panel panelMain;
		private ZENSANIA.Windows.UI.Controls.DataPager dataPager;
		private System.Windows.Forms.Panel panelPager;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox textWorkflow;
		private System.Windows.Forms.Panel panelQuery;
		private System.Windows.Forms.CheckBox chkComplate;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button btnWorkflow;
		private System.Windows.Forms.DateTimePicker dateDate1;
		private System.Windows.Forms.DateTimePicker dateDate2;
		private System.Windows.Forms.Label labelSplit;
		private System.Windows.Forms.Button buttonClose;
		private System.Windows.Forms.Button buttonPrint;
		private System.Windows.Forms.Button buttonProcess;
		private System.Windows.Forms.Button buttonForm;
		private System.Windows.Forms.Button buttonQuery;
		private System.Windows.Forms.DataGridView dataGridList;
		private System.Windows.Forms.DataGridViewTextBoxColumn chInstanceID;
		private System.Windows.Forms.DataGridViewTextBoxColumn chFlowName;
		private System.Windows.Forms.DataGridViewTextBoxColumn chState;
		private System.Windows.Forms.DataGridViewTextBoxColumn chDrafter;
		private System.Windows.Forms.DataGridViewTextBoxColumn chDraftDate;
		private System.Windows.Forms.DataGridViewTextBoxColumn chDoDate;
		private System.Windows.Forms.DataGridViewTextBoxColumn chOpinion;
		private System.Windows.Forms.DataGridViewTextBoxColumn chLastDealTime;
		private System.Windows.Forms.DataGridViewTextBoxColumn ChProcessID;
		/// <summary>
		/// Full, unpaged result of the last query. Only GetDataList sets it, and the pager and
		/// print handlers read it, so a query must run before either.
		/// </summary>
		private IList<WFInstance> workflowList;

		public WFDoList()
		{
			InitializeComponent();
		}

		#region  组件设计器生成的代码
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary> 
		/// 设计器支持所需的方法 - 不要修改
		/// 使用代码编辑器修改此方法的内容.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 =
				new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 =
				new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 =
				new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 =
				new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 =
				new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 =
				new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 =
				new System.Windows.Forms.DataGridViewCellStyle();
			this.bindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.panelMain = new System.Windows.Forms.Panel();
			this.dataGridList = new System.Windows.Forms.DataGridView();
			this.dataPager = new ZENSANIA.Windows.UI.Controls.DataPager();
			this.panelPager = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.textWorkflow = new System.Windows.Forms.TextBox();
			this.panelQuery = new System.Windows.Forms.Panel();
			this.buttonClose = new System.Windows.Forms.Button();
			this.buttonPrint = new System.Windows.Forms.Button();
			this.buttonProcess = new System.Windows.Forms.Button();
			this.buttonForm = new System.Windows.Forms.Button();
			this.buttonQuery = new System.Windows.Forms.Button();
			this.dateDate1 = new System.Windows.Forms.DateTimePicker();
			this.dateDate2 = new System.Windows.Forms.DateTimePicker();
			this.labelSplit = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.btnWorkflow = new System.Windows.Forms.Button();
			this.chkComplate = new System.Windows.Forms.CheckBox();
			this.chInstanceID = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.chFlowName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.chState = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.chDrafter = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.chDraftDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.chDoDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.chOpinion = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.chLastDealTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ChProcessID = new System.Windows.Forms.DataGridViewTextBoxColumn();
			((System.ComponentModel.ISupportInitialize) (this.bindingSource)).BeginInit();
			this.panelMain.SuspendLayout();
			((System.ComponentModel.ISupportInitialize) (this.dataGridList)).BeginInit();
			this.panelPager.SuspendLayout();
			this.panelQuery.SuspendLayout();
			this.SuspendLayout();
			// 
			// bindingSource
			// 
			this.bindingSource.DataSource = typeof (WFInstance);
			// 
			// panelMain
			// 
			this.panelMain.Controls.Add(this.dataGridList);
			this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelMain.Location = new System.Drawing.Point(0, 65);
			this.panelMain.Name = "panelMain";
			this.panelMain.Size = new System.Drawing.Size(785, 319);
			this.panelMain.TabIndex = 0;
			// 
			// dataGridList
			// 
			this.dataGridList.AutoGenerateColumns = false;
			dataGridViewCellStyle1.Alignment =
				System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle1.Font =
				new System.Drawing.Font(
				    "Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
				    ((byte) (134)));
			dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.dataGridList.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
			this.dataGridList.ColumnHeadersHeightSizeMode =
				System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridList.Columns.AddRange(
				new System.Windows.Forms.DataGridViewColumn[]
					{
						this.chInstanceID, this.chFlowName, this.chState, this.chDrafter, this.chDraftDate,
						this.chDoDate, this.chOpinion, this.chLastDealTime, this.ChProcessID
					});
			this.dataGridList.DataSource = this.bindingSource;
			this.dataGridList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dataGridList.Location = new System.Drawing.Point(0, 0);
			this.dataGridList.MultiSelect = false;
			this.dataGridList.Name = "dataGridList";
			this.dataGridList.ReadOnly = true;
			this.dataGridList.RowTemplate.Height = 23;
			this.dataGridList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dataGridList.Size = new System.Drawing.Size(785, 319);
			this.dataGridList.TabIndex = 1;
			this.dataGridList.CellDoubleClick +=
				new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridList_CellDoubleClick);
			this.dataGridList.SelectionChanged += new System.EventHandler(this.dataGridList_SelectionChanged);
			// 
			// dataPager
			// 
			this.dataPager.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dataPager.Location = new System.Drawing.Point(0, 0);
			this.dataPager.Name = "dataPager";
			this.dataPager.RecordCount = 0;
			this.dataPager.Size = new System.Drawing.Size(785, 25);
			this.dataPager.TabIndex = 0;
			this.dataPager.CurrentPage = 1;
			this.dataPager.PageChanged += new System.EventHandler(this.dataPager_PageChanged);
			// 
			// panelPager
			// 
			this.panelPager.Controls.Add(this.dataPager);
			this.panelPager.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelPager.Location = new System.Drawing.Point(0, 384);
			this.panelPager.Name = "panelPager";
			this.panelPager.Size = new System.Drawing.Size(785, 25);
			this.panelPager.TabIndex = 1;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(11, 12);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(65, 12);
			this.label1.TabIndex = 0;
			this.label1.Text = "工作流名称";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// textWorkflow
			// 
			this.textWorkflow.Location = new System.Drawing.Point(73, 8);
			this.textWorkflow.Name = "textWorkflow";
			this.textWorkflow.ReadOnly = true;
			this.textWorkflow.Size = new System.Drawing.Size(121, 21);
			this.textWorkflow.TabIndex = 1;
			// 
			// panelQuery
			// 
			this.panelQuery.Controls.Add(this.buttonClose);
			this.panelQuery.Controls.Add(this.buttonPrint);
			this.panelQuery.Controls.Add(this.buttonProcess);
			this.panelQuery.Controls.Add(this.buttonForm);
			this.panelQuery.Controls.Add(this.buttonQuery);
			this.panelQuery.Controls.Add(this.dateDate1);
			this.panelQuery.Controls.Add(this.dateDate2);
			this.panelQuery.Controls.Add(this.labelSplit);
			this.panelQuery.Controls.Add(this.label3);
			this.panelQuery.Controls.Add(this.textWorkflow);
			this.panelQuery.Controls.Add(this.btnWorkflow);
			this.panelQuery.Controls.Add(this.chkComplate);
			this.panelQuery.Controls.Add(this.label1);
			this.panelQuery.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelQuery.Location = new System.Drawing.Point(0, 0);
			this.panelQuery.Name = "panelQuery";
			this.panelQuery.Size = new System.Drawing.Size(785, 65);
			this.panelQuery.TabIndex = 2;
			// 
			// buttonClose
			// 
			this.buttonClose.Location = new System.Drawing.Point(693, 23);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new System.Drawing.Size(75, 23);
			this.buttonClose.TabIndex = 12;
			this.buttonClose.Text = "关闭";
			this.buttonClose.UseVisualStyleBackColor = true;
			this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
			// 
			// buttonPrint
			// 
			this.buttonPrint.Location = new System.Drawing.Point(612, 23);
			this.buttonPrint.Name = "buttonPrint";
			this.buttonPrint.Size = new System.Drawing.Size(75, 23);
			this.buttonPrint.TabIndex = 11;
			this.buttonPrint.Text = "打印";
			this.buttonPrint.UseVisualStyleBackColor = true;
			this.buttonPrint.Click += new System.EventHandler(this.buttonPrint_Click);
			// 
			// buttonProcess
			// 
			this.buttonProcess.Enabled = false;
			this.buttonProcess.Location = new System.Drawing.Point(531, 23);
			this.buttonProcess.Name = "buttonProcess";
			this.buttonProcess.Size = new System.Drawing.Size(75, 23);
			this.buttonProcess.TabIndex = 10;
			this.buttonProcess.Text = "处理";
			this.buttonProcess.UseVisualStyleBackColor = true;
			this.buttonProcess.Click += new System.EventHandler(this.buttonProcess_Click);
			// 
			// buttonForm
			// 
			this.buttonForm.Enabled = false;
			this.buttonForm.Location = new System.Drawing.Point(450, 23);
			this.buttonForm.Name = "buttonForm";
			this.buttonForm.Size = new System.Drawing.Size(75, 23);
			this.buttonForm.TabIndex = 9;
			this.buttonForm.Text = "表单";
			this.buttonForm.UseVisualStyleBackColor = true;
			this.buttonForm.Click += new System.EventHandler(this.buttonForm_Click);
			// 
			// buttonQuery
			// 
			this.buttonQuery.Location = new System.Drawing.Point(369, 23);
			this.buttonQuery.Name = "buttonQuery";
			this.buttonQuery.Size = new System.Drawing.Size(75, 23);
			this.buttonQuery.TabIndex = 8;
			this.buttonQuery.Text = "查询";
			this.buttonQuery.UseVisualStyleBackColor = true;
			this.buttonQuery.Click += new System.EventHandler(this.buttonQuery_Click);
			// 
			// dateDate1
			// 
			this.dateDate1.Location = new System.Drawing.Point(73, 36);
			this.dateDate1.Name = "dateDate1";
			this.dateDate1.Size = new System.Drawing.Size(121, 21);
			this.dateDate1.TabIndex = 5;
			// 
			// dateDate2
			// 
			this.dateDate2.Location = new System.Drawing.Point(224, 36);
			this.dateDate2.Name = "dateDate2";
			this.dateDate2.Size = new System.Drawing.Size(121, 21);
			this.dateDate2.TabIndex = 7;
			// 
			// labelSplit
			// 
			this.labelSplit.AutoSize = true;
			this.labelSplit.Location = new System.Drawing.Point(197, 41);
			this.labelSplit.Name = "labelSplit";
			this.labelSplit.Size = new System.Drawing.Size(23, 12);
			this.labelSplit.TabIndex = 6;
			this.labelSplit.Text = "至";
			this.labelSplit.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(11, 40);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(65, 12);
			this.label3.TabIndex = 4;
			this.label3.Text = "起草日期从";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// btnWorkflow
			// 
			this.btnWorkflow.Location = new System.Drawing.Point(200, 8);
			this.btnWorkflow.Name = "btnWorkflow";
			this.btnWorkflow.Size = new System.Drawing.Size(75, 23);
			this.btnWorkflow.TabIndex = 3;
			this.btnWorkflow.Text = "选择";
			this.btnWorkflow.UseVisualStyleBackColor = true;
			this.btnWorkflow.Click += new System.EventHandler(this.btnWorkflow_Click);
			// 
			// chkComplate
			// 
			this.chkComplate.AutoSize = true;
			this.chkComplate.Location = new System.Drawing.Point(285, 13);
			this.chkComplate.Name = "chkComplate";
			this.chkComplate.Size = new System.Drawing.Size(60, 16);
			this.chkComplate.TabIndex = 2;
			this.chkComplate.Text = "已完成";
			this.chkComplate.UseVisualStyleBackColor = true;
			// 
			// chInstanceID
			// 
			this.chInstanceID.DataPropertyName = "ID";
			this.chInstanceID.HeaderText = "实例编号";
			this.chInstanceID.Name = "chInstanceID";
			this.chInstanceID.ReadOnly = true;
			// 
			// chFlowName
			// 
			this.chFlowName.DataPropertyName = "FlowName";
			this.chFlowName.HeaderText = "工作流名称";
			this.chFlowName.Name = "chFlowName";
			this.chFlowName.ReadOnly = true;
			this.chFlowName.Width = 600;
			// 
			// chState
			// 
			this.chState.DataPropertyName = "StateCaption";
			dataGridViewCellStyle2.Alignment =
				System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.chState.DefaultCellStyle = dataGridViewCellStyle2;
			this.chState.HeaderText = "当前活动";
			this.chState.Name = "chState";
			this.chState.ReadOnly = true;
			this.chState.Width = 90;
			// 
			// chDrafter
			// 
			this.chDrafter.DataPropertyName = "Creator";
			dataGridViewCellStyle3.Alignment =
				System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.chDrafter.DefaultCellStyle = dataGridViewCellStyle3;
			this.chDrafter.HeaderText = "起草人";
			this.chDrafter.Name = "chDrafter";
			this.chDrafter.ReadOnly = true;
			this.chDrafter.Width = 80;
			// 
			// chDraftDate
			// 
			this.chDraftDate.DataPropertyName = "CreateTime";
			dataGridViewCellStyle4.Alignment =
				System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.chDraftDate.DefaultCellStyle = dataGridViewCellStyle4;
			this.chDraftDate.HeaderText = "起草日期";
			this.chDraftDate.Name = "chDraftDate";
			this.chDraftDate.ReadOnly = true;
			// 
			// chDoDate
			// 
			this.chDoDate.DataPropertyName = "ProcessTime";
			dataGridViewCellStyle5.Alignment =
				System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.chDoDate.DefaultCellStyle = dataGridViewCellStyle5;
			this.chDoDate.HeaderText = "处理时间";
			this.chDoDate.Name = "chDoDate";
			this.chDoDate.ReadOnly = true;
			// 
			// chOpinion
			// 
			this.chOpinion.DataPropertyName = "Instruction";
			dataGridViewCellStyle6.Alignment =
				System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle6.Format = "yyyy年MM月dd日 HH时mm分ss秒";
			dataGridViewCellStyle6.NullValue = null;
			this.chOpinion.DefaultCellStyle = dataGridViewCellStyle6;
			this.chOpinion.HeaderText = "审批意见";
			this.chOpinion.Name = "chOpinion";
			this.chOpinion.ReadOnly = true;
			this.chOpinion.Width = 125;
			// 
			// chLastDealTime
			// 
			this.chLastDealTime.DataPropertyName = "LastDealTime";
			dataGridViewCellStyle7.Alignment =
				System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle7.Format = "yyyy年MM月dd日 HH时mm分ss秒";
			dataGridViewCellStyle7.NullValue = null;
			this.chLastDealTime.DefaultCellStyle = dataGridViewCellStyle7;
			this.chLastDealTime.HeaderText = "最后处理时间";
			this.chLastDealTime.Name = "chLastDealTime";
			this.chLastDealTime.ReadOnly = true;
			this.chLastDealTime.Width = 125;
			// 
			// ChProcessID
			// 
			this.ChProcessID.DataPropertyName = "ProcessID";
			this.ChProcessID.HeaderText = "Column1";
			this.ChProcessID.Name = "ChProcessID";
			this.ChProcessID.ReadOnly = true;
			this.ChProcessID.Width = 240;
			// 
			// WFDoList
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panelMain);
			this.Controls.Add(this.panelPager);
			this.Controls.Add(this.panelQuery);
			this.Name = "WFDoList";
			this.Size = new System.Drawing.Size(785, 409);
			((System.ComponentModel.ISupportInitialize) (this.bindingSource)).EndInit();
			this.panelMain.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize) (this.dataGridList)).EndInit();
			this.panelPager.ResumeLayout(false);
			this.panelQuery.ResumeLayout(false);
			this.panelQuery.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion
		
		/// <summary>
		/// 模块启动时
		/// </summary>
		[ModuleStart()]
		public void StartEx()
		{
			DateTime date = DateTime.Now;
			// Round-tripping through the short date string drops the time of day, leaving midnight
			// today.
			DateTime tempDate = DateTime.Parse(date.ToShortDateString());
			// Default range is today minus seven days up to today, e.g. day D-7 through day D.
			this.dateDate1.Value = tempDate.AddDays(-7);

			this.dateDate2.Value = tempDate;
			// Runs the first query at once, with the default range and no workflow filter.
			buttonQuery_Click(buttonQuery, new EventArgs());
		}

		/// <summary>
		/// 取得页面的数据源。
		/// </summary>
		public void GetDataList(string flowID, DateTime startTime, DateTime endTime, int isComplate)
		{
			IWorkflowService service = ServiceContainer.GetService<IWorkflowService>();
			this.workflowList =
				service.GetDoWorkflows(SessionAccessor.Account.LoginID, flowID, startTime, endTime,
				                       isComplate);
		}

		private IList<WFInstance> BoundInstances
		{
			get { return this.bindingSource.DataSource as IList<WFInstance>; }
		}

		private void dataPager_PageChanged(object sender, EventArgs e)
		{
			// The grid rows are about to be replaced, so the row buttons are disabled until
			// SelectionChanged sees a selected row again.
			this.buttonProcess.Enabled = this.buttonForm.Enabled = false;
			// The pager's Skip and Take pick the current page. The grid's DataSource is replaced
			// here, not the bindingSource, so BoundInstances does not reflect the shown rows.
			dataGridList.DataSource =
				workflowList.Skip(dataPager.Skip).Take(dataPager.Take).ToList();
		}

		private void buttonQuery_Click(object sender, EventArgs e)
		{
			int state;
			string flowID;
			// Tag holds the FlowID stored by btnWorkflow_Click. With no workflow chosen, an empty
			// string is passed as flowID.
			if (textWorkflow.Tag != null)
			{
				flowID = textWorkflow.Tag.ToString();
			}
			else
			{
				flowID = string.Empty;
			}

			// Passed as isComplate: 1 when the checkbox is ticked, otherwise 0.
			if (chkComplate.Checked)
				state = 1;
			else
				state = 0;

			// Both bounds are midnights: the start of dateDate1's day and the start of the day
			// after dateDate2. This lets the range reach past all of dateDate2's day.
			GetDataList(flowID, DateTime.Parse(dateDate1.Value.ToShortDateString()),
			            DateTime.Parse(dateDate2.Value.AddDays(1).ToShortDateString()), state);

			//分页
			dataPager.RecordCount = workflowList.Count();
		}

		private void buttonPrint_Click(object sender, EventArgs e)
		{
			// The name is set again and the report refreshed before Exists is checked, so a report
			// added since the last print is found.
			Report.Name = "rptWFTotal";
			Report.Refresh();
			if (!Report.Exists)
			{
				MessageBox.Show(string.Format("报表[{0}]不存在,请联系系统管理员", Report.Name), "系统信息", MessageBoxButtons.OK,
				                MessageBoxIcon.Asterisk);
				return;
			}
			PrintForm.Report = Report;
			// Prints every instance from the last query, not just the current page.
			PrintForm.DataObject = workflowList.ToList();
			PrintForm.PrintPreview();
		}

		private void buttonClose_Click(object sender, EventArgs e)
		{
			Application.Instance.CloseModule();
		}

		private ZENSANIA.Explorer.Entities.Report report = null;
		/// <summary>
		/// 与这个列表相关联的报表。
		/// </summary>
		protected ZENSANIA.Explorer.Entities.Report Report
		{
			get
			{
				// Created on first use and then reused for every print.
				if (report == null)
				{
					report = new ZENSANIA.Explorer.Entities.Report()
					               {Name = "rptWFTotal"};
				}
				return report;
			}
		}

		private PrintViewDialog printForm = null;
		/// <summary>
		/// 报表打印窗体。
		/// </summary>
		protected PrintViewDialog PrintForm
		{
			get
			{
				// One preview dialog is created lazily and reused across prints.
				if (printForm == null)
					printForm = new PrintViewDialog();
				return printForm;
			}
		}


		private void btnWorkflow_Click(object sender, EventArgs e)
		{
			WorkflowSearchForm form = new WorkflowSearchForm();
			// The dialog is disposed on both the cancel path and the OK path.
			if (form.ShowDialog(this.ParentForm) != DialogResult.OK)
			{
				form.Dispose();
				return;
			}
			this.textWorkflow.Text = form.GetSelectedDefinition().Name;
			// The chosen FlowID is kept in Tag for buttonQuery_Click; the name is only shown.
			this.textWorkflow.Tag = form.GetSelectedDefinition().FlowID;
			form.Dispose();
		}

		private void dataGridList_SelectionChanged(object sender, EventArgs e)
		{
			// MultiSelect is off, so at most one row can be selected; both buttons follow whether
			// it exists.
			this.buttonProcess.Enabled = this.buttonForm.Enabled = this.dataGridList.SelectedRows.Count > 0;
		}

		private void buttonProcess_Click(object sender, EventArgs e)
		{
			if (dataGridList.CurrentRow == null) return;

			// The bound row object supplies the instance ID passed to the processing dialog.
			WFInstance instance = dataGridList.CurrentRow.DataBoundItem as WFInstance;
			MainDialog frmProcessingForm = new MainDialog();
			frmProcessingForm.InstanceID = instance.ID;

			frmProcessingForm.ShowDialog(this.ParentForm);
			frmProcessingForm.Dispose();
		}

		private void buttonForm_Click(object sender, EventArgs e)
		{
			if (dataGridList.CurrentRow == null) return;

			WFInstance instance = dataGridList.CurrentRow.DataBoundItem as WFInstance;
			WorkflowEditorForm form = new WorkflowEditorForm();

			form.InstanceID = instance.ID;
			form.ShowDialog(this.ParentForm);
			form.Dispose();
		}

		private void dataGridList_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			// Opens the current row's bound instance through the helper; nothing happens when
			// there is no row or no bound WFInstance.
			if (dataGridList.CurrentRow != null)
			{
				WFInstance instance = dataGridList.CurrentRow.DataBoundItem as WFInstance;
				if (instance != null)
					Windowing.WorkflowHelper.OpenInstance(instance, false);
			}
		}
	}
}
