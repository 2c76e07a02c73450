/*
 * Lists workflow definitions in a paged grid, with toolbar actions to query, create, edit, delete,
 * publish, print and close. The query handler builds a filtered, deferred query, keeps it in query
 * and gives its row count to the pager. The page handler takes one page of that query into defines
 * and binds the grid to it. Create, edit and delete change defines in place and rebind, without
 * querying again. The grid's selection handler decides which of Edit, Delete and Publish are
 * enabled. Paging and printing both read query, so the query handler has to run first, which
 * StartEx does when the module starts.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using System.Linq.Expressions;
using ZENSANIA.Services;
using ZENSANIA.Explorer;
using ZENSANIA.Data;
using ZENSANIA.Data.ORM;
using ZENSANIA.Data.Linq;
using ZENSANIA.Modularization;
using ZENSANIA.Explorer.Entities;
using ZENSANIA.Report.Controls;
using ZENSANIA.BPM.BLL;
using ZENSANIA.BPM.Entities;
using SessionAccess;

namespace ZENSANIA.BPM.WinUI
{
    [Module("400a78f2-6ddd-4c91-904d-3102f5ad7d8c", "流程定义", "管理系统中的所有工作流定义")]
    public class WFDefineList : UserControl
    {
        private IContainer components;
        private DataGridView gridView;
        private BindingSource bindingSource;
        private Panel panelGrid;
        private ZENSANIA.Windows.UI.Controls.DataPager dataPager;
        private Panel panelForPager;
        private Label labelName;
        private TextBox textName;
        private Panel panelQuery;
        private ToolStripButton toolBtnCreate;
        private ToolStripSeparator toolSeparator1;
        private ToolStripButton toolBtnEdit;
        private ToolStripSeparator toolSeparator2;
        private ToolStripButton toolBtnDelete;
        private ToolStripSeparator toolSeparator4;
        private ToolStripButton toolBtnQuery;
        private ToolStripSeparator toolSeparator5;
        private ToolStripButton toolBtnPrint;
        private ToolStripSeparator toolSeparator6;
        private ToolStripButton toolBtnClose;
        private ToolStripSeparator toolSeparator7;
        private ToolStrip toolStrip;
        private Panel panelToolbar;
        private RadioButton rbValid;
        private RadioButton rbInvalid;
        private ToolStripSeparator toolSeparator3;
        private ToolStripButton toolBtnPublish;
        private DataGridViewTextBoxColumn colFlowId;
        private DataGridViewTextBoxColumn colName;
        private DataGridViewTextBoxColumn colDescription;
        private DataGridViewTextBoxColumn colState;
        private DataGridViewTextBoxColumn colLastModifyTime;
        private DataGridViewTextBoxColumn colPublishTime;
        private DataGridViewTextBoxColumn colPublisher;
        private DataGridViewTextBoxColumn colStartingClass;
        private DataGridViewTextBoxColumn colIsOmissible;
        private DataGridViewTextBoxColumn colStartTime;
        private DataGridViewTextBoxColumn colVersion;
        private DataGridViewTextBoxColumn colModule;
        private DataGridViewTextBoxColumn colModuleType;
        private DataGridViewTextBoxColumn colCreator;
        /// <summary>
        /// Deferred filter built by toolBtnQuery_Click. It is null until that handler runs, and
        /// both the pager and the print button depend on it.
        /// </summary>
        private IQueryable<WFDefine> query;
        /// <summary>
        /// The page currently bound to the grid. Create, edit and delete change this list directly,
        /// so the database is not read again for those actions.
        /// </summary>
        private IList<WFDefine> defines;
        private ZENSANIA.Explorer.Entities.Report report;
        private PrintViewDialog printForm;

        public WFDefineList()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                    this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region 控件的创建
        /// <summary>
        /// Controls are added with the grid panel first and the toolbar last, because docking is
        /// laid out from the last control added. That puts the toolbar at the top, the query panel
        /// under it, the pager at the bottom and the grid in the space left.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();

            #region 控件的创建
            var dataGridViewCellStyle1 = new DataGridViewCellStyle();
            var resources = new ComponentResourceManager(typeof(WFDefineList));
            var dataGridViewCellStyle2 = new DataGridViewCellStyle();
            var dataGridViewCellStyle3 = new DataGridViewCellStyle();
            var dataGridViewCellStyle4 = new DataGridViewCellStyle();
            var dataGridViewCellStyle5 = new DataGridViewCellStyle();
            var dataGridViewCellStyle6 = new DataGridViewCellStyle();
            var dataGridViewCellStyle7 = new DataGridViewCellStyle();
            var dataGridViewCellStyle8 = new DataGridViewCellStyle();
            var dataGridViewCellStyle9 = new DataGridViewCellStyle();
            var dataGridViewCellStyle10 = new DataGridViewCellStyle();
            var dataGridViewCellStyle11 = new DataGridViewCellStyle();
            this.gridView = new DataGridView();
            this.panelGrid = new Panel();
            this.dataPager = new ZENSANIA.Windows.UI.Controls.DataPager();
            this.panelForPager = new Panel();
            this.labelName = new Label();
            this.textName = new TextBox();
            this.panelQuery = new Panel();
            this.rbInvalid = new RadioButton();
            this.rbValid = new RadioButton();
            this.toolSeparator1 = new ToolStripSeparator();
            this.toolSeparator2 = new ToolStripSeparator();
            this.toolSeparator4 = new ToolStripSeparator();
            this.toolSeparator5 = new ToolStripSeparator();
            this.toolSeparator6 = new ToolStripSeparator();
            this.toolSeparator7 = new ToolStripSeparator();
            this.toolStrip = new ToolStrip();
            this.toolBtnCreate = new ToolStripButton();
            this.toolBtnEdit = new ToolStripButton();
            this.toolBtnDelete = new ToolStripButton();
            this.toolSeparator3 = new ToolStripSeparator();
            this.toolBtnPublish = new ToolStripButton();
            this.toolBtnQuery = new ToolStripButton();
            this.toolBtnPrint = new ToolStripButton();
            this.toolBtnClose = new ToolStripButton();
            this.panelToolbar = new Panel();
            this.bindingSource = new BindingSource(this.components);
            this.colFlowId = new DataGridViewTextBoxColumn();
            this.colName = new DataGridViewTextBoxColumn();
            this.colDescription = new DataGridViewTextBoxColumn();
            this.colState = new DataGridViewTextBoxColumn();
            this.colLastModifyTime = new DataGridViewTextBoxColumn();
            this.colPublishTime = new DataGridViewTextBoxColumn();
            this.colPublisher = new DataGridViewTextBoxColumn();
            this.colStartingClass = new DataGridViewTextBoxColumn();
            this.colIsOmissible = new DataGridViewTextBoxColumn();
            this.colStartTime = new DataGridViewTextBoxColumn();
            this.colVersion = new DataGridViewTextBoxColumn();
            this.colModule = new DataGridViewTextBoxColumn();
            this.colModuleType = new DataGridViewTextBoxColumn();
            this.colCreator = new DataGridViewTextBoxColumn();
            ((ISupportInitialize)(this.gridView)).BeginInit();
            this.panelGrid.SuspendLayout();
            this.panelForPager.SuspendLayout();
            this.panelQuery.SuspendLayout();
            this.toolStrip.SuspendLayout();
            this.panelToolbar.SuspendLayout();
            ((ISupportInitialize)(this.bindingSource)).BeginInit();
            this.SuspendLayout();

            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = SystemColors.Control;
            dataGridViewCellStyle1.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, 134);
            dataGridViewCellStyle1.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
            this.gridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.gridView.Columns.AddRange(this.colFlowId, this.colName, this.colDescription, this.colState, this.colLastModifyTime, this.colPublishTime, this.colPublisher, this.colStartingClass, this.colIsOmissible, this.colStartTime, this.colVersion, this.colModule, this.colModuleType, this.colCreator);
            this.gridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridView.Dock = DockStyle.Fill;
            this.gridView.Location = new Point(0, 0);
            this.gridView.MultiSelect = false;
            this.gridView.Name = "gridView";
            this.gridView.ReadOnly = true;
            this.gridView.RowTemplate.Height = 23;
            this.gridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.gridView.Size = new Size(846, 314);
            this.gridView.TabIndex = 0;
            this.gridView.SelectionChanged += new EventHandler(this.gridView_SelectionChanged);
            // 
            // panelGrid
            // 
            this.panelGrid.Controls.Add(this.gridView);
            this.panelGrid.Dock = DockStyle.Fill;
            this.panelGrid.Location = new Point(0, 70);
            this.panelGrid.Name = "panelGrid";
            this.panelGrid.Size = new Size(846, 314);
            this.panelGrid.TabIndex = 0;
            // 
            // dataPager
            // 
            this.dataPager.CurrentPage = 1;
            this.dataPager.Dock = DockStyle.Fill;
            this.dataPager.Location = new Point(0, 0);
            this.dataPager.Name = "dataPager1";
            this.dataPager.RecordCount = 0;
            this.dataPager.Size = new Size(846, 25);
            this.dataPager.TabIndex = 0;
            this.dataPager.PageChanged += new EventHandler(this.dataPager_PageChanged);
            // 
            // panelForPager
            // 
            this.panelForPager.Controls.Add(this.dataPager);
            this.panelForPager.Dock = DockStyle.Bottom;
            this.panelForPager.Location = new Point(0, 384);
            this.panelForPager.Name = "panelForPager";
            this.panelForPager.Size = new Size(846, 25);
            this.panelForPager.TabIndex = 1;
            // 
            // labelName
            // 
            this.labelName.AutoSize = true;
            this.labelName.Location = new Point(15, 14);
            this.labelName.Name = "label8";
            this.labelName.Size = new Size(41, 12);
            this.labelName.TabIndex = 0;
            this.labelName.Text = "名 称:";
            this.labelName.TextAlign = ContentAlignment.MiddleRight;
            // 
            // textName
            // 
            this.textName.Location = new Point(51, 10);
            this.textName.Name = "name";
            this.textName.Size = new Size(200, 21);
            this.textName.TabIndex = 1;
            // 
            // panelQuery
            // 
            this.panelQuery.Controls.Add(this.textName);
            this.panelQuery.Controls.Add(this.rbInvalid);
            this.panelQuery.Controls.Add(this.rbValid);
            this.panelQuery.Controls.Add(this.labelName);
            this.panelQuery.Dock = DockStyle.Top;
            this.panelQuery.Location = new Point(0, 30);
            this.panelQuery.Name = "panelUP1";
            this.panelQuery.Size = new Size(846, 40);
            this.panelQuery.TabIndex = 2;
            // 
            // rbInvalid
            // 
            this.rbInvalid.AutoSize = true;
            this.rbInvalid.Location = new Point(342, 16);
            this.rbInvalid.Name = "rB_Invalid";
            this.rbInvalid.Size = new Size(47, 16);
            this.rbInvalid.TabIndex = 3;
            this.rbInvalid.Text = "无效";
            this.rbInvalid.UseVisualStyleBackColor = true;
            // 
            // rbValid
            // 
            this.rbValid.AutoSize = true;
            this.rbValid.Checked = true;
            this.rbValid.Location = new Point(272, 16);
            this.rbValid.Name = "rB_Lived";
            this.rbValid.Size = new Size(59, 16);
            this.rbValid.TabIndex = 2;
            this.rbValid.TabStop = true;
            this.rbValid.Text = "有效";
            this.rbValid.UseVisualStyleBackColor = true;
            // 
            // toolSeparator1
            // 
            this.toolSeparator1.Name = "toolStripSeparator1";
            this.toolSeparator1.Size = new Size(6, 25);
            // 
            // toolSeparator2
            // 
            this.toolSeparator2.Name = "toolStripSeparator2";
            this.toolSeparator2.Size = new Size(6, 25);
            // 
            // toolSeparator4
            // 
            this.toolSeparator4.Name = "toolStripSeparator4";
            this.toolSeparator4.Size = new Size(6, 25);
            // 
            // toolSeparator5
            // 
            this.toolSeparator5.Name = "toolStripSeparator5";
            this.toolSeparator5.Size = new Size(6, 25);
            // 
            // toolSeparator6
            // 
            this.toolSeparator6.Name = "toolStripSeparator6";
            this.toolSeparator6.Size = new Size(6, 25);
            // 
            // toolSeparator7
            // 
            this.toolSeparator7.Name = "toolStripSeparator7";
            this.toolSeparator7.Size = new Size(6, 25);
            // 
            // toolStrip
            // 
            this.toolStrip.Items.AddRange(new ToolStripItem[]
                                                   {
                                                       this.toolBtnCreate,
                                                       this.toolSeparator1,
                                                       this.toolBtnEdit,
                                                       this.toolSeparator2,
                                                       this.toolBtnDelete,
                                                       this.toolSeparator3,
                                                       this.toolBtnPublish,
                                                       this.toolSeparator4,
                                                       this.toolBtnQuery,
                                                       this.toolSeparator5,
                                                       this.toolBtnPrint,
                                                       this.toolSeparator6,
                                                       this.toolBtnClose,
                                                       this.toolSeparator7
                                                   });
            this.toolStrip.Location = new Point(0, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new Size(846, 25);
            this.toolStrip.TabIndex = 0;
            // 
            // toolBtnCreate
            // 
            this.toolBtnCreate.Image = ZENSANIA.BPM.WinUI.Properties.BpmResources.btnAdd;
            this.toolBtnCreate.Name = "tbbCreate";
            this.toolBtnCreate.Size = new Size(67, 22);
            this.toolBtnCreate.Text = "新增(Ins)";
            this.toolBtnCreate.Click += new EventHandler(this.toolBtnCreate_Click);
            // 
            // toolBtnEdit
            // 
            this.toolBtnEdit.Enabled = false;
            this.toolBtnEdit.Image = ZENSANIA.BPM.WinUI.Properties.BpmResources.btnModify;
            this.toolBtnEdit.Name = "tbbEdit";
            this.toolBtnEdit.Size = new Size(65, 22);
            this.toolBtnEdit.Text = "修改(F6)";
            this.toolBtnEdit.Click += new EventHandler(this.toolBtnEdit_Click);
            // 
            // toolBtnDelete
            // 
            this.toolBtnDelete.Enabled = false;
            this.toolBtnDelete.Image = ZENSANIA.BPM.WinUI.Properties.BpmResources.btnDelete;
            this.toolBtnDelete.Name = "tbbDel";
            this.toolBtnDelete.Size = new Size(67, 22);
            this.toolBtnDelete.Text = "删除(Del)";
            this.toolBtnDelete.Click += new EventHandler(this.toolBtnDelete_Click);
            // 
            // toolSeparator3
            // 
            this.toolSeparator3.Name = "toolStripSeparator3";
            this.toolSeparator3.Size = new Size(6, 25);
            // 
            // toolBtnPublish
            // 
            this.toolBtnPublish.Enabled = false;
            this.toolBtnPublish.Image = (Image)resources.GetObject("btnPublish.Image");
            this.toolBtnPublish.ImageTransparentColor = Color.Magenta;
            this.toolBtnPublish.Name = "btnPublish";
            this.toolBtnPublish.Size = new Size(51, 22);
            this.toolBtnPublish.Text = "发布";
            this.toolBtnPublish.Click += new EventHandler(this.toolBtnPublish_Click);
            // 
            // toolBtnQuery
            // 
            this.toolBtnQuery.Image = ZENSANIA.BPM.WinUI.Properties.BpmResources.btnQuery;
            this.toolBtnQuery.Name = "toolBtn_QuerySearch";
            this.toolBtnQuery.Size = new Size(68, 22);
            this.toolBtnQuery.Text = "查询(F5)";
            this.toolBtnQuery.Click += new EventHandler(this.toolBtnQuery_Click);
            // 
            // toolBtnPrint
            // 
            this.toolBtnPrint.Image = ZENSANIA.BPM.WinUI.Properties.BpmResources.btnPrint;
            this.toolBtnPrint.Name = "toolBtn_PrintBill";
            this.toolBtnPrint.Size = new Size(66, 22);
            this.toolBtnPrint.Text = "打印(F3)";
            this.toolBtnPrint.Click += new EventHandler(this.toolBtnPrint_Click);
            // 
            // toolBtnClose
            // 
            this.toolBtnClose.Image = ZENSANIA.BPM.WinUI.Properties.BpmResources.btnClose;
            this.toolBtnClose.Name = "toolBtn_Close";
            this.toolBtnClose.Size = new Size(67, 22);
            this.toolBtnClose.Text = "退出(ESC)";
            this.toolBtnClose.Click += new EventHandler(this.toolBtnClose_Click);
            // 
            // panelToolbar
            // 
            this.panelToolbar.Controls.Add(this.toolStrip);
            this.panelToolbar.Dock = DockStyle.Top;
            this.panelToolbar.Location = new Point(0, 0);
            this.panelToolbar.Name = "panelUP";
            this.panelToolbar.Size = new Size(846, 30);
            this.panelToolbar.TabIndex = 3;
            // 
            // colFlowId
            // 
            this.colFlowId.DataPropertyName = "FlowID";
            this.colFlowId.HeaderText = "流程编码";
            this.colFlowId.Name = "ID";
            this.colFlowId.ReadOnly = true;
            this.colFlowId.Width = 180;
            // 
            // colName
            // 
            this.colName.DataPropertyName = "Name";
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.True;
            this.colName.DefaultCellStyle = dataGridViewCellStyle2;
            this.colName.HeaderText = "名称";
            this.colName.Name = "Name";
            this.colName.ReadOnly = true;
            // 
            // colDescription
            // 
            this.colDescription.DataPropertyName = "Desctiption";
            this.colDescription.HeaderText = "说明";
            this.colDescription.Name = "Description";
            this.colDescription.ReadOnly = true;
            this.colDescription.Width = 150;
            // 
            // colState
            // 
            this.colState.DataPropertyName = "State";
            this.colState.HeaderText = "状态";
            this.colState.Name = "State";
            this.colState.ReadOnly = true;
            // 
            // colLastModifyTime
            // 
            this.colLastModifyTime.DataPropertyName = "LMTime";
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.Format = "yyyy-MM-dd HH:mm:ss";
            this.colLastModifyTime.DefaultCellStyle = dataGridViewCellStyle3;
            this.colLastModifyTime.HeaderText = "修改日期";
            this.colLastModifyTime.Name = "LastModifyTime";
            this.colLastModifyTime.ReadOnly = true;
            this.colLastModifyTime.Width = 125;
            // 
            // colPublishTime
            // 
            this.colPublishTime.DataPropertyName = "PublishTime";
            dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.Format = "yyyy-MM-dd HH:mm:ss";
            dataGridViewCellStyle4.NullValue = null;
            this.colPublishTime.DefaultCellStyle = dataGridViewCellStyle4;
            this.colPublishTime.HeaderText = "发布时间";
            this.colPublishTime.Name = "PublishTime";
            this.colPublishTime.ReadOnly = true;
            this.colPublishTime.Width = 125;
            // 
            // colPublisher
            // 
            this.colPublisher.DataPropertyName = "Publisher";
            dataGridViewCellStyle5.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.colPublisher.DefaultCellStyle = dataGridViewCellStyle5;
            this.colPublisher.HeaderText = "发布者";
            this.colPublisher.Name = "Publisher";
            this.colPublisher.ReadOnly = true;
            this.colPublisher.Width = 80;
            // 
            // colStartingClass
            // 
            this.colStartingClass.DataPropertyName = "StartingClass";
            dataGridViewCellStyle6.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle6.Format = string.Empty;
            dataGridViewCellStyle6.NullValue = null;
            this.colStartingClass.DefaultCellStyle = dataGridViewCellStyle6;
            this.colStartingClass.HeaderText = "启动模块-窗体";
            this.colStartingClass.Name = "StartingClass";
            this.colStartingClass.ReadOnly = true;
            this.colStartingClass.Width = 125;
            // 
            // colIsOmissible
            // 
            this.colIsOmissible.DataPropertyName = "IsOmissible";
            dataGridViewCellStyle7.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.colIsOmissible.DefaultCellStyle = dataGridViewCellStyle7;
            this.colIsOmissible.HeaderText = "异常流处理";
            this.colIsOmissible.Name = "IsOmissible";
            this.colIsOmissible.ReadOnly = true;
            this.colIsOmissible.Width = 80;
            // 
            // colStartTime
            // 
            this.colStartTime.DataPropertyName = "StartTime";
            dataGridViewCellStyle8.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle8.Format = "yyyy-MM-dd HH:mm:ss";
            this.colStartTime.DefaultCellStyle = dataGridViewCellStyle8;
            this.colStartTime.HeaderText = "启用时间";
            this.colStartTime.Name = "StratTime";
            this.colStartTime.ReadOnly = true;
            this.colStartTime.Width = 125;
            // 
            // colVersion
            // 
            this.colVersion.DataPropertyName = "Version";
            dataGridViewCellStyle9.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.colVersion.DefaultCellStyle = dataGridViewCellStyle9;
            this.colVersion.HeaderText = "版本";
            this.colVersion.Name = "Version";
            this.colVersion.ReadOnly = true;
            this.colVersion.Width = 75;
            // 
            // colModule
            // 
            this.colModule.DataPropertyName = "Module";
            dataGridViewCellStyle10.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle10.Format = string.Empty;
            this.colModule.DefaultCellStyle = dataGridViewCellStyle10;
            this.colModule.HeaderText = "模块";
            this.colModule.Name = "Module";
            this.colModule.ReadOnly = true;
            this.colModule.Width = 125;
            // 
            // colModuleType
            // 
            this.colModuleType.DataPropertyName = "ModuleType";
            this.colModuleType.HeaderText = "模块类型";
            this.colModuleType.Name = "ModuleType";
            this.colModuleType.ReadOnly = true;
            this.colModuleType.Width = 150;
            // 
            // colCreator
            // 
            this.colCreator.DataPropertyName = "Creator";
            dataGridViewCellStyle11.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.colCreator.DefaultCellStyle = dataGridViewCellStyle11;
            this.colCreator.HeaderText = "设计者";
            this.colCreator.Name = "Creator";
            this.colCreator.ReadOnly = true;
            this.colCreator.Width = 240;
            // 
            // WFDefineList
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.panelGrid);
            this.Controls.Add(this.panelForPager);
            this.Controls.Add(this.panelQuery);
            this.Controls.Add(this.panelToolbar);
            this.Name = "WFDefineList";
            this.Size = new Size(846, 409);
            ((ISupportInitialize)(this.gridView)).EndInit();
            this.panelGrid.ResumeLayout(false);
            this.panelForPager.ResumeLayout(false);
            this.panelQuery.ResumeLayout(false);
            this.panelQuery.PerformLayout();
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.panelToolbar.ResumeLayout(false);
            this.panelToolbar.PerformLayout();
            ((ISupportInitialize)(this.bindingSource)).EndInit();
            this.ResumeLayout(false);
            #endregion

        }
        #endregion

        /// <summary>
        /// 启动模块
        /// </summary>
        [ModuleStart]
        public void StartEx()
        {
            // Runs the same query as the Query button, so the module opens with published
            // definitions whose names start with the (initially empty) name box.
            toolBtnQuery_Click(this.toolBtnQuery, new EventArgs());
        }

        /// <summary>
        /// 查询表中分页指定记录
        /// </summary>
        private void dataPager_PageChanged(object c, EventArgs e)
        {
            // Publish is left alone here; the grid's SelectionChanged handler, raised by the rebind,
            // sets all three buttons again from whichever row the rebind selects.
            this.toolBtnEdit.Enabled = this.toolBtnDelete.Enabled = false;

            // Skip and Take come from the pager. ToList runs the query for just this page, and the
            // resulting list is kept so the other handlers can change it.
            this.gridView.DataSource = this.defines = this.query.Skip(dataPager.Skip).Take(dataPager.Take).ToList();
        }

        /// <summary>
        /// 新增按钮
        /// </summary>        
        private void toolBtnCreate_Click(object c, EventArgs e)
        {
            var workFlowDefineForm = new WorkflowDesigner.WorkflowDesignerForm();
            if (workFlowDefineForm.ShowDialog(this.ParentForm) == DialogResult.OK)
            {
                // The new definition is added to the current page only. RecordCount and the pager
                // stay as they were until the next query.
                this.defines.Add(workFlowDefineForm.GetDefinition());

                // A List<T> sends no change notifications, so setting the DataSource to null
                // before setting it to the same list makes the grid read the rows again.
                gridView.DataSource = null;
                gridView.DataSource = this.defines;//绑定一条新记录
            }
        }

        /// <summary>
        /// 按钮-修改窗体
        /// </summary>
        private void toolBtnEdit_Click(object c, EventArgs e)
        {
            var workFlowDefineForm = new WorkflowDesigner.WorkflowDesignerForm();
            if (this.gridView.CurrentRow != null)
            {
                // The bound entity is passed to the designer. When the dialog returns OK, the grid
                // is rebound from defines and nothing is reloaded.
                workFlowDefineForm.SetDefinition(this.gridView.CurrentRow.DataBoundItem as WFDefine);
                if (workFlowDefineForm.ShowDialog(this.ParentForm) == DialogResult.OK)
                {
                    gridView.DataSource = null;
                    gridView.DataSource = this.defines;
                }
            }
        }

        /// <summary>
        /// 删除按钮
        /// </summary>
        private void toolBtnDelete_Click(object c, EventArgs e)
        {
            WFDefine entity = null;

            if (this.gridView.CurrentRow == null)
                return;

            entity = this.gridView.CurrentRow.DataBoundItem as WFDefine;

            if (entity == null)
                return;

            // Button2 is the default button, so pressing Enter cancels the delete.
            if (MessageBox.Show(this, String.Format(@"您确定是否要删除流程：'{0}'？", entity.Name),
                                "操作提示：", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.OK)
            {
                // Only the count of this query is used, so the projection takes just the key
                // columns.
                var flowDatas = from o in new DataEntityQuery<WFInstance>()
                                where o.FlowID == entity.FlowID
                                select new WFInstance() { ID = o.ID, FlowID = o.FlowID };

                var count = flowDatas.Count();
                // A definition that any instance still refers to cannot be deleted. One matching
                // instance is enough to block it.
                if (count > 0)
                {
                    MessageBox.Show(String.Format(@"流程：{0} 已有实例运行，不能删除该流程！", entity.Name),
                                    "信息提示：", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                try
                {
                    // The entity is removed from the bound page and the grid is rebound before the
                    // database delete. Any exception from Delete is reported in the message box
                    // below.
                    if (this.defines.Contains(entity))
                    {
                        this.defines.Remove(entity);//更新源数据
                    }

                    this.gridView.DataSource = null;

                    gridView.DataSource = this.defines;

                    entity.Delete();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(@"删除执行失败，错误：" + ex.Message, "信息提示：", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
        }

        /// <summary>
        /// 查询按钮
        /// </summary>
        private void toolBtnQuery_Click(object c, EventArgs e)
        {
            // The radio buttons map to the IsPublish flag: rbValid checked gives 1 (published
            // only), and rbInvalid gives 0 (unpublished only).
            int isPublish = this.rbValid.Checked ? 1 : 0;

            var dataQuery = new DataEntityQuery<WFDefine>();

            // The name box is trimmed and used as a prefix filter. Rows with IsEnable of 0 or less
            // are always excluded.
            var dataFilter = from o in dataQuery
                             where o.Name.StartsWith(this.textName.Text.Trim())
                                   && (o.IsPublish == isPublish)
                                   && o.IsEnable > 0
                             select new WFDefine()
                             {
                                 // Only the properties listed here are filled in; every other
                                 // WFDefine property keeps its default value in the grid.
                                 FlowID = o.FlowID,
                                 Name = o.Name,
                                 Version = o.Version,

                                 Module = o.Module,
                                 MType = o.MType,
                                 SilverModule = o.SilverModule,
                                 SilverMType = o.SilverMType,
                                 Desctiption = o.Desctiption,

                                 Creator = o.Creator,
                                 FCTime = o.FCTime,
                                 Modifier = o.Modifier,
                                 LMTime = o.LMTime,

                                 Publisher = o.Publisher,
                                 PublishTime = o.PublishTime,
                                 IsPublish = o.IsPublish,

                                 StartTime = o.StartTime,
                                 EndTime = o.EndTime,
                                 InitialState = o.InitialState,
                                 CompletedState = o.CompletedState,
                             };

            // Nothing is fetched at this point. The following Count runs one query, and each page
            // runs its own query later in dataPager_PageChanged.
            this.query = dataFilter;
 
            this.dataPager.RecordCount = this.query.Count();
        }

        /// <summary>
        /// Created the first time it is needed, with an empty name; later calls return the same
        /// instance.
        /// </summary>
        protected ZENSANIA.Explorer.Entities.Report Report
        {
            get
            {
                if (report == null)
                {
                    report = new ZENSANIA.Explorer.Entities.Report();
                    report.Name = string.Empty;
                }
                return report;
            }
        }

        protected PrintViewDialog PrintForm
        {
            get
            {
                // Created once and reused for each print preview.
                if (printForm == null) printForm = new PrintViewDialog();
                return printForm;
            }
        }

        /// <summary>
        /// 打印预览
        /// </summary>        
        private void toolBtnPrint_Click(object c, EventArgs e)
        {
            // The name is set back to empty before Refresh, so Exists depends on how the report
            // resolves an empty name. If it does not exist, the message shows that empty name.
            this.Report.Name = string.Empty;
            this.Report.Refresh();

            if (!this.Report.Exists)
            {
                MessageBox.Show("报表：" + this.Report.Name + "  不存在？请系统技术服务人员处理！", "操作提示：", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            this.PrintForm.Report = this.Report;
            // The whole filtered query is printed, not only the current page.
            this.PrintForm.DataObject = this.query.ToList();

            this.PrintForm.PrintPreview();
        }

        private void toolBtnClose_Click(object c, EventArgs e)
        {
            Application.Instance.CloseModule();
        }

        #region 处理数据操作

        /// <summary>
        /// 选中行改变
        /// </summary>

        private void gridView_SelectionChanged(object c, EventArgs e)
        {
            // All three buttons are disabled first. They stay disabled when no row is selected or
            // when the selected item is not a WFDefine.
            this.toolBtnPublish.Enabled = false;
            this.toolBtnEdit.Enabled = this.toolBtnDelete.Enabled = false;

            if (this.gridView.SelectedRows.Count > 0)
            {
                var entity = this.gridView.SelectedRows[0].DataBoundItem as WFDefine;
                if (entity == null)
                    return;

                // Publish is offered only for definitions that are not yet published (IsPublish
                // 0). Edit and Delete are enabled for any selected definition.
                if (entity.IsPublish == 0)
                {
                    this.toolBtnPublish.Enabled = true;
                }

                this.toolBtnEdit.Enabled = this.toolBtnDelete.Enabled = true;
            }
        }

        /// <summary>
        /// 流程发布
        /// </summary>
        private void toolBtnPublish_Click(object c, EventArgs e)
        {
            if (this.gridView.SelectedRows.Count > 0)
            {
                // FlowID must be a Guid string, otherwise the Guid constructor throws. The entity
                // is re-read after publishing, so selecting it again keeps the button disabled;
                // the grid shows the new state from the next query.
                WFDefine entity = this.gridView.SelectedRows[0].DataBoundItem as WFDefine;

                if (MessageBox.Show(this, string.Format(@"你确定发布：{0} ？", entity.Name), "信息提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                {
                    IWorkflowService service = ServiceContainer.GetService<IWorkflowService>();
                    // The workflow service publishes by Guid key and records the session's login
                    // ID as the publisher.
                    service.PublishWorkflow(new Guid(entity.FlowID), SessionAccessor.Account.LoginID);
                    entity.Refresh();
                    MessageBox.Show(this, "发布成功.", "信息提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    this.toolBtnPublish.Enabled = false;
                }
            }
        }

        #endregion
    }
}
