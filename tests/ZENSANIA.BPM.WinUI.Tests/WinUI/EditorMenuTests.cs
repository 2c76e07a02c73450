/*
 * Provides EditorDesigner, the fixture the editor tests share, and tests the per-activity editors
 * opened from the designer's context menu. The constructor builds a workflow tree and a rule set
 * in code and serializes both to markup. It then feeds them to a design site hosted in the shell
 * and registered with the definition editor. Edit selects an activity and clicks the last context
 * menu entry. Dialog finds the modal dialog a click opens and runs an answer against it; answers
 * may call Dialog again for nested dialogs. Each test then checks the activity or the editor's
 * rows once the dialog has closed.
 */
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Workflow.Activities;
using System.Workflow.Activities.Rules;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Serialization;
using System.Xml;
using Xunit;
using ZENSANIA.BPM.Activities;
using ZENSANIA.BPM.BLL;
using ZENSANIA.BPM.Entities;
using ZENSANIA.Explorer.Entities;
using WorkflowDefinitionEditor = Session.WorkflowDefinitionEditor;
using WorkflowDesigner;
using static ZENSANIA.BPM.WinUI.Tests.WinUI.ModuleHost;

namespace ZENSANIA.BPM.WinUI.Tests.WinUI
{
    /// <summary>
    /// A designer as the designer form joins it: a design site holding a loaded workflow with one
    /// activity of each kind the menu's editors fit, a fresh definition, alice logged in.
    /// </summary>
    public abstract class EditorDesigner : ModuleHost, IDisposable
    {
        /// <summary>
        /// Passing false keeps the site editable, unlike the read-only site in DesignerTests.
        /// </summary>
        internal readonly DesignSite Site = new DesignSite(false);
        internal static WorkflowDefinitionEditor Editor { get { return WorkflowDefinitionEditor.GetInstance(); } }

        protected EditorDesigner()
        {
            // The mgr role is the privileger the rights selectors offer.
            new Role { Name = "mgr", Caption = "经理" }.Save();
            Login("alice");
            Editor.NewDefinition();
            // Only Draft gets a state row, with ID S1; Done has none, which the state editor test
            // relies on.
            Editor.GetStates().Add(new WFState { ID = "S1", Name = "Draft" });
            Site.Dock = DockStyle.Fill;
            Shell.Controls.Add(Site);
            // Dispose unregisters this site again.
            Editor.SetDesignSite(Site);

            MainWorkflowActivity flow = new MainWorkflowActivity("Flow") { InitialStateName = "Draft", CompletedStateName = "Done" };
            StateActivity draft = new StateActivity("Draft");
            EventDrivenActivity driven = new EventDrivenActivity("DraftEvent");
            IfElseActivity ifElse = new IfElseActivity("Check");
            ifElse.Activities.Add(new IfElseBranchActivity("Yes"));
            // All of these go inside Draft's event-driven activity; DraftSet targets Done.
            foreach (Activity a in new Activity[] { new WaitApprovalEventActivity("Approve"), new DelayActivity("Wait1"), ifElse, new WhileActivity("Loop"), new TerminateActivity("Stop"), new SetStateActivity("DraftSet") { TargetStateName = "Done" } })
                driven.Activities.Add(a);
            draft.Activities.Add(driven);
            flow.Activities.Add(draft);
            flow.Activities.Add(new StateActivity("Done"));
            RuleDefinitions rules = new RuleDefinitions();
            // Cond1 is the one condition that the condition lists start with.
            rules.Conditions.Add(new RuleExpressionCondition("Cond1", new CodeSnippetExpression("this.Amount > 100")));
            Site.SetSourceText(Markup(flow));
            Site.SetResourceFile(Markup(rules));
            // After this call the host holds the tree built from the source text, which Find
            // searches.
            Site.ClearWorkflow();
            Shell.Show();
        }

        void IDisposable.Dispose()
        {
            // The site is unregistered before the host's own Dispose runs.
            Editor.SetDesignSite(null);
            Dispose();
        }

        private static string Markup(object value)
        {
            StringWriter text = new StringWriter();
            // The writer is disposed before the text is read, so its buffered output reaches the
            // StringWriter.
            using (XmlWriter writer = XmlWriter.Create(text))
                new WorkflowMarkupSerializer().Serialize(writer, value);
            return text.ToString();
        }

        /// <summary>The activity by name in the designer's current tree (the root by its name too).</summary>
        internal static Activity Find(string name)
        {
            return Editor.GetActivity().Name == name ? Editor.GetActivity() : Validation.AdvUtil.FindActivityByName(name);
        }

