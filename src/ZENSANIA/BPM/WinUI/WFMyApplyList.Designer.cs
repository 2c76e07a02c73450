namespace ZENSANIA.BPM.WinUI
{
    partial class WFMyApplyList
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.BindingSource entityBindingSource;
        private System.Windows.Forms.Panel panel1;
        private ZENSANIA.Windows.UI.Controls.DataPager dataPager1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label labelFlowName;
        private System.Windows.Forms.TextBox textFlow;
        private System.Windows.Forms.Panel pnFind;
        private System.Windows.Forms.CheckBox dFinish;
        private System.Windows.Forms.Label labelTimeFrom;
        private System.Windows.Forms.Button btnFlowModel;
        private System.Windows.Forms.Button btnFind;
        private System.Windows.Forms.DateTimePicker DTime2;
        private System.Windows.Forms.DateTimePicker DTime1;
        private System.Windows.Forms.Label labelTimeTo;
        private System.Windows.Forms.Button btnOpen;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnView;
        private System.Windows.Forms.Button btnPrint;
        private System.Windows.Forms.DataGridView Browser;
        private System.Windows.Forms.DataGridViewTextBoxColumn FlowName;
        private System.Windows.Forms.DataGridViewTextBoxColumn InstanceDesc;
        private System.Windows.Forms.DataGridViewTextBoxColumn UrgeLevel;
        private System.Windows.Forms.DataGridViewTextBoxColumn timeFrom;
        private System.Windows.Forms.DataGridViewTextBoxColumn CreateTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn InstanceState;
        private System.Windows.Forms.DataGridViewTextBoxColumn StartTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn ActEndTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn InstanceID;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            this.entityBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.labelFlowName = new System.Windows.Forms.Label();
            this.textFlow = new System.Windows.Forms.TextBox();
            this.pnFind = new System.Windows.Forms.Panel();
            this.dFinish = new System.Windows.Forms.CheckBox();
            this.labelTimeFrom = new System.Windows.Forms.Label();
            this.btnFlowModel = new System.Windows.Forms.Button();
            this.btnFind = new System.Windows.Forms.Button();
            this.DTime2 = new System.Windows.Forms.DateTimePicker();
            this.DTime1 = new System.Windows.Forms.DateTimePicker();
            this.labelTimeTo = new System.Windows.Forms.Label();
            this.btnOpen = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnPrint = new System.Windows.Forms.Button();
            this.Browser = new System.Windows.Forms.DataGridView();
            this.FlowName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.InstanceDesc = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.UrgeLevel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.timeFrom = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CreateTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.InstanceState = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.StartTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ActEndTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.InstanceID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel2 = new System.Windows.Forms.Panel();
            this.dataPager1 = new ZENSANIA.Windows.UI.Controls.DataPager();
            this.btnView = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Browser)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.entityBindingSource)).BeginInit();
            this.panel2.SuspendLayout();
            this.pnFind.SuspendLayout();
            this.SuspendLayout();
            // 
            // entityBindingSource
            // 
            this.entityBindingSource.DataSource = typeof(ZENSANIA.BPM.Entities.WFInstance);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.Browser);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 65);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(785, 319);
            this.panel1.TabIndex = 0;
            // 
            // labelFlowName
            // 
            this.labelFlowName.AutoSize = true;
            this.labelFlowName.Location = new System.Drawing.Point(11, 12);
            this.labelFlowName.Name = "labelFlowName";
            this.labelFlowName.Size = new System.Drawing.Size(65, 12);
            this.labelFlowName.TabIndex = 0;
            this.labelFlowName.Text = "流程模版：";
            this.labelFlowName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textFlow
            // 
            this.textFlow.Location = new System.Drawing.Point(73, 8);
            this.textFlow.Name = "textFlow";
            this.textFlow.ReadOnly = true;
            this.textFlow.Size = new System.Drawing.Size(121, 21);
            this.textFlow.TabIndex = 1;
            // 
            // pnFind
            // 
            this.pnFind.Controls.Add(this.btnClose);
            this.pnFind.Controls.Add(this.btnPrint);
            this.pnFind.Controls.Add(this.btnOpen);
            this.pnFind.Controls.Add(this.btnView);
            this.pnFind.Controls.Add(this.btnFind);
            this.pnFind.Controls.Add(this.DTime1);
            this.pnFind.Controls.Add(this.DTime2);
            this.pnFind.Controls.Add(this.labelTimeTo);
            this.pnFind.Controls.Add(this.labelTimeFrom);
            this.pnFind.Controls.Add(this.textFlow);
            this.pnFind.Controls.Add(this.btnFlowModel);
            this.pnFind.Controls.Add(this.dFinish);
            this.pnFind.Controls.Add(this.labelFlowName);
            this.pnFind.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnFind.Location = new System.Drawing.Point(0, 0);
            this.pnFind.Name = "pnFind";
            this.pnFind.Size = new System.Drawing.Size(785, 65);
            this.pnFind.TabIndex = 2;
            // 
            // dFinish
            // 
            this.dFinish.AutoSize = true;
            this.dFinish.Location = new System.Drawing.Point(285, 13);
            this.dFinish.Name = "dFinish";
            this.dFinish.Size = new System.Drawing.Size(60, 16);
            this.dFinish.TabIndex = 2;
            this.dFinish.Text = "已审批";
            this.dFinish.UseVisualStyleBackColor = true;
            // 
            // labelTimeFrom
            // 
            this.labelTimeFrom.AutoSize = true;
            this.labelTimeFrom.Location = new System.Drawing.Point(11, 40);
            this.labelTimeFrom.Name = "labelTimeFrom";
            this.labelTimeFrom.Size = new System.Drawing.Size(65, 12);
            this.labelTimeFrom.TabIndex = 4;
            this.labelTimeFrom.Text = "登记时间：";
            this.labelTimeFrom.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnFlowModel
            // 
            this.btnFlowModel.Location = new System.Drawing.Point(200, 8);
            this.btnFlowModel.Name = "btnFlowModel";
            this.btnFlowModel.Size = new System.Drawing.Size(75, 23);
            this.btnFlowModel.TabIndex = 3;
            this.btnFlowModel.Text = "...";
            this.btnFlowModel.UseVisualStyleBackColor = true;
            this.btnFlowModel.Click += new System.EventHandler(this.btnFlowModel_Click);
            // 
            // btnFind
            // 
            this.btnFind.Location = new System.Drawing.Point(369, 23);
            this.btnFind.Name = "btnFind";
            this.btnFind.Size = new System.Drawing.Size(75, 23);
            this.btnFind.TabIndex = 8;
            this.btnFind.Text = "查询";
            this.btnFind.UseVisualStyleBackColor = true;
            this.btnFind.Click += new System.EventHandler(this.btnFind_Click);
            // 
            // DTime2
            // 
            this.DTime2.Location = new System.Drawing.Point(224, 36);
            this.DTime2.Name = "DTime2";
            this.DTime2.Size = new System.Drawing.Size(121, 21);
            this.DTime2.TabIndex = 7;
            // 
            // DTime1
            // 
            this.DTime1.Location = new System.Drawing.Point(73, 36);
            this.DTime1.Name = "DTime1";
            this.DTime1.Size = new System.Drawing.Size(121, 21);
            this.DTime1.TabIndex = 5;
            // 
            // labelTimeTo
            // 
            this.labelTimeTo.AutoSize = true;
            this.labelTimeTo.Location = new System.Drawing.Point(197, 41);
            this.labelTimeTo.Name = "labelTimeTo";
            this.labelTimeTo.Size = new System.Drawing.Size(23, 12);
            this.labelTimeTo.TabIndex = 6;
            this.labelTimeTo.Text = "至：";
            this.labelTimeTo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnOpen
            // 
            this.btnOpen.Enabled = false;
            this.btnOpen.Location = new System.Drawing.Point(531, 23);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new System.Drawing.Size(75, 23);
            this.btnOpen.TabIndex = 10;
            this.btnOpen.Text = "恢复激活";
            this.btnOpen.UseVisualStyleBackColor = true;
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(693, 23);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 12;
            this.btnClose.Text = "挂起";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnPrint
            // 
            this.btnPrint.Location = new System.Drawing.Point(612, 23);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(75, 23);
            this.btnPrint.TabIndex = 11;
            this.btnPrint.Text = "打印";
            this.btnPrint.UseVisualStyleBackColor = true;
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // Browser
            // 
            this.Browser.AutoGenerateColumns = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.Browser.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.Browser.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.Browser.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.FlowName,
            this.InstanceDesc,
            this.UrgeLevel,
            this.timeFrom,
            this.CreateTime,
            this.InstanceState,
            this.StartTime,
            this.ActEndTime,
            this.InstanceID});
            this.Browser.DataSource = this.entityBindingSource;
            this.Browser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Browser.Location = new System.Drawing.Point(0, 0);
            this.Browser.Name = "Browser";
            this.Browser.ReadOnly = true;
            this.Browser.RowTemplate.Height = 23;
            this.Browser.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.Browser.Size = new System.Drawing.Size(785, 319);
            this.Browser.TabIndex = 1;
            this.Browser.MultiSelect = false;
            this.Browser.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.Browser_CellDoubleClick);
            this.Browser.SelectionChanged += new System.EventHandler(this.Browser_SelectionChanged);
            // 
            // FlowName
            // 
            this.FlowName.DataPropertyName = "FlowName";
            this.FlowName.HeaderText = "流程名称";
            this.FlowName.Name = "FlowName";
            this.FlowName.ReadOnly = true;
            // 
            // InstanceDesc
            // 
            this.InstanceDesc.DataPropertyName = "InstanceName";
            this.InstanceDesc.HeaderText = "描述";
            this.InstanceDesc.Name = "InstanceDesc";
            this.InstanceDesc.ReadOnly = true;
            this.InstanceDesc.Width = 600;
            // 
            // UrgeLevel
            // 
            this.UrgeLevel.DataPropertyName = "UrgeLevelHtml";
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.UrgeLevel.DefaultCellStyle = dataGridViewCellStyle2;
            this.UrgeLevel.HeaderText = "紧急程度";
            this.UrgeLevel.Name = "UrgeLevel";
            this.UrgeLevel.ReadOnly = true;
            this.UrgeLevel.Width = 90;
            // 
            // timeFrom
            // 
            this.timeFrom.DataPropertyName = "TimeFrom";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.timeFrom.DefaultCellStyle = dataGridViewCellStyle3;
            this.timeFrom.HeaderText = "登记时间";
            this.timeFrom.Name = "timeFrom";
            this.timeFrom.ReadOnly = true;
            this.timeFrom.Width = 80;
            // 
            // CreateTime
            // 
            this.CreateTime.DataPropertyName = "State";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.CreateTime.DefaultCellStyle = dataGridViewCellStyle4;
            this.CreateTime.HeaderText = "状态";
            this.CreateTime.Name = "CreateTime";
            this.CreateTime.ReadOnly = true;
            // 
            // InstanceState
            // 
            this.InstanceState.DataPropertyName = "StateCaption";
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.InstanceState.DefaultCellStyle = dataGridViewCellStyle5;
            this.InstanceState.HeaderText = "步骤";
            this.InstanceState.Name = "InstanceState";
            this.InstanceState.ReadOnly = true;
            // 
            // StartTime
            // 
            this.StartTime.DataPropertyName = "StartTime";
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle6.Format = "G";
            dataGridViewCellStyle6.NullValue = null;
            this.StartTime.DefaultCellStyle = dataGridViewCellStyle6;
            this.StartTime.HeaderText = "开始时间";
            this.StartTime.Name = "StartTime";
            this.StartTime.ReadOnly = true;
            this.StartTime.Width = 125;
            // 
            // ActEndTime
            // 
            this.ActEndTime.DataPropertyName = "ActEndTime";
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle7.Format = "G";
            dataGridViewCellStyle7.NullValue = null;
            this.ActEndTime.DefaultCellStyle = dataGridViewCellStyle7;
            this.ActEndTime.HeaderText = "结束时间";
            this.ActEndTime.Name = "ActEndTime";
            this.ActEndTime.ReadOnly = true;
            this.ActEndTime.Width = 125;
            // 
            // InstanceID
            // 
            this.InstanceID.DataPropertyName = "ID";
            this.InstanceID.HeaderText = "实例编号";
            this.InstanceID.Name = "InstanceID";
            this.InstanceID.ReadOnly = true;
            this.InstanceID.Width = 240;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.dataPager1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 384);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(785, 25);
            this.panel2.TabIndex = 1;
            // 
            // dataPager1
            // 
            this.dataPager1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataPager1.Location = new System.Drawing.Point(0, 0);
            this.dataPager1.Name = "dataPager1";
            this.dataPager1.RecordCount = 0;
            this.dataPager1.Size = new System.Drawing.Size(785, 25);
            this.dataPager1.TabIndex = 0;
            this.dataPager1.CurrentPage = 1;
            this.dataPager1.PageChanged += new System.EventHandler(this.dataPager1_PageChanged);
            // 
            // btnView
            // 
            this.btnView.Enabled = false;
            this.btnView.Location = new System.Drawing.Point(450, 23);
            this.btnView.Name = "btnView";
            this.btnView.Size = new System.Drawing.Size(75, 23);
            this.btnView.TabIndex = 9;
            this.btnView.Text = "查看";
            this.btnView.UseVisualStyleBackColor = true;
            this.btnView.Click += new System.EventHandler(this.btnView_Click);
            // 
            // WFMyApplyList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.pnFind);
            this.Name = "WFMyApplyList";
            this.Size = new System.Drawing.Size(785, 409);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Browser)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.entityBindingSource)).EndInit();
            this.panel2.ResumeLayout(false);
            this.pnFind.ResumeLayout(false);
            this.pnFind.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
