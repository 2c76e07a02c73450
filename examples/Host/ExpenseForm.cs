/*
 * A workflow-backed expense form hosted as a module. Choosing a to-do instance in the combo box
 * sets InstanceId, whose setter pulls that instance's ExpenseData from the runtime into the boxes.
 * Each runtime call (create, save, submit, approve) gets a snapshot from GetData, and ShowResult
 * turns the returned WorkflowResult into a message and the state label. The instanceId field is
 * the state the buttons share: Guid.Empty marks an unsaved new form, so save and submit create an
 * instance first.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZENSANIA.BPM.BLL;
using ZENSANIA.BPM.Entities;
using ZENSANIA.Explorer;
using ZENSANIA.Modularization;
using ZENSANIA.Services;
using ZENSANIA.Workflow;

namespace BpmHost
{
    /// <summary>
    /// 报销单的数据，随流程实例保存
    /// </summary>
    public class ExpenseData : IWorkflowDataEntity
    {
        public string Applicant { get; set; }
        public decimal Amount { get; set; }
        public string Reason { get; set; }
    }

    /// <summary>
    /// 费用报销单：业务表单调用 IWorkflowRuntime 的示例（新建、保存、提交、审批）。
    /// </summary>
    [Module(ExpenseForm.ModuleGuid, "费用报销单", "工作流运行时接口的示例表单")]
    [WorkflowAddIn(ExpenseForm.FlowID, "费用报销", TDataEntity = typeof(ExpenseData))]
    public class ExpenseForm : UserControl
    {
        public const string ModuleGuid = "5e73ed7d-d959-4d61-bbdb-fea4f54adb0e";
        public const string FlowID = "624e1d98-0388-4d6f-bdf3-c29511e00ec2";

        private Label lblInstance;
        private ComboBox cboInstances;
        private Button btnRefresh;
        private Label lblApplicant;
        private TextBox txtApplicant;
        private Label lblAmount;
        private NumericUpDown numAmount;
        private Label lblReason;
        private TextBox txtReason;
        private Label lblState;
        private Label lblStateValue;
        private Button btnNew;
        private Button btnSave;
        private Button btnSubmit;
        private Button btnApprove;
        private Button btnClose;

        public ExpenseForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Guid.Empty while the boxes hold a form with no instance yet; Create writes this field
        /// directly.
        /// </summary>
        private Guid instanceId;

        /// <summary>
        /// 当前单据的流程实例ID；设为某个实例时载入该实例的数据（宿主打开实例时只设置它）
        /// </summary>
        [WorkflowInstanceId]
        public Guid InstanceId
        {
            get { return instanceId; }
            // Setting Guid.Empty only clears the id and leaves the boxes as they were, so
            // btnNew_Click resets them afterwards. A result whose entity isn't an ExpenseData
            // fills the boxes from a blank one (no text, amount 0). The amount must lie within
            // numAmount's 0 to 1,000,000 range, or NumericUpDown rejects it.
            set
            {
                instanceId = value;
                if (value == Guid.Empty)
                    return;
                WorkflowResult result = Runtime.GetWorkflowDataEntity(value);
                ExpenseData data = result.DataEntity as ExpenseData ?? new ExpenseData();
                txtApplicant.Text = data.Applicant;
                numAmount.Value = data.Amount;
                txtReason.Text = data.Reason;
                lblStateValue.Text = result.IsComplete ? "已完成" : "流转中";
            }
        }

        /// <summary>
        /// Looked up in the service container on every access, with nothing cached.
        /// </summary>
        private IWorkflowRuntime Runtime
        {
            get { return ServiceContainer.GetService<IWorkflowRuntime>(); }
        }

        private string LoginID
        {
            get { return ((IAccount)ZENSANIA.Application.Instance.Session.Client).LoginID; }
        }

        /// <summary>
        /// Loads the to-do list when the module starts, which opens a new form if the list is
        /// empty.
        /// </summary>
        [ModuleStart]
        public void StartEx()
        {
            btnRefresh_Click(btnRefresh, EventArgs.Empty);
        }

        /// <summary>
        /// A fresh ExpenseData on each call, so later edits in the boxes don't change what a
        /// runtime call already received.
        /// </summary>
        private ExpenseData GetData()
        {
            return new ExpenseData { Applicant = txtApplicant.Text, Amount = numAmount.Value, Reason = txtReason.Text };
        }

        /// <summary>
        /// Shows the result's error, that no instance was handled, or the instance's state from the result.
        /// </summary>
        private bool ShowResult(WorkflowResult result, string done)
        {
            // The checks run in this order: error, missing instance, then cancel. A cancelled
            // result returns false without any message. A null done skips the final message, which
            // Submit's silent create step relies on.
            if (result.Error != null)
            {
                MessageBox.Show(this, "操作失败：" + result.Error.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            if (result.InstanceId == Guid.Empty)
            {
                MessageBox.Show(this, "没有流程实例，未做任何处理。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            if (result.Cancel)
                return false;
            lblStateValue.Text = result.IsComplete ? "已完成" : "流转中";
            if (done != null)
                MessageBox.Show(this, done, "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            return true;
        }

        /// <summary>
        /// Lists the current account's to-do instances of this flow, its own new ones included.
        /// </summary>
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            IWorkflowService service = ServiceContainer.GetService<IWorkflowService>();
            // Binding a non-empty list selects its first item, which loads that item through
            // cboInstances_SelectedIndexChanged.
            cboInstances.DataSource = service.GetToDoWorkflows(LoginID, FlowID, DateTime.MinValue, DateTime.MaxValue).ToList();
            if (cboInstances.Items.Count == 0)
                btnNew_Click(btnNew, EventArgs.Empty);
        }

        private void cboInstances_Format(object sender, ListControlConvertEventArgs e)
        {
            WFInstance instance = (WFInstance)e.ListItem;
            e.Value = string.Format("{0} {1} {2:yyyy-MM-dd HH:mm} {3}", instance.InstanceName, instance.Creator, instance.CreateTime, instance.State);
        }

        private void cboInstances_SelectedIndexChanged(object sender, EventArgs e)
        {
            WFInstance instance = cboInstances.SelectedItem as WFInstance;
            if (instance == null)
                return;
            // The setter loads the data and writes its own state text, which the next line
            // replaces with the instance's state string. instance.ID must be in Guid format, or
            // the constructor throws.
            InstanceId = new Guid(instance.ID);
            lblStateValue.Text = instance.State;
        }

        private void btnNew_Click(object sender, EventArgs e)
        {
            // The id is cleared before deselecting; SelectedIndex -1 raises SelectedIndexChanged
            // with no item, and that handler returns early.
            InstanceId = Guid.Empty;
            cboInstances.SelectedIndex = -1;
            txtApplicant.Text = LoginID;
            numAmount.Value = 0;
            txtReason.Text = string.Empty;
            lblStateValue.Text = "新单据";
        }

        /// <summary>
        /// A new form is created as an instance, its data kept with it.
        /// </summary>
        private bool Create(string done)
        {
            // The field, not the property, takes the new id, so the setter doesn't reload the
            // boxes from the runtime.
            WorkflowResult created = Runtime.CreateWorkflow(this, GetData());
            instanceId = created.InstanceId;
            return ShowResult(created, done);
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            if (InstanceId == Guid.Empty)
                Create("已新建流程实例。");
            else
                ShowResult(Runtime.Save(InstanceId, GetData()), "已保存。");
        }

        private void btnSubmit_Click(object sender, EventArgs e)
        {
            // Creates a new form with a null done, so only the submit message shows; if creation
            // fails, nothing is submitted.
            if (InstanceId == Guid.Empty && !Create(null))
                return;
            if (ShowResult(Runtime.Submit(this, GetData()), "已提交。"))
                btnRefresh_Click(btnRefresh, EventArgs.Empty);
        }

        private void btnApprove_Click(object sender, EventArgs e)
        {
            // On success the to-do list is rebound, which loads its first item or starts a new
            // form.
            if (ShowResult(Runtime.Approval(this, GetData()), "已审批。"))
                btnRefresh_Click(btnRefresh, EventArgs.Empty);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            ZENSANIA.Application.Instance.CloseModule();
        }

        private void InitializeComponent()
        {
            this.lblInstance = new Label();
            this.cboInstances = new ComboBox();
            this.btnRefresh = new Button();
            this.lblApplicant = new Label();
            this.txtApplicant = new TextBox();
            this.lblAmount = new Label();
            this.numAmount = new NumericUpDown();
            this.lblReason = new Label();
            this.txtReason = new TextBox();
            this.lblState = new Label();
            this.lblStateValue = new Label();
            this.btnNew = new Button();
            this.btnSave = new Button();
            this.btnSubmit = new Button();
            this.btnApprove = new Button();
            this.btnClose = new Button();
            ((ISupportInitialize)(this.numAmount)).BeginInit();
            this.SuspendLayout();
            // 
            // lblInstance
            // 
            this.lblInstance.AutoSize = true;
            this.lblInstance.Location = new Point(20, 23);
            this.lblInstance.Name = "lblInstance";
            this.lblInstance.Text = "待办单据：";
            // 
            // cboInstances
            // 
            this.cboInstances.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboInstances.Location = new Point(100, 20);
            this.cboInstances.Name = "cboInstances";
            this.cboInstances.Size = new Size(300, 20);
            this.cboInstances.TabIndex = 0;
            this.cboInstances.FormattingEnabled = true;
            this.cboInstances.Format += new ListControlConvertEventHandler(this.cboInstances_Format);
            this.cboInstances.SelectedIndexChanged += new EventHandler(this.cboInstances_SelectedIndexChanged);
            // 
            // btnRefresh
            // 
            this.btnRefresh.Location = new Point(410, 18);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new Size(75, 24);
            this.btnRefresh.TabIndex = 1;
            this.btnRefresh.Text = "刷新";
            this.btnRefresh.Click += new EventHandler(this.btnRefresh_Click);
            // 
            // lblApplicant
            // 
            this.lblApplicant.AutoSize = true;
            this.lblApplicant.Location = new Point(20, 63);
            this.lblApplicant.Name = "lblApplicant";
            this.lblApplicant.Text = "申请人：";
            // 
            // txtApplicant
            // 
            this.txtApplicant.Location = new Point(100, 60);
            this.txtApplicant.Name = "txtApplicant";
            this.txtApplicant.ReadOnly = true;
            this.txtApplicant.Size = new Size(200, 21);
            this.txtApplicant.TabIndex = 2;
            // 
            // lblAmount
            // 
            this.lblAmount.AutoSize = true;
            this.lblAmount.Location = new Point(20, 98);
            this.lblAmount.Name = "lblAmount";
            this.lblAmount.Text = "金额：";
            // 
            // numAmount
            // 
            this.numAmount.DecimalPlaces = 2;
            this.numAmount.Location = new Point(100, 95);
            this.numAmount.Maximum = new decimal(1000000);
            this.numAmount.Name = "numAmount";
            this.numAmount.Size = new Size(200, 21);
            this.numAmount.TabIndex = 3;
            // 
            // lblReason
            // 
            this.lblReason.AutoSize = true;
            this.lblReason.Location = new Point(20, 133);
            this.lblReason.Name = "lblReason";
            this.lblReason.Text = "事由：";
            // 
            // txtReason
            // 
            this.txtReason.Location = new Point(100, 130);
            this.txtReason.Multiline = true;
            this.txtReason.Name = "txtReason";
            this.txtReason.Size = new Size(385, 80);
            this.txtReason.TabIndex = 4;
            // 
            // lblState
            // 
            this.lblState.AutoSize = true;
            this.lblState.Location = new Point(20, 223);
            this.lblState.Name = "lblState";
            this.lblState.Text = "状态：";
            // 
            // lblStateValue
            // 
            this.lblStateValue.AutoSize = true;
            this.lblStateValue.Location = new Point(100, 223);
            this.lblStateValue.Name = "lblStateValue";
            // 
            // btnNew
            // 
            this.btnNew.Location = new Point(100, 255);
            this.btnNew.Name = "btnNew";
            this.btnNew.Size = new Size(75, 24);
            this.btnNew.TabIndex = 5;
            this.btnNew.Text = "新建";
            this.btnNew.Click += new EventHandler(this.btnNew_Click);
            // 
            // btnSave
            // 
            this.btnSave.Location = new Point(180, 255);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(75, 24);
            this.btnSave.TabIndex = 6;
            this.btnSave.Text = "保存";
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            // 
            // btnSubmit
            // 
            this.btnSubmit.Location = new Point(260, 255);
            this.btnSubmit.Name = "btnSubmit";
            this.btnSubmit.Size = new Size(75, 24);
            this.btnSubmit.TabIndex = 7;
            this.btnSubmit.Text = "提交";
            this.btnSubmit.Click += new EventHandler(this.btnSubmit_Click);
            // 
            // btnApprove
            // 
            this.btnApprove.Location = new Point(340, 255);
            this.btnApprove.Name = "btnApprove";
            this.btnApprove.Size = new Size(75, 24);
            this.btnApprove.TabIndex = 8;
            this.btnApprove.Text = "审批";
            this.btnApprove.Click += new EventHandler(this.btnApprove_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new Point(420, 255);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(65, 24);
            this.btnClose.TabIndex = 9;
            this.btnClose.Text = "关闭";
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // ExpenseForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.lblInstance);
            this.Controls.Add(this.cboInstances);
            this.Controls.Add(this.btnRefresh);
            this.Controls.Add(this.lblApplicant);
            this.Controls.Add(this.txtApplicant);
            this.Controls.Add(this.lblAmount);
            this.Controls.Add(this.numAmount);
            this.Controls.Add(this.lblReason);
            this.Controls.Add(this.txtReason);
            this.Controls.Add(this.lblState);
            this.Controls.Add(this.lblStateValue);
            this.Controls.Add(this.btnNew);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnSubmit);
            this.Controls.Add(this.btnApprove);
            this.Controls.Add(this.btnClose);
            this.Name = "ExpenseForm";
            this.Size = new Size(520, 300);
            ((ISupportInitialize)(this.numAmount)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