        /// <summary>Selects the activity and clicks the context menu's properties entry; dialogs get the answers.</summary>
        internal Form Edit(string activity, Action<Form> answer)
        {
            ((ISelectionService)Site.GetService(typeof(ISelectionService))).SetSelectedComponents(new object[] { Find(activity) });
            object menu = Site.GetService(typeof(IMenuCommandService));
            // GetEditMenuItems is non-public on the menu command service's type, hence the
            // reflection.
            MenuItem[] items = (MenuItem[])menu.GetType().GetMethod("GetEditMenuItems", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(menu, null);
            // The click opens the editor modally, so Dialog is needed to answer it.
            return Dialog(() => items.Last().PerformClick(), answer);
        }

        /// <summary>
        /// Runs the action; the first modal dialog it opens is handed, from a timer of its own (so
        /// dialogs opened by an answer nest), to the answer. Returns that dialog, null when none.
        /// </summary>
        internal static Form Dialog(Action action, Action<Form> answer)
        {
            Form dialog = null;
            Exception failure = null;
            // Forms already open are excluded, so only a dialog that the action opens can be
            // found.
            List<Form> before = System.Windows.Forms.Application.OpenForms.Cast<Form>().ToList();
            // The ticks run on the UI thread while the modal dialog's message loop runs, polling
            // every 50 ms.
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += delegate
                {
                    // LastOrDefault takes the newest qualifying form; until one is shown and
                    // modal, the tick returns and polls again.
                    dialog = System.Windows.Forms.Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible && !before.Contains(f));
                    if (dialog == null)
                        return;
                    // Stopped before answering, so a nested Dialog call inside the answer uses its
                    // own timer and this one never takes a second dialog.
                    timer.Stop();
                    // A failing answer cancels the dialog so that its modal loop returns to the
                    // action; the failure is rethrown once the action ends.
                    try { answer(dialog); }
                    catch (Exception e) { failure = e; dialog.DialogResult = DialogResult.Cancel; }
                };
                timer.Start();
                // Returns only after the modal dialog closes.
                action();
            }
            if (failure != null)
                throw new Exception("dialog answer failed", failure);
            // If the action returned without a modal dialog appearing, this assert fails the test.
            Assert.NotNull(dialog);
            return dialog;
        }

        /// <summary>The action shows a message box, which is closed.</summary>
        internal static void Refused(Action action)
        {
            // Message boxes are recognised by type name only.
            Assert.Equal("MessageBoxForm", Dialog(action, Cancel).GetType().Name);
        }

