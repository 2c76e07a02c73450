/*
 * Runs the workflow service end to end against a throwaway data folder. xUnit builds a new
 * instance for each test, so the constructor and Dispose wrap every test. The constructor sets
 * ZENSANIA_DATA to a fresh temp folder, registers a new WorkflowService and saves three accounts.
 * Define saves a Draft, Check, Done definition with rights and one variable, and can publish it.
 * The tests then drive instances through the service and check the stored WFInstance, WFRecord and
 * ACL rows.
 */
using System;
using System.IO;
using System.Linq;
using System.Workflow.Activities;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using System.Xml;
using Xunit;
using ZENSANIA.BPM.Activities;
using ZENSANIA.BPM.BLL;
using ZENSANIA.BPM.Entities;
using ZENSANIA.Data.Linq;
using ZENSANIA.Explorer.Entities;
using ZENSANIA.Serialization;
using ZENSANIA.Services;
using ZENSANIA.Workflow;

namespace ZENSANIA.BPM.WinUI.Tests.Model
{
    /// <summary>
    /// The business data handed to Create and Submit; GetWorkflowDataEntity must give back the last
    /// one stored, checked by its No.
    /// </summary>
    public class OrderData : IWorkflowDataEntity
    {
        public string No { get; set; }
    }

    public class WorkflowServiceTests : IDisposable
    {
        /// <summary>
        /// The "N" Guid makes each test's folder unique, so one test's rows never reach another.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "bpm-model-" + Guid.NewGuid().ToString("N"));
        private readonly IWorkflowService service;

        public WorkflowServiceTests()
        {
            // This is set before the accounts below are saved, so they land in this test's folder.
            Environment.SetEnvironmentVariable("ZENSANIA_DATA", folder);
            // AddService replaces any service left by an earlier test, and the service is read
            // back through the container the way callers get it.
            ServiceContainer.AddService<IWorkflowService>(new WorkflowService());
            service = ServiceContainer.GetService<IWorkflowService>();
            // Roles is comma-separated text: bob holds staff and mgr, dave only mgr. carol is
            // never saved, so she has no account or right.
            new Account { LoginID = "alice", Roles = "staff" }.Save();
            new Account { LoginID = "bob", Roles = "staff, mgr" }.Save();
            new Account { LoginID = "dave", Roles = "mgr" }.Save();
        }

        /// <summary>
        /// Setting the variable to null removes it from the process, and the folder is deleted with
        /// everything in it.
        /// </summary>
        public void Dispose()
        {
            Environment.SetEnvironmentVariable("ZENSANIA_DATA", null);
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
        }

        /// <summary>Draft -> Check -> Done; a null target leaves the state without a SetStateActivity.</summary>
        private static string Xoml(string draftTarget, string checkTarget)
        {
            // Builds a state machine that starts at Draft and completes at Done; Done gets no
            // event. For example, Xoml("Check", "Done") chains Draft to Check to Done.
            MainWorkflowActivity flow = new MainWorkflowActivity("Flow");
            flow.InitialStateName = "Draft";
            flow.CompletedStateName = "Done";
            flow.Activities.Add(State("Draft", draftTarget));
            flow.Activities.Add(State("Check", checkTarget));
            flow.Activities.Add(new StateActivity("Done"));
            // The XmlWriter is disposed before text is read, so its buffered output is flushed
            // into the StringWriter.
            StringWriter text = new StringWriter();
            using (XmlWriter writer = XmlWriter.Create(text))
                new WorkflowMarkupSerializer().Serialize(writer, flow);
            return text.ToString();
        }

        /// <summary>
        /// Activity names come from the state name, such as DraftEvent, DraftWait and DraftSet, so
        /// they stay unique across states.
        /// </summary>
        private static StateActivity State(string name, string target)
        {
            EventDrivenActivity driven = new EventDrivenActivity(name + "Event");
            driven.Activities.Add(new WaitApprovalEventActivity(name + "Wait"));
            if (target != null)
                driven.Activities.Add(new SetStateActivity(name + "Set") { TargetStateName = target });
            StateActivity state = new StateActivity(name);
            state.Activities.Add(driven);
            return state;
        }

