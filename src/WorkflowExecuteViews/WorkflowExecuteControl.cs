/*
 * Shows a workflow instance's records in a read-only grid. Setting InstanceID queries the WFRecord
 * entities with that instance ID, oldest DealTime first, and binds the result.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZENSANIA.BPM.Entities;
using ZENSANIA.Data.Linq;

namespace WorkflowExecuteViews
{
    /// <summary>
    /// 流程实例的处理记录：处理人、处理时间、状态、动作、意见。
    /// </summary>
    internal class WorkflowExecuteControl : UserControl
    {
        private string instanceID;
        private IContainer components;
        private DataGridView dgvRecords;
        private DataGridViewTextBoxColumn colLoginID;
        private DataGridViewTextBoxColumn colDealTime;
        private DataGridViewTextBoxColumn colState;
        private DataGridViewTextBoxColumn colAction;
        private DataGridViewTextBoxColumn colComment;

        public WorkflowExecuteControl()
        {
            InitializeComponent();
        }

        public string InstanceID
        {
            get { return instanceID; }
            set
            {
                instanceID = value;
                // Each set runs a new query and replaces the data source. The results are copied
                // into a list, so the grid shows a snapshot. An ID that matches nothing shows an
                // empty grid.
                dgvRecords.DataSource = (from r in new DataEntityQuery<WFRecord>()
                                         where r.InstanceID == value
                                         orderby r.DealTime
                                         select r).ToList();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// AutoGenerateColumns is off, so only these five record properties appear, each bound by
        /// its DataPropertyName.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            this.dgvRecords = new DataGridView();
            this.colLoginID = new DataGridViewTextBoxColumn();
            this.colDealTime = new DataGridViewTextBoxColumn();
            this.colState = new DataGridViewTextBoxColumn();
            this.colAction = new DataGridViewTextBoxColumn();
            this.colComment = new DataGridViewTextBoxColumn();
            ((ISupportInitialize)(this.dgvRecords)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvRecords
            // 
            this.dgvRecords.AllowUserToAddRows = false;
            this.dgvRecords.AllowUserToDeleteRows = false;
            this.dgvRecords.AutoGenerateColumns = false;
            this.dgvRecords.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvRecords.Columns.AddRange(new DataGridViewColumn[] {
            this.colLoginID,
            this.colDealTime,
            this.colState,
            this.colAction,
            this.colComment});
            this.dgvRecords.Dock = DockStyle.Fill;
            this.dgvRecords.Location = new Point(0, 0);
            this.dgvRecords.MultiSelect = false;
            this.dgvRecords.Name = "dgvRecords";
            this.dgvRecords.ReadOnly = true;
            this.dgvRecords.RowTemplate.Height = 23;
            this.dgvRecords.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvRecords.Size = new Size(664, 364);
            this.dgvRecords.TabIndex = 0;
            // 
            // colLoginID
            // 
            this.colLoginID.DataPropertyName = "LoginID";
            this.colLoginID.HeaderText = "处理人";
            this.colLoginID.Name = "colLoginID";
            this.colLoginID.ReadOnly = true;
            // 
            // colDealTime
            // 
            this.colDealTime.DataPropertyName = "DealTime";
            dataGridViewCellStyle1.Format = "yyyy-MM-dd HH:mm:ss";
            this.colDealTime.DefaultCellStyle = dataGridViewCellStyle1;
            this.colDealTime.HeaderText = "处理时间";
            this.colDealTime.Name = "colDealTime";
            this.colDealTime.ReadOnly = true;
            this.colDealTime.Width = 125;
            // 
            // colState
            // 
            this.colState.DataPropertyName = "State";
            this.colState.HeaderText = "状态";
            this.colState.Name = "colState";
            this.colState.ReadOnly = true;
            // 
            // colAction
            // 
            this.colAction.DataPropertyName = "Action";
            this.colAction.HeaderText = "动作";
            this.colAction.Name = "colAction";
            this.colAction.ReadOnly = true;
            this.colAction.Width = 80;
            // 
            // colComment
            // 
            this.colComment.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.colComment.DataPropertyName = "Comment";
            this.colComment.HeaderText = "意见";
            this.colComment.Name = "colComment";
            this.colComment.ReadOnly = true;
            // 
            // WorkflowExecuteControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.dgvRecords);
            this.Name = "WorkflowExecuteControl";
            this.Size = new Size(664, 364);
            ((ISupportInitialize)(this.dgvRecords)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
