/*
 * A WinForms dialog that shows a workflow instance's flow definition in a read-only design view
 * above an execution control, with Submit and Cancel closing it as OK or Cancel. Setting
 * InstanceID passes the id to the execution control, then reads the instance, reads the flow
 * definition it points to by FlowID, and loads that definition's Xoml, Rules and Layout into the
 * design view. InstanceID must be set after construction, since the constructor creates the design
 * view and entities it fills.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZENSANIA.Data.ORM;
using ZENSANIA.BPM.Entities;
using WorkflowExecuteViews;

namespace WorkflowDesigner
{
    internal class WorkflowEditorForm : Form
    {
        private WorkflowExecuteControl fcTemplate;
        private DesignSite designSite;
        private WFDefine _entity;
        private WFInstance _instance;
        #region 窗体设计
        private IContainer components = null;
        private Panel pnlButtons;
        private Button btnCancel;
        private Button btnSubmit;
        private Panel pnlForm;
        private Panel pnl_flow;
        private Panel pnlRemark;

        public WorkflowEditorForm()
        {
            InitializeComponent();
            // 只读的设计视图，显示实例所属流程的定义。
            designSite = new DesignSite(true);
            designSite.Dock = DockStyle.Fill;
            pnl_flow.Controls.Add(designSite);
            _entity = new WFDefine();
            _instance = new WFInstance();
        }
        #region 代码
        protected override void OnLoad(EventArgs e)
        {
            if (_entity != null)
            {
                designSite.ClearWorkflow();
            }
            else
            {
                designSite.ClearForms();
            }
            base.OnLoad(e);
        }

        /// <summary>
        /// Order matters: the instance must be read first, because its FlowID selects which
        /// definition _entity then reads.
        /// </summary>
        private void InitData()
        {
            _instance.ID = InstanceID;
            _instance.Read();
            _entity.FlowID = _instance.FlowID;
            _entity.Read();
            LoadDesign();
        }

        /// <summary>
        /// All three designer inputs come from the definition that InitData has just read.
        /// </summary>
        private void LoadDesign()
        {
            designSite.SetSourceText(_entity.Xoml);
            designSite.SetResourceFile(_entity.Rules);
            designSite.SetResourceName(_entity.Layout);
        }
        /// <summary>
        /// 清理所有正在使用的资源。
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
        #endregion
        /// <summary>
        /// 初始化窗体及其内容
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlForm = new Panel();
            this.pnl_flow = new Panel();
            this.pnlRemark = new Panel();
            this.pnlButtons = new Panel();
            this.btnCancel = new Button();
            this.btnSubmit = new Button();
            fcTemplate = new WorkflowExecuteControl();
            this.pnlButtons.SuspendLayout();
            this.pnlForm.SuspendLayout();
            this.pnlRemark.SuspendLayout();
            this.SuspendLayout();
            // 
            // 设置窗体公开属性
            // 
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "节点操作";
            this.WindowState = FormWindowState.Maximized;
            // 
            // pnlButtons
            // 
            pnlButtons.Controls.Add(this.btnCancel);
            pnlButtons.Controls.Add(this.btnSubmit);
            pnlButtons.Dock = DockStyle.Bottom;
            pnlButtons.Location = new Point(0, 624);
            pnlButtons.Name = "pnlButtons";
            pnlButtons.Size = new Size(674, 48);
            pnlButtons.TabIndex = 1;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(563, 13);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 24);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "取消(&C)";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnSubmit
            // 
            this.btnSubmit.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnSubmit.DialogResult = DialogResult.OK;
            this.btnSubmit.Location = new Point(464, 13);
            this.btnSubmit.Name = "btnSubmit";
            this.btnSubmit.Size = new Size(75, 24);
            this.btnSubmit.TabIndex = 3;
            this.btnSubmit.Text = "提交(&S)";
            this.btnSubmit.UseVisualStyleBackColor = true;
            // 
            // pnlForm
            // 
            pnlForm.Controls.Add(this.pnl_flow);
            pnlForm.Controls.Add(this.pnlRemark);
            pnlForm.Dock = DockStyle.Fill;
            pnlForm.Location = new Point(0, 0);
            pnlForm.Name = "pnlForm";
            pnlForm.Size = new Size(674, 624);
            pnlForm.TabIndex = 3;
            // 
            // pnl_flow
            // 
            pnl_flow.Dock = DockStyle.Fill;
            pnl_flow.Location = new Point(0, 0);
            pnl_flow.Name = "pnl_flow";
            pnl_flow.Size = new Size(674, 416);
            pnl_flow.TabIndex = 1;
            // 
            // pnlRemark
            // 
            pnlRemark.Controls.Add(fcTemplate);
            pnlRemark.Dock = DockStyle.Bottom;
            pnlRemark.Location = new Point(0, 416);
            pnlRemark.Name = "pnlRemark";
            pnlRemark.Size = new Size(674, 208);
            pnlRemark.TabIndex = 0;
            // 
            // fcTemplate
            // 
            fcTemplate.Dock = DockStyle.Fill;
            fcTemplate.InstanceID = "";
            fcTemplate.Location = new System.Drawing.Point(0, 0);
            fcTemplate.Name = "fcTemplate";
            fcTemplate.Size = new System.Drawing.Size(674, 208);
            fcTemplate.TabIndex = 0;
            // 
            // NodeView
            // 
            this.AcceptButton = btnSubmit;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = btnCancel;
            this.ClientSize = new Size(674, 672);
            this.Controls.Add(pnlForm);
            this.Controls.Add(pnlButtons);
            this.Name = "NodeView";
            pnlButtons.ResumeLayout(false);
            pnlForm.ResumeLayout(false);
            pnlRemark.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        public string InstanceID
        {
            get { return fcTemplate.InstanceID; }
            // Each assignment reloads the instance and definition, so a new id replaces the design
            // shown.
            set
            {
                fcTemplate.InstanceID = value;
                InitData();
            }
        }
        #endregion
    }
}