        /// <summary>Draft is handled by the account alice, Check by the role mgr.</summary>
        private WFDefineRoot Define(bool publish, string checkTarget = "Done")
        {
            // A fresh FlowID per call keeps every definition a separate flow.
            WFDefineRoot root = new WFDefineRoot { FlowID = Guid.NewGuid().ToString(), Name = "请假", InitialState = "Draft", CompletedState = "Done" };
            root.Xoml = Xoml("Check", checkTarget);
            // States are added in this order, so States[0] is Draft and States[1] is Check in the
            // rights below.
            foreach (string name in new[] { "Draft", "Check", "Done" })
                root.States.Add(new WFState { ID = Guid.NewGuid().ToString(), Name = name });
            // PType 2 marks an account login and 1 a role name, matching PrivilegerType. The first
            // right is on the flow itself, which gives the three rights the first test counts.
            root.Permissions.Add(new ACL { PObject = root.FlowID, Privileger = "alice", PType = 2 });
            root.Permissions.Add(new ACL { PObject = root.States[0].ID, Privileger = "alice", PType = 2 });
            root.Permissions.Add(new ACL { PObject = root.States[1].ID, Privileger = "mgr", PType = 1 });
            // Variables are stored as VariableDefine XML text holding one Int32 variable, days.
            VariableDefine variables = new VariableDefine();
            variables.Variables.Add(new Variable { Name = "days", VType = "System.Int32" });
            root.Variables = SerializeHelper.SerializeXml(variables);
            service.SaveWFDefine(root);
            // Only a published flow can start instances, as
            // CreateIsRefusedForAnUnpublishedDefinition shows.
            if (publish)
                service.PublishWorkflow(new Guid(root.FlowID), "admin");
            return root;
        }

        /// <summary>
        /// Reads the current stored row by ID, so assertions see the state the last service call
        /// left.
        /// </summary>
        private static WFInstance Instance(Guid id)
        {
            WFInstance instance = new WFInstance { ID = id.ToString() };
            instance.Read();
            return instance;
        }

        [Fact]
        public void DefinitionIsSavedAndReadBackWithStatesRightsAndVariables()
        {
            // Saving works without publishing. LMTime is filled by the save, and each state gets
            // the root's FlowID even though Define never sets it.
            WFDefineRoot root = Define(false);
            WFDefineRoot read = service.GetWFDefineRoot(new Guid(root.FlowID));
            Assert.Equal("请假", read.Name);
            Assert.NotEqual(default(DateTime), read.LMTime);
            Assert.Equal(new[] { "Check", "Done", "Draft" }, read.States.Select(s => s.Name).OrderBy(n => n));
            Assert.All(read.States, s => Assert.Equal(root.FlowID, s.FlowID));
            Assert.Equal(3, read.Permissions.Count);
            Assert.Equal("days", SerializeHelper.DeserializeXml<VariableDefine>(read.Variables).Variables.Single().Name);

            // Saving again replaces the states and drops the rights of a removed state.
            WFState check = read.States.Single(s => s.Name == "Check");
            // Check and its one right are removed, leaving the flow and Draft rights. The second
            // save must also delete Check's ACL row from the store. An unknown FlowID reads back
            // as null.
            read.States.Remove(check);
            read.Permissions.RemoveAll(a => a.PObject == check.ID);
            service.SaveWFDefine(read);
            WFDefineRoot again = service.GetWFDefineRoot(new Guid(root.FlowID));
            Assert.Equal(2, again.States.Count);
            Assert.Equal(2, again.Permissions.Count);
            Assert.Empty(new DataEntityQuery<ACL>().Where(a => a.PObject == check.ID));
            Assert.Null(service.GetWFDefineRoot(Guid.NewGuid()));
        }

        [Fact]
        public void CreateIsRefusedForAnUnpublishedDefinition()
        {
            // The refusal comes back in result.Error rather than as an exception, and no instance
            // row is written.
            WFDefineRoot root = Define(false);
            WorkflowResult result = service.CreateWorkflow(new Guid(root.FlowID), null, "alice");
            Assert.NotNull(result.Error);
            Assert.Empty(new DataEntityQuery<WFInstance>());
        }

        [Fact]
        public void SubmitIsRefusedForALoginWithoutRights()
        {
            WFDefineRoot root = Define(true);
            Guid id = service.CreateWorkflow(new Guid(root.FlowID), null, "alice").InstanceId;
            // carol has no right at all; bob's role mgr has rights on Check, not on Draft.
            Assert.NotNull(service.Submit(id, "carol", "x").Error);
            // bob's mgr right is on Check, so he cannot approve while the instance is in Draft.
            Assert.NotNull(service.Approval(id, "bob", true, "x").Error);
            Assert.Equal("Draft", Instance(id).State);
            // In the initial state only the creator handles it, not alice with Draft's right.
            Guid carols = service.CreateWorkflow(new Guid(root.FlowID), null, "carol").InstanceId;
            Assert.NotNull(service.Submit(carols, "alice", "x").Error);
            Assert.Empty(new DataEntityQuery<WFRecord>());
        }

