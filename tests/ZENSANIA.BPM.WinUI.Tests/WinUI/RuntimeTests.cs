/*
 * Tests the workflow runtime that add-ins use, on top of the host's fresh store and shell. The
 * constructor stores and publishes a fixed three-state flow whose ID matches the ExpenseAddIn
 * attribute, grants each working state to a role and logs in the employee. Tests create an
 * instance through the add-in, then submit, approve, reject or save through the runtime. Meanwhile
 * a timer fills in the comment dialog the runtime opens and clicks its button. The add-in types
 * differ only in the attributes or interface they carry, which decide how the runtime and
 * WorkflowHelper find the flow, instance ID and start method.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Windowing;
using Xunit;
using ZENSANIA.BPM.BLL;
using ZENSANIA.BPM.Entities;
using ZENSANIA.Data.Linq;
using ZENSANIA.Explorer;
using ZENSANIA.Explorer.Entities;
using ZENSANIA.Modularization;
using ZENSANIA.Services;
using ZENSANIA.Sessions;
using ZENSANIA.Workflow;

namespace ZENSANIA.BPM.WinUI.Tests.WinUI
{
    /// <summary>
    /// The data entity stored with each instance; the tests check that Submit, Approval and Save
    /// replace it.
    /// </summary>
    public class ExpenseData : IWorkflowDataEntity
    {
        public string Text { get; set; }
    }

    /// <summary>
    /// Ties the add-in to the stored flow by the same ID the constructor uses and names the data
    /// entity type.
    /// </summary>
    [WorkflowAddIn(Flow, "报销", TDataEntity = typeof(ExpenseData))]
    public class ExpenseAddIn
    {
        public const string Flow = "9b0c2a47-31f4-4a5e-9d8e-2f6c1b7e4a10";
        /// <summary>
        /// Counts calls to the start method so that StartAddIn can be checked.
        /// </summary>
        public int Started;

        /// <summary>
        /// The runtime takes the instance to act on from this property, and Create sets it.
        /// </summary>
        [WorkflowInstanceId]
        public Guid InstanceId { get; set; }

        [ModuleStart]
        public void StartEx() { Started++; }
    }

    /// <summary>
    /// Has an instance ID and an AddInStart method but no WorkflowAddIn attribute, so the runtime
    /// returns an ArgumentException for it.
    /// </summary>
    public class UnmarkedAddIn
    {
        [WorkflowInstanceId]
        public Guid InstanceId { get; set; }

        [AddInStart]
        public void Go() { }
    }

    /// <summary>
    /// Marked for the flow but without an instance ID property; submitting it must return an error.
    /// </summary>
    [WorkflowAddIn(ExpenseAddIn.Flow, "报销")]
    public class NoInstanceIdAddIn { }

    /// <summary>
    /// Records the arguments that WorkflowHelper passes to IAddIn.Start.
    /// </summary>
    public class PlainAddIn : IAddIn
    {
        public object[] Args;
        public void Start(object[] args) { Args = args; }
        public string Description { get { return "plain"; } }
    }

    public class RuntimeTests : ModuleHost
    {
        // 申请 (employee) -> 审批 (manager) -> 完成
        private const string Xoml =
            "<ns0:MainWorkflowActivity x:Name=\"报销\" InitialStateName=\"申请\" CompletedStateName=\"完成\" xmlns:ns0=\"clr-namespace:ZENSANIA.BPM.Activities;Assembly=ZENSANIA.BPM\" xmlns:x=\"http://schemas.microsoft.com/winfx/2006/xaml\" xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/workflow\">" +
            "<StateActivity x:Name=\"申请\"><EventDrivenActivity x:Name=\"提交\"><ns0:WaitApprovalEventActivity x:Name=\"等待提交\" /><SetStateActivity x:Name=\"转审批\" TargetStateName=\"审批\" /></EventDrivenActivity></StateActivity>" +
            "<StateActivity x:Name=\"审批\"><EventDrivenActivity x:Name=\"审核\"><ns0:WaitApprovalEventActivity x:Name=\"等待审批\" /><SetStateActivity x:Name=\"转完成\" TargetStateName=\"完成\" /></EventDrivenActivity></StateActivity>" +
            "<StateActivity x:Name=\"完成\" /></ns0:MainWorkflowActivity>";

        /// <summary>
        /// Each test object gets a new runtime and add-in, so InstanceId and Started begin at their
        /// defaults in every test.
        /// </summary>
        private readonly IWorkflowRuntime runtime = new WorkflowRuntime();
        private readonly ExpenseAddIn addIn = new ExpenseAddIn();

        /// <summary>As the host does: the store, the service, the runtime, the shell and a login.</summary>
        public RuntimeTests()
        {
            // Runs after the base constructor, which has already created the store and registered
            // the workflow service fetched below.
            new Account { LoginID = "emp", Name = "员工", Roles = "employee" }.Save();
            new Account { LoginID = "mgr", Name = "经理", Roles = "manager" }.Save();
            ServiceContainer.AddService<IWorkflowRuntime>(runtime);
            WFDefineRoot root = new WFDefineRoot { FlowID = ExpenseAddIn.Flow, Name = "报销", InitialState = "申请", CompletedState = "完成", Xoml = Xoml };
            // Indexed by the state count after each add: the first state goes to employee, the
            // second to manager, and the completed state gets no permission.
            string[] handlers = { "employee", "manager", null };
            foreach (string name in new[] { "申请", "审批", "完成" })
            {
                WFState state = new WFState { ID = Guid.NewGuid().ToString(), Name = name };
                root.States.Add(state);
                if (handlers[root.States.Count - 1] != null)
                    root.Permissions.Add(new ACL { PObject = state.ID, Privileger = handlers[root.States.Count - 1], PType = 1, PValue = 1 });
            }
            IWorkflowService service = ServiceContainer.GetService<IWorkflowService>();
            service.SaveWFDefine(root);
            service.PublishWorkflow(new Guid(root.FlowID), "admin");
            // The employee is logged in for create and submit; the approval steps log in as mgr
            // later.
            Login("emp");
        }

        /// <summary>Once the comment dialog of that type is open, types the comment and clicks the button.</summary>
        private static void Answer(Type dialog, string button, string comment)
        {
            // Must be armed before the call that opens the dialog, because that call blocks in the
            // dialog's modal loop. The timer keeps polling until a visible form of exactly that
            // type appears, then disposes itself on that first match.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                Form form = System.Windows.Forms.Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType() == dialog && f.Visible);
                if (form == null)
                    return;
                timer.Dispose();
                (Get<TextBox>(form, "commentTextBox")).Text = comment;
                (Get<Button>(form, button)).PerformClick();
            };
            timer.Start();
        }

        private Guid Create(string text)
        {
            // Creates through the add-in; its attribute decides the flow, which is checked against
            // the fixed ID.
            WorkflowResult created = runtime.CreateWorkflow(addIn, new ExpenseData { Text = text });
            Assert.Null(created.Error);
            Assert.Equal(new Guid(ExpenseAddIn.Flow), created.FlowID);
            // Stored on the add-in so that later runtime calls taking the add-in act on this
            // instance.
            return addIn.InstanceId = created.InstanceId;
        }

        private static WFInstance Read(Guid id)
        {
            WFInstance instance = new WFInstance { ID = id.ToString() };
            instance.Read();
            return instance;
        }

        [Fact]
        public void CreateSubmitAndApproveRunTheFlowWithCommentsAndData()
        {
            Guid id = Create("差旅");
            // Submitting through the add-in opens this comment dialog, and the typed comment
            // becomes the record's comment.
            Answer(typeof(Feedback.CommentForm), "okButton", "请审批");
            WorkflowResult submitted = runtime.Submit(addIn, new ExpenseData { Text = "差旅费" });
            Assert.Null(submitted.Error);
            Assert.Equal(id, submitted.InstanceId);
            // Submit moves the instance from the initial state to the approval state.
            Assert.Equal("审批", Read(id).State);
            // Exactly one record exists after a single submit.
            WFRecord record = new DataEntityQuery<WFRecord>().Single();
            Assert.Equal(new[] { "emp", "请审批" }, new[] { record.LoginID, record.Comment });

            // The manager approves in the next state.
            Login("mgr");
            // Approval opens a different comment form type, answered here with its approve button.
            Answer(typeof(ApprovalDialogs.CommentForm), "approveButton", "同意报销");
            WorkflowResult approved = runtime.Approval(addIn);
            Assert.Null(approved.Error);
            Assert.True(approved.IsComplete);
            Assert.True(runtime.GetWorkFlowResult(id).IsComplete);
            Assert.Contains(new DataEntityQuery<WFRecord>().ToList(), r => r.LoginID == "mgr" && r.Comment == "同意报销");
            // The data passed at submit has replaced the data given at create.
            Assert.Equal("差旅费", ((ExpenseData)runtime.GetWorkflowDataEntity(id).DataEntity).Text);
        }

        [Fact]
        public void RejectSendsTheInstanceBackAndSaveKeepsTheData()
        {
            Guid id = Create("办公用品");
            // Submitting by ID with a login and comment opens no dialog.
            Assert.Null(runtime.Submit(id, "emp", "提交").Error);
            Login("mgr");
            Answer(typeof(ApprovalDialogs.CommentForm), "rejectButton", "金额不符");
            // A reject returns the instance to the initial state, and the result is not complete.
            WorkflowResult rejected = runtime.Approval(addIn, new ExpenseData { Text = "办公用品（退回）" });
            Assert.Null(rejected.Error);
            Assert.False(rejected.IsComplete);
            Assert.Equal("申请", Read(id).State);
            Assert.Contains(new DataEntityQuery<WFRecord>().ToList(), r => r.Comment == "金额不符");

            // Save replaces the stored data entity without moving the state.
            Assert.Null(runtime.Save(id, new ExpenseData { Text = "办公用品 200 元" }).Error);
            Assert.Equal("办公用品 200 元", ((ExpenseData)runtime.GetWorkflowDataEntity(id).DataEntity).Text);
        }

        [Fact]
        public void CancelledCommentDialogReturnsCancelAndChangesNothing()
        {
            Guid id = Create("会议");
            // Cancelling the comment dialog gives a result with Cancel set and no error; no state
            // change or record follows.
            Answer(typeof(Feedback.CommentForm), "cancelButton", "不提交");
            WorkflowResult result = runtime.Submit(addIn);
            Assert.True(result.Cancel);
            Assert.Null(result.Error);
            Assert.Equal(id, result.InstanceId);
            Assert.Equal("申请", Read(id).State);
            Assert.Empty(new DataEntityQuery<WFRecord>());
        }

        [Fact]
        public void NullOrUnmarkedAddInsGiveErrorResults()
        {
            // Bad add-ins come back as error results rather than thrown exceptions: null gives
            // ArgumentNullException, and an add-in without WorkflowAddIn gives ArgumentException.
            Assert.IsType<ArgumentNullException>(runtime.CreateWorkflow(null, null).Error);
            Assert.IsType<ArgumentException>(runtime.CreateWorkflow(new UnmarkedAddIn(), null).Error);
            Assert.IsType<ArgumentNullException>(runtime.Submit(null).Error);
            Assert.IsType<ArgumentException>(runtime.Approval(new UnmarkedAddIn()).Error);
            Assert.NotNull(runtime.Submit(new NoInstanceIdAddIn()).Error);
            // None of these calls stored an instance.
            Assert.Empty(new DataEntityQuery<WFInstance>());

            // A marked add-in with no instance yet returns at once, without a dialog or an error.
            WorkflowResult none = runtime.Approval(addIn);
            Assert.Null(none.Error);
            Assert.False(none.Cancel);
        }

        [Fact]
        public void StartAddInRunsTheModuleStartMethodOrIAddInStart()
        {
            // The add-in's ModuleStart method is called, so Started goes from 0 to 1.
            WorkflowHelper.StartAddIn(addIn);
            Assert.Equal(1, addIn.Started);

            PlainAddIn plain = new PlainAddIn();
            // An IAddIn is started with three arguments: the shell, the logged-in account and the
            // session.
            WorkflowHelper.StartAddIn(plain);
            Assert.Same(Shell, plain.Args[0]);
            Assert.Equal("emp", ((IAccount)plain.Args[1]).LoginID);
            Assert.Same(ZENSANIA.Application.Instance.Session, plain.Args[2]);
        }

        [Fact]
        public void FindModuleStartMethodAndSetInstanceIdFollowTheAttributes()
        {
            // Methods marked ModuleStart or AddInStart are both found; a type with neither gives
            // null.
            Assert.Equal("StartEx", WorkflowHelper.FindModuleStartMethod(addIn).Name);
            Assert.Equal("Go", WorkflowHelper.FindModuleStartMethod(new UnmarkedAddIn()).Name);
            Assert.Null(WorkflowHelper.FindModuleStartMethod(new PlainAddIn()));

            Guid id = Guid.NewGuid();
            // The id is written to the property marked WorkflowInstanceId.
            WorkflowHelper.SetInstanceId(addIn, false, id);
            Assert.Equal(id, addIn.InstanceId);
        }
    }
}