        internal static void Put(object owner, string box, string text)
        {
            Get<Control>(owner, box).Text = text;
        }
    }

    public class EditorMenuTests : EditorDesigner
    {
        /// <summary>Each editor refuses an empty name and another activity's name, keeping the dialog open.</summary>
        [Theory]
        [InlineData("Approve", "nameTextBox", "okButton")]
        [InlineData("Loop", "textBoxName", "buttonOK")]
        [InlineData("Yes", "nameTextBox", "okButton")]
        [InlineData("Wait1", "nameTextBox", "okButton")]
        [InlineData("DraftSet", "nameTextBox", "okButton")]
        [InlineData("Stop", "nameTextBox", "okButton")]
        [InlineData("Draft", "nameTextBox", "okButton")]
        public void NamesAreRequiredAndUnique(string activity, string nameBox, string ok)
        {
            Edit(activity, f =>
            {
                // Whitespace counts as an empty name.
                Put(f, nameBox, "  ");
                Refused(() => Click(f, ok));
                // Done is the name of another activity.
                Put(f, nameBox, "Done");
                Refused(() => Click(f, ok));
                // The refused clicks leave the editor open.
                Assert.True(f.Visible);
                Cancel(f);
            });
            // After the cancel, the activity is still found under its old name.
            Assert.NotNull(Find(activity));
        }

        [Fact]
        public void GeneralEditorRenamesAndDescribes()
        {
            Edit("Approve", f =>
            {
                // The approval activity gets the general activity editor.
                Assert.IsType<ActivityEditor.ActivityEditorForm>(f);
                Put(f, "nameTextBox", "Approve2");
                Put(f, "descriptionTextBox", "审批");
                Click(f, "okButton");
            });
            Assert.Equal("审批", Find("Approve2").Description);
        }

        [Fact]
        public void WhileStoresTheTrimmedName()
        {
            // The spaces around the name are trimmed before storing.
            Edit("Loop", f => { Put(f, "textBoxName", " Loop2 "); Click(f, "buttonOK"); });
            Assert.IsType<WhileActivity>(Find("Loop2"));
        }

        [Fact]
        public void DelaySetsNameAndTimeout()
        {
            Edit("Wait1", f =>
            {
                Put(f, "nameTextBox", "Wait2");
                Put(f, "timeoutTextBox", "五分钟");
                // A timeout that does not parse as a time span is refused; 00:05:00 gives five
                // minutes.
                Refused(() => Click(f, "okButton"));
                Put(f, "timeoutTextBox", "00:05:00");
                Click(f, "okButton");
            });
            Assert.Equal(TimeSpan.FromMinutes(5), ((DelayActivity)Find("Wait2")).TimeoutDuration);
        }

        [Fact]
        public void SetStatePicksItsTargetAmongTheStates()
        {
            Edit("DraftSet", f =>
            {
                ComboBox target = Get<ComboBox>(f, "targetComboBox");
                // The target list holds the root's two states, with the current target
                // preselected.
                Assert.Equal(new[] { "Draft", "Done" }, target.Items.Cast<string>());
                Assert.Equal("Done", target.SelectedItem);
                target.SelectedItem = "Draft";
                // Changing the target marks the dialog as changed.
                Assert.True(((App.StateEditor.StateEditorDialog)f).HasChanges());
                Click(f, "okButton");
            });
            Assert.Equal("Draft", ((SetStateActivity)Find("DraftSet")).TargetStateName);
        }

        [Fact]
        public void TerminateSetsTheError()
        {
            Edit("Stop", f => { Put(f, "errorTextBox", "金额超限"); Click(f, "okButton"); });
            Assert.Equal("金额超限", ((TerminateActivity)Find("Stop")).Error);
        }

        [Fact]
        public void StateEditsItsStateAndRights()
        {
            Edit("Draft", f =>
            {
                Get<NumericUpDown>(f, "addLimitUpDown").Value = 2;
                Put(f, "nameTextBox", "Edit");
                Get<TabControl>(f, "tabControl").SelectedIndex = 1;
                Dialog(() => Click(Get<object>(f, "aclEditor"), "addPrivilegerBt"), p =>
                {
                    Get<ListView>(p, "list").Items.Cast<ListViewItem>().First(i => i.Text == "mgr").Selected = true;
                    Ok(p);
                });
                Click(f, "okButton");
            });
            // The row is found by ID S1, so the rename changed the existing row rather than adding
            // one.
            WFState state = Editor.GetStates().Single(s => s.ID == "S1");
            Assert.Equal("Edit", state.Name);
            Assert.Equal(2, state.AddLimit);
            // The right added here on the state is stored with PType 1; the flow rights in
            // DesignerTests use PType 2.
            Assert.Contains(Editor.GetPermissions(), a => a.PObject == "S1" && a.Privileger == "mgr" && a.PType == 1);
            Assert.IsType<StateActivity>(Find("Edit"));
            // The root's initial state name follows the rename.
            Assert.Equal("Edit", ((MainWorkflowActivity)Editor.GetActivity()).InitialStateName);

            // A state without a row gets one, named for it, which the next edit finds.
            Edit("Done", Cancel);
            // Single proves that this second edit found the first edit's row instead of adding
            // another.
            Edit("Done", Cancel);
            Assert.Equal("Done", Editor.GetStates().Single(s => s.ID != "S1").Name);
        }

        [Fact]
        public void BranchRenamesAndTakesARuleCondition()
        {
            Edit("Yes", f =>
            {
                // The spaces around the branch name are trimmed as well.
                Put(f, "nameTextBox", " Yes2 ");
                Get<TabControl>(f, "tabControl").SelectedIndex = 1;
                Dialog(() => Click(Get<object>(f, "ruleConditionEditor"), "selectButton"), r =>
                {
                    // Picks the first listed condition, Cond1.
                    Get<ListView>(Get<object>(r, "ruleConditionPanel1"), "lvConditions").Items[0].Selected = true;
                    Click(r, "okButton");
                });
                Click(f, "okButton");
            });
            IfElseBranchActivity branch = (IfElseBranchActivity)Find("Yes2");
            // The branch's condition refers to the rule by its name.
            Assert.Equal("Cond1", ((RuleConditionReference)branch.Condition).ConditionName);
        }
    }
}