        [Fact]
        public void SubmitApproveAndRejectMoveTheInstanceUntilItCompletes()
        {
            // Trace: create with A1 gives Draft, submit with A2 gives Check, bob's rejection gives
            // Draft, the resubmit gives Check, and bob's approval gives Done. That makes four
            // records in DealTime order.
            WFDefineRoot root = Define(true);
            WorkflowResult created = service.CreateWorkflow(new Guid(root.FlowID), new OrderData { No = "A1" }, "alice");
            Assert.Null(created.Error);
            Assert.Equal(new Guid(root.FlowID), created.FlowID);
            Guid id = created.InstanceId;
            Assert.Equal("Draft", Instance(id).State);

            // Submitting with data replaces the stored entity, which is why A2, not A1, is read
            // back at the end.
            Assert.Null(service.Submit(id, new OrderData { No = "A2" }, "alice", "请批").Error);
            Assert.Equal("Check", Instance(id).State);
            // A false result sends the instance back to Draft, though no SetStateActivity in the
            // XOML points there.
            Assert.Null(service.Approval(id, "bob", false, "不同意").Error);
            Assert.Equal("Draft", Instance(id).State);
            service.Submit(id, "alice", "再请");
            WorkflowResult done = service.Approval(id, "bob", true, "同意");

            Assert.True(done.IsComplete);
            WFInstance instance = Instance(id);
            Assert.Equal("Done", instance.State);
            // Completion also stamps ActEndTime.
            Assert.NotNull(instance.ActEndTime);
            Assert.True(service.GetWorkFlowResult(id).IsComplete);
            Assert.Equal("A2", ((OrderData)service.GetWorkflowDataEntity(id).DataEntity).No);
            Assert.Equal(new[] { "请批", "不同意", "再请", "同意" },
                new DataEntityQuery<WFRecord>().Where(r => r.InstanceID == instance.ID).OrderBy(r => r.DealTime).Select(r => r.Comment));
        }

        [Fact]
        public void ToDoAndDoneQueriesFilter()
        {
            // Check has no SetStateActivity: handling it keeps the state and adds the handler.
            WFDefineRoot root = Define(true, null);
            // Check has no SetStateActivity, so approving it leaves the state at Check.
            Guid id = service.CreateWorkflow(new Guid(root.FlowID), null, "alice").InstanceId;
            // A today-to-tomorrow window covers an instance created now.
            DateTime from = DateTime.Today, to = DateTime.Today.AddDays(1);

            // An empty flow ID lists alice's item, while a random flow ID or a window ending at
            // today's midnight hides it.
            Assert.Single(service.GetToDoWorkflows("alice", string.Empty, from, to));
            Assert.Empty(service.GetToDoWorkflows("bob", string.Empty, from, to));
            Assert.Empty(service.GetToDoWorkflows("alice", Guid.NewGuid().ToString(), from, to));
            Assert.Empty(service.GetToDoWorkflows("alice", root.FlowID, from.AddDays(-7), from));

            // After the submit, the item moves from alice to the mgr role.
            service.Submit(id, "alice", null);
            Assert.Empty(service.GetToDoWorkflows("alice", root.FlowID, from, to));
            Assert.Single(service.GetToDoWorkflows("bob", root.FlowID, from, to));

            // The state stays Check and bob is recorded as handler. So bob no longer sees it,
            // while dave, also mgr, still does.
            service.Approval(id, "bob", true, null);
            Assert.Equal("bob", Instance(id).Handlers);
            Assert.Empty(service.GetToDoWorkflows("bob", root.FlowID, from, to));
            Assert.Single(service.GetToDoWorkflows("dave", root.FlowID, from, to));

            // alice's submit is listed as done with a ProcessTime. dave handled nothing, and the
            // last-week window holds nothing.
            Assert.NotNull(service.GetDoWorkflows("alice", root.FlowID, from, to, 0).Single().ProcessTime);
            Assert.Empty(service.GetDoWorkflows("alice", root.FlowID, from, to, 1));
            Assert.Empty(service.GetDoWorkflows("dave", root.FlowID, from, to, 0));
            Assert.Empty(service.GetDoWorkflows("alice", root.FlowID, from.AddDays(-7), from, 0));
        }

        [Fact]
        public void VerificationListsABadSetStateTarget()
        {
            // Valid XOML passes without throwing. A SetStateActivity aimed at the missing state
            // Nowhere throws, with an error text naming the target.
            service.VerifyWorkflow(Xoml("Check", "Done"), null, null);
            WorkflowValidationFailedException e = Assert.Throws<WorkflowValidationFailedException>(
                () => service.VerifyWorkflow(Xoml("Nowhere", "Done"), null, null));
            Assert.Contains(e.Errors.Cast<ValidationError>(), err => err.ErrorText.Contains("Nowhere"));
        }
    }
}
