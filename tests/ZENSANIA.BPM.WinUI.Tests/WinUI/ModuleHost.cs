/*
 * Gives each module test the host's setup. The constructor points the store at a new temp folder,
 * seeds two accounts, registers a WorkflowService and shows an empty shell form; Dispose undoes
 * each of these and deletes the folder. Tests seed data with Flow and Instance, then call Start,
 * which logs in before creating, docking and starting a module. They drive the module with Get,
 * Click, Select and Answer and read results with Rows. Answer handles modal dialogs: a timer that
 * ticks inside each dialog's message loop finds the dialogs one by one and answers them in order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Workflow.Activities;
using System.Workflow.ComponentModel.Serialization;
using System.Xml;
using Xunit;
using ZENSANIA.BPM.Activities;
using ZENSANIA.BPM.BLL;
using ZENSANIA.BPM.Entities;
using ZENSANIA.Explorer.Entities;
using ZENSANIA.Modularization;
using ZENSANIA.Services;

namespace ZENSANIA.BPM.WinUI.Tests.WinUI
{
    /// <summary>
    /// The host's part for the module tests: a fresh store, a shown shell with a session for the
    /// login, the model's service registered; modules are created, docked and started as the host does.
    /// </summary>
    public abstract class ModuleHost : IDisposable
    {
        protected readonly Form Shell = new Form();
        protected readonly IWorkflowService Service = new WorkflowService();
        /// <summary>
        /// Unique to each test object, so every test begins with an empty store and cannot see
        /// another test's data.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "bpm-ui-" + Guid.NewGuid().ToString("N"));

        protected ModuleHost()
        {
            // Must be set before the account saves below, because those saves and every later one
            // go to this folder.
            Environment.SetEnvironmentVariable("ZENSANIA_DATA", folder);
            new Account { LoginID = "alice", Name = "Alice" }.Save();
            new Account { LoginID = "bob", Name = "Bob", Roles = "mgr" }.Save();
            // RuntimeTests fetches this same service instance back from the container.
            ServiceContainer.AddService<IWorkflowService>(Service);
            Shell.Show();
        }

        public void Dispose()
        {
            Shell.Dispose();
            // Cleared so that a later test cannot pick up this test's application, session or
            // module.
            ZENSANIA.Application.Instance = null;
            Environment.SetEnvironmentVariable("ZENSANIA_DATA", null);
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
        }

        /// <summary>As the host does: the application with the shell and a session for the login.</summary>
        protected void Login(string login)
        {
            Account account = new Account { LoginID = login };
            account.Read();
            // Replaces any earlier application, so a second Login within one test switches the
            // session while keeping the same shell.
            ZENSANIA.Application.Instance = new ZENSANIA.Application(Shell, new ZENSANIA.Sessions.Session(account));
        }

        /// <summary>
        /// Logs in, then creates the module, fills the shell with it and makes it the application's
        /// module before calling its start method. The start method is found by reflection as the
        /// only public method carrying ModuleStartAttribute, inherited attributes included; if
        /// there is none, or more than one, Single throws.
        /// </summary>
        protected T Start<T>(string login) where T : Control, new()
        {
            Login(login);
            T module = new T { Dock = DockStyle.Fill };
            Shell.Controls.Add(module);
            ZENSANIA.Application.Instance.Module = module;
            typeof(T).GetMethods().Single(m => m.IsDefined(typeof(ModuleStartAttribute), true)).Invoke(module, null);
            return module;
        }

        /// <summary>A flow Draft (account alice) -> Check (role mgr) -> Done, published unless asked not to.</summary>
        protected string Flow(string name, bool publish = true)
        {
            // The activity's initial and completed state names match the definition root's and are
            // built from the same three names.
            MainWorkflowActivity flow = new MainWorkflowActivity("Flow") { InitialStateName = "Draft", CompletedStateName = "Done" };
            WFDefineRoot root = new WFDefineRoot { FlowID = Guid.NewGuid().ToString(), Name = name, Module = "人事", InitialState = "Draft", CompletedState = "Done" };
            root.Rules = ZENSANIA.BPM.WinUI.Properties.BpmResources.defaultrules;
            foreach (string state in new[] { "Draft", "Check", "Done" })
            {
                StateActivity activity = new StateActivity(state);
                // Done is the final state and has no event. Draft moves to Check and Check moves
                // to Done, each after a wait-for-approval event.
                if (state != "Done")
                {
                    EventDrivenActivity driven = new EventDrivenActivity(state + "Event");
                    driven.Activities.Add(new WaitApprovalEventActivity(state + "Wait"));
                    driven.Activities.Add(new SetStateActivity(state + "Set") { TargetStateName = state == "Draft" ? "Check" : "Done" });
                    activity.Activities.Add(driven);
                }
                flow.Activities.Add(activity);
                // States are added in order, so States[0] is Draft and States[1] is Check in the
                // permissions below.
                root.States.Add(new WFState { ID = Guid.NewGuid().ToString(), Name = state });
            }
            // The activity tree is serialized to XOML text and stored with the definition.
            StringWriter text = new StringWriter();
            using (XmlWriter writer = XmlWriter.Create(text))
                new WorkflowMarkupSerializer().Serialize(writer, flow);
            root.Xoml = text.ToString();
            // alice gets type 2 on the flow and on Draft, and role mgr gets type 1 on Check; that
            // grant is why bob, who holds mgr, can approve.
            root.Permissions.Add(new ACL { PObject = root.FlowID, Privileger = "alice", PType = 2 });
            root.Permissions.Add(new ACL { PObject = root.States[0].ID, Privileger = "alice", PType = 2 });
            root.Permissions.Add(new ACL { PObject = root.States[1].ID, Privileger = "mgr", PType = 1 });
            Service.SaveWFDefine(root);
            if (publish)
                Service.PublishWorkflow(new Guid(root.FlowID), "admin");
            return root.FlowID;
        }

        /// <summary>An instance of the flow created by alice; steps 1 submits it, 2 has bob approve it too (complete).</summary>
        protected string Instance(string flowID, int steps, int daysAgo = 0)
        {
            // Always created by alice; steps of 0 or less leave a draft. For example, steps 2
            // submits with the comment and then has bob approve, which reaches Done.
            Guid id = Service.CreateWorkflow(new Guid(flowID), null, "alice").InstanceId;
            if (steps > 0)
                Assert.Null(Service.Submit(id, "alice", "请审批").Error);
            if (steps > 1)
                Assert.Null(Service.Approval(id, "bob", true, "同意").Error);
            // Backdating rewrites the stored CreateTime after the steps have run, so date filters
            // see an old instance; daysAgo 10, for example, falls outside a seven-day window.
            if (daysAgo > 0)
            {
                WFInstance instance = new WFInstance { ID = id.ToString() };
                instance.Read();
                instance.CreateTime = DateTime.Now.AddDays(-daysAgo);
                instance.Save();
            }
            return id.ToString();
        }

        internal static T Get<T>(object owner, string field)
        {
            // Looks up an instance field, public or not, on the owner's runtime type; an unknown
            // name makes GetField return null, and the call then fails.
            return (T)owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        internal static void Click(object owner, string field)
        {
            object item = Get<object>(owner, field);
            // Tool strip items and buttons both offer PerformClick but through different types,
            // hence the split; any other field type fails the Button cast.
            if (item is ToolStripItem)
                ((ToolStripItem)item).PerformClick();
            else
                ((Button)item).PerformClick();
        }

        /// <summary>The names (WFDefine) or IDs (WFInstance, WFRecord's LoginID) of the grid's bound rows.</summary>
        internal static List<string> Rows(DataGridView grid)
        {
            // Rows with no bound item are skipped. Any bound item that is neither a WFDefine nor a
            // WFInstance is cast to WFRecord and shown as login:action.
            return grid.Rows.Cast<DataGridViewRow>().Select(r => r.DataBoundItem).Where(o => o != null)
                .Select(o => o is WFDefine ? ((WFDefine)o).Name : o is WFInstance ? ((WFInstance)o).ID : ((WFRecord)o).LoginID + ":" + ((WFRecord)o).Action).ToList();
        }

        internal static void Select(DataGridView grid, int row)
        {
            // The selection is cleared before the current cell moves to the row, so exactly that
            // row is current and selected.
            grid.ClearSelection();
            grid.CurrentCell = grid.Rows[row].Cells[0];
            grid.Rows[row].Selected = true;
        }

        /// <summary>
        /// Runs the action; each modal dialog it opens is handed, from a timer, to the next answer
        /// (dialogs beyond the answers are cancelled). Returns the dialogs seen, in order.
        /// </summary>
        internal static List<Form> Answer(Action action, params Action<Form>[] answers)
        {
            // Dialogs answered or rejected so far; each dialog is taken only once.
            List<Form> seen = new List<Form>();
            Exception failure = null;
            // A Windows Forms timer ticks on the UI thread, so it keeps firing inside the modal
            // loop of each dialog the action opens while the action itself is blocked.
            using (Timer timer = new Timer { Interval = 100 })
            {
                timer.Tick += delegate
                {
                    // The last open, modal, visible form not yet seen is taken as the newest
                    // dialog; when no such form is up, the tick does nothing.
                    Form dialog = System.Windows.Forms.Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible && !seen.Contains(f));
                    if (dialog == null)
                        return;
                    seen.Add(dialog);
                    try
                    {
                        // A dialog beyond the given answers counts as a failure: it is cancelled,
                        // and the error later fails the whole call.
                        if (seen.Count > answers.Length)
                            throw new InvalidOperationException("unexpected dialog " + dialog.GetType().Name + " " + dialog.Text);
                        answers[seen.Count - 1](dialog);
                    }
                    catch (Exception e)
                    {
                        // Only the first failure is kept. A failed answer, such as a failing
                        // assertion, cancels its dialog so that the action can return.
                        failure = failure ?? e;
                        dialog.DialogResult = DialogResult.Cancel;
                    }
                };
                timer.Start();
                action();
            }
            // Thrown only after the action has returned and the timer is disposed, wrapping the
            // first failure.
            if (failure != null)
                throw new Exception("dialog answer failed", failure);
            return seen;
        }

        internal static void Ok(Form dialog)
        {
            dialog.DialogResult = DialogResult.OK;
        }

        internal static void Cancel(Form dialog)
        {
            dialog.DialogResult = DialogResult.Cancel;
        }

        /// <summary>Picks the workflow named in the search dialog the way a user does: type, click the (only) listed row, OK.</summary>
        internal static Action<Form> Pick(string name)
        {
            // Assumes the typed text filters the list so that row 0 is the wanted workflow; the
            // select button must be enabled once a row is selected.
            return dialog =>
            {
                WorkflowSearchUi.WorkflowSearchForm search = (WorkflowSearchUi.WorkflowSearchForm)dialog;
                search.txtSearch.Text = name;
                Get<DataGridView>(search, "dgList").Rows[0].Selected = true;
                Assert.True(search.selectButton.Enabled);
                search.selectButton.PerformClick();
            };
        }

        /// <summary>The close button closes the module through Application.CloseModule: AddInClosing, removed, disposed.</summary>
        protected void AssertCloses(Control module, string closeButton)
        {
            object closing = null;
            // Records which add-in the application announces as closing, so the assertion can
            // check it is this module.
            ZENSANIA.Application.Instance.AddInClosing += (s, e) => closing = e.AddIn;
            Click(module, closeButton);
            Assert.Same(module, closing);
            Assert.True(module.IsDisposed);
            Assert.DoesNotContain(module, Shell.Controls.Cast<Control>());
            Assert.Null(ZENSANIA.Application.Instance.Module);
        }
    }
}
