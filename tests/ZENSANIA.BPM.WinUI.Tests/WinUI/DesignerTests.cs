/*
 * Drives the workflow designer form as a user would. Each test logs in, shows the form on a new or
 * stored definition, and works it through its menu items, toolbar buttons and toolbox. It then
 * checks the design site, the editor that WorkflowDefinitionEditor.GetInstance returns, and, after
 * a save, the definition the service returns. Site, Host and Root all reach through Form, so they
 * only work once NewWorkflow or an explicit Show has set it. The tests answer each dialog the form
 * opens through Answer and read message keys from the forms it returns.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using System.Workflow.Activities;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using Xunit;
using ZENSANIA.BPM.Activities;
using ZENSANIA.BPM.Entities;
using ZENSANIA.Explorer.Entities;
using Session;
using WorkflowDesigner;

namespace ZENSANIA.BPM.WinUI.Tests.WinUI
{
    /// <summary>
    /// The designer form started as the definitions list starts it, with its design site.
    /// </summary>
    public class DesignerTests : ModuleHost, IDisposable
    {
        /// <summary>
        /// Set by NewWorkflow, or directly by a test that opens a stored definition.
        /// </summary>
        private WorkflowDesignerForm Form;

        void IDisposable.Dispose()
        {
            // Null when a test never opened a form, as in AReadOnlySiteRefusesChanges.
            if (Form != null)
                Form.Dispose();
            // The form is disposed first, then the host's own Dispose runs.
            Dispose();
        }

        /// <summary>A new workflow: the form as the definitions list's create button makes it, shown.</summary>
        private WorkflowDesignerForm NewWorkflow()
        {
            Login("alice");
            Form = new WorkflowDesignerForm();
            // Load fires during this first Show, as the edit test observes by hooking Load before
            // calling Show.
            Form.Show();
            return Form;
        }

        /// <summary>
        /// Looked up on each use, so it always follows the form that Form currently holds.
        /// </summary>
        private DesignSite Site { get { return Get<DesignSite>(Form, "DesignerControl"); } }
        /// <summary>
        /// The designer host comes from the site's service provider; its RootComponent is the
        /// workflow's root activity.
        /// </summary>
        private IDesignerHost Host { get { return (IDesignerHost)Site.GetService(typeof(IDesignerHost)); } }
        private static WorkflowDefinitionEditor Editor { get { return WorkflowDefinitionEditor.GetInstance(); } }
        /// <summary>
        /// Throws InvalidCastException if the loaded root is not a MainWorkflowActivity.
        /// </summary>
        private MainWorkflowActivity Root { get { return (MainWorkflowActivity)Host.RootComponent; } }

        private void Menu(string item)
        {
            // PerformClick raises the named item's Click event, as a user's click would.
            Get<MenuItem>(Form, item).PerformClick();
        }

        /// <summary>Adds an activity of the type from the toolbox, as a double-click on its item does.</summary>
        private Activity AddFromToolbox(Type type)
        {
            // In this designer the toolbox service is a ListBox, so the cast gives access to its
            // items and its selection.
            ListBox toolbox = (ListBox)Site.GetService(typeof(IToolboxService));
            // First throws InvalidOperationException when no toolbox item resolves to the type.
            toolbox.SelectedItem = toolbox.Items.Cast<TypeReferences.ClassReference>().First(r => r.ResolveType() == type);
            // OnDoubleClick is protected on Control, so reflection is needed to run the toolbox's
            // double-click handling.
            typeof(Control).GetMethod("OnDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(toolbox, new object[] { EventArgs.Empty });
            // The tests rely on the added activity becoming the primary selection, which decides
            // where the next add goes.
            return (Activity)((ISelectionService)Site.GetService(typeof(ISelectionService))).PrimarySelection;
        }

        /// <summary>
        /// Replaces the whole selection with the one component, so later toolbox adds and menu
        /// commands target it.
        /// </summary>
        private void Select(object component)
        {
            ((ISelectionService)Site.GetService(typeof(ISelectionService))).SetSelectedComponents(new[] { component });
        }

        [Fact]
        public void NewWorkflowWorksOnAFreshDefinitionAndItsRoot()
        {
            NewWorkflow();
            Assert.NotNull(Site.GetWorkflowView());
            // The editor reports this form's root and site, so edits made through the editor land
            // in this designer.
            Assert.Same(Root, Editor.GetActivity());
            Assert.Same(Site, Editor.GetDesignSite());
            // A fresh definition starts enabled and unpublished, with no state rows and no rights.
            Assert.Equal(1, Editor.Definition.IsEnable);
            Assert.Equal(0, Editor.Definition.IsPublish);
            Assert.Empty(Editor.GetStates());
            Assert.Empty(Editor.GetPermissions());
        }

        [Fact]
        public void ToolboxAddsActivitiesAndTheStatesFollowAddedAndRenamedStates()
        {
            NewWorkflow();
            Activity state = AddFromToolbox(typeof(StateActivity));
            Assert.Same(Root, state.Parent);
            // The state is still selected, so the terminate goes inside it.
            Activity terminate = AddFromToolbox(typeof(TerminateActivity));
            Assert.Same(state, terminate.Parent);
            // The selection is now the terminate, which has no children; the if-else still lands
            // beside it in the state.
            IfElseActivity ifElse = (IfElseActivity)AddFromToolbox(typeof(IfElseActivity));
            Assert.Same(state, ifElse.Parent);
            // Both branches the if-else brings are registered in the host's container under their
            // names, not merely nested in the tree.
            Assert.Equal(2, ifElse.Activities.OfType<IfElseBranchActivity>().Count(b => Host.Container.Components[b.Name] == b));
            // Only the state activity produces a state row; the terminate and the if-else add
            // none.
            Assert.Equal(new[] { state.Name }, Editor.GetStates().Select(s => s.Name));

            // Set through the property descriptor, as the property grid would set it, so the
            // designer sees a component change rather than a bare field write; the state row
            // follows the new name.
            TypeDescriptor.GetProperties(state)["Name"].SetValue(state, "审批");
            Assert.Equal(new[] { "审批" }, Editor.GetStates().Select(s => s.Name));
            // The renamed row still belongs to the editor's current definition.
            Assert.Equal(Editor.Definition.FlowID, Editor.GetStates().Single().FlowID);
        }

        [Fact]
        public void SelectingShowsTheActivityInThePropertyGrid()
        {
            NewWorkflow();
            Activity state = AddFromToolbox(typeof(StateActivity));
            Select(Root);
            Assert.Same(Root, Site.GetPropertyGrid().SelectedObject);
            Select(state);
            Assert.Same(state, Site.GetPropertyGrid().SelectedObject);
            // The editor hands out the site's own grid.
            Assert.Same(Site.GetPropertyGrid(), Editor.GetPropertyGrid());
        }

        [Fact]
        public void CutCopyPasteAndDeleteEditTheSelection()
        {
            NewWorkflow();
            Activity state = AddFromToolbox(typeof(StateActivity));
            Select(state);
            // Copy, then paste with the root selected, adds a second state, and the editor gains a
            // second row for it.
            Menu("copyFileMenuItem");
            Select(Root);
            Menu("pasteFileMenuItem");
            Assert.Equal(2, Root.Activities.Count);
            Assert.Equal(2, Editor.GetStates().Count);

            Select(state);
            // Cut removes the state from the root; the paste below puts it back, again giving two
            // activities.
            Menu("cutFileMenuItem");
            Assert.DoesNotContain(state, Root.Activities);
            Select(Root);
            Menu("pasteFileMenuItem");
            Assert.Equal(2, Root.Activities.Count);

            Select(Root.Activities[0]);
            Menu("deleteFileMenuItem");
            Assert.Single(Root.Activities);
        }

        [Fact]
        public void ZoomMenuButtonsAndBoxSetTheZoomAndAWrongEntryGivesItsMessage()
        {
            NewWorkflow();
            WorkflowView view = Site.GetWorkflowView();
            // The zoom steps trace as follows: the menu sets 200, zoom-in adds 100 to reach 300,
            // and zoom-out returns to 200.
            Menu("zoom200MenuItem");
            Assert.Equal(200, view.Zoom);
            Get<ToolStripButton>(Form, "zoomInToolStripMenuItem").PerformClick();
            Assert.Equal(300, view.Zoom);
            Get<ToolStripButton>(Form, "zoomOutToolStripMenuItem").PerformClick();
            Assert.Equal(200, view.Zoom);

            ToolStripComboBox box = Get<ToolStripComboBox>(Form, "viewRatio");
            Assert.Same(Get<ToolStrip>(Form, "toolBar1"), box.Owner);
            // Index 3 in the ratio list is 150%.
            box.SelectedIndex = 3;
            Assert.Equal(150, view.Zoom);
            foreach (string wrong in new[] { "abc", "1000%" })
            {
                // OnKeyUp is protected on ToolStripControlHost, hence the reflection; Return is
                // the key that applies the typed text.
                box.Text = wrong;
                Form message = Answer(() => typeof(ToolStripControlHost).GetMethod("OnKeyUp", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(box, new object[] { new KeyEventArgs(Keys.Return) }), Ok).Single();
                // The non-numeric entry and the 1000% entry each get their own message key.
                Assert.Equal(wrong == "abc" ? "s17062" : "s17114", Get<string>(message, "msgbox_text"));
            }
            // Rejected entries leave the zoom at the last good value, 150.
            Assert.Equal(150, view.Zoom);
        }

        private int DiagramHeight()
        {
            using (MemoryStream stream = new MemoryStream())
            {
                // The saved image is the whole diagram, so its height shows how much of the tree
                // is expanded.
                Site.GetWorkflowView().SaveWorkflowImage(stream, ImageFormat.Bmp);
                // GDI+ needs the stream to stay open for the Bitmap's lifetime, which is why the
                // bitmap is disposed inside the stream's using block.
                using (Bitmap image = new Bitmap(stream))
                    return image.Height;
            }
        }

        [Fact]
        public void ExpandCollapseAndShowAll()
        {
            NewWorkflow();
            AddFromToolbox(typeof(StateActivity));
            AddFromToolbox(typeof(TerminateActivity));
            Select(Root);
            int expanded = DiagramHeight();
            Menu("collapseMenuItem");
            Assert.True(DiagramHeight() < expanded);
            Get<ToolStripButton>(Form, "ExpandButton").PerformClick();
            // Expanding restores exactly the height measured before the collapse.
            Assert.Equal(expanded, DiagramHeight());
            Menu("showAllMenuItem");
            Assert.NotEqual(100, Site.GetWorkflowView().Zoom);
        }

        [Fact]
        public void PrintPreviewAndPageSetup()
        {
            NewWorkflow();
            WorkflowView view = Site.GetWorkflowView();
            // Printing opens the Print dialog first; that dialog and any form that follows it are
            // both answered with Ok.
            var printing = Answer(() => Menu("printMenuItem"), Ok, Ok);
            Assert.Equal("Print", printing[0].Text);
            // With no installed printers, the second form is a message box with its own key; with
            // printers, the test leaves the second form unchecked.
            if (PrinterSettings.InstalledPrinters.Count == 0)
                Assert.Equal("s16998", Get<string>(printing[1], "msgbox_text"));
            Menu("printPreviewMenuItem");
            // Print preview is a toggle: the first click sets the view's mode and checks the item,
            // and the second click clears the mode.
            Assert.True(view.PrintPreviewMode && Get<MenuItem>(Form, "printPreviewMenuItem").Checked);
            Menu("printPreviewMenuItem");
            Assert.False(view.PrintPreviewMode);
            // Page setup opens exactly one dialog.
            Assert.IsType<WorkflowPageSetupDialog>(Answer(() => Menu("pageSetupMenuItem"), Ok).Single());
        }

        /// <summary>Types the path into a file dialog and confirms it.</summary>
        private static Action<Form> FileName(string path)
        {
            return dialog =>
            {
                // Requiring the exact ComboBox type that is not in DropDownList style picks the
                // editable file name box, because a DropDownList box cannot take typed text.
                dialog.Controls.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle != ComboBoxStyle.DropDownList).Text = path;
                // Accepting either Save or Open covers both the save-as dialog and the open
                // dialog.
                dialog.Controls.OfType<Button>().First(b => b.Text == "Save" || b.Text == "Open").PerformClick();
            };
        }

        [Fact]
        public void SaveAsAndOpenAnXmlFile()
        {
            // A unique temp name keeps concurrent or repeated runs from reading each other's
            // files.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");
            // Mono's file dialog spins when the last folder it remembers (~/.mono/mwf_config) is gone.
            Type config = typeof(Form).Assembly.GetType("System.Windows.Forms.MWFConfig");
            // The config type is only found on Mono; elsewhere the step is skipped.
            if (config != null)
                config.GetMethod("RemoveClassValue", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Invoke(null, new object[] { "FileDialog", "LastFolder" });
            NewWorkflow();
            // The state just added is the root's only child, so renaming Root.Activities[0]
            // renames it.
            TypeDescriptor.GetProperties(AddFromToolbox(typeof(StateActivity)))["Name"].SetValue(Root.Activities[0], "草稿");
            Answer(() => Menu("saveAsMenuItem"), FileName(path));
            Assert.Contains("草稿", File.ReadAllText(path));

            // New empties the tree before the file is reopened, so the state found afterwards
            // comes from the file.
            Menu("newFileMenuItem");
            Assert.Empty(Root.Activities);
            Answer(() => Menu("openFileMenuItem"), FileName(path));
            Assert.Equal("草稿", Root.Activities.Single().Name);
            // Opening keeps the editor's root and state rows in step with the loaded tree.
            Assert.Same(Root, Editor.GetActivity());
            Assert.Equal(new[] { "草稿" }, Editor.GetStates().Select(s => s.Name));
            File.Delete(path);
        }

        [Fact]
        public void VerifyShowsTheErrorsInTheErrorDialog()
        {
            NewWorkflow();
            // An empty workflow fails validation, and the error dialog carries the validation
            // exception.
            Form error = Answer(() => Menu("compilerMenuItem"), Cancel).Single();
            Assert.IsType<WorkflowValidationFailedException>(((ErrorReporting.ErrorDialog)error).GetLastException());

            // Once an initial state is set, validation passes and a confirmation message follows.
            Root.InitialStateName = AddFromToolbox(typeof(StateActivity)).Name;
            Form verified = Answer(() => Menu("compilerMenuItem"), Ok).Single();
            Assert.Equal("s17160", Get<string>(verified, "msgbox_text"));
        }

        private void Save()
        {
            Menu("saveFileMenuItem");
        }

        private WFState StateOf(Activity activity)
        {
            // Single throws when no row, or more than one row, has the activity's name.
            return Editor.GetStates().Single(s => s.Name == activity.Name);
        }

        [Fact]
        public void SaveChecksTheNameThenTheFlowRightThenEachStateRight()
        {
            NewWorkflow();
            AddFromToolbox(typeof(StateActivity));
            // Each save is refused with one message until its check passes: first for the missing
            // name, then for the missing flow right, then for the state lacking a right.
            Assert.Equal("s16628", Answer(Save, Ok).Single().Text);
            Editor.Definition.Name = "请假";
            Assert.Equal("s16676", Answer(Save, Ok).Single().Text);
            Editor.GetPermissions().Add(new ACL { PObject = Editor.Definition.FlowID, Privileger = "alice", PType = 2 });
            Assert.Equal("s16746", Answer(Save, Ok).Single().Text);
            // Refused saves leave the form open and store nothing.
            Assert.True(Form.Visible);
            Assert.Null(Service.GetWFDefineRoot(new Guid(Editor.Definition.FlowID)));
        }

        [Fact]
        public void SaveSkipsTheCompletedAndLimitedStatesThenVerifiesAndStoresTheDefinition()
        {
            NewWorkflow();
            string flowID = Editor.Definition.FlowID;
            Editor.Definition.Name = "请假";
            Editor.GetPermissions().Add(new ACL { PObject = flowID, Privileger = "alice", PType = 2 });
            Activity draft = AddFromToolbox(typeof(StateActivity));
            // Selecting the root between adds puts each new state at the root rather than inside
            // the previous one.
            Select(Root);
            Activity done = AddFromToolbox(typeof(StateActivity));
            Select(Root);
            Activity check = AddFromToolbox(typeof(StateActivity));
            Select(Root);
            AddFromToolbox(typeof(StateActivity));
            // The fourth state is still selected, so delete removes it; the stored count below is
            // therefore three.
            Menu("deleteFileMenuItem");
            // Draft's row ID, and the right given to it, must survive the cut and paste below.
            string draftID = StateOf(draft).ID;
            Editor.GetPermissions().Add(new ACL { PObject = draftID, Privileger = "alice", PType = 2 });
            Select(draft);
            Menu("cutFileMenuItem");
            Select(Root);
            Menu("pasteFileMenuItem");
            // Check gets an add limit and done becomes the completed state; neither has a right,
            // yet the second save passes.
            StateOf(check).AddLimit = 1;
            Root.CompletedStateName = done.Name;
            // Without an initial state, the save stops at validation with the error dialog and
            // stores nothing.
            Assert.IsType<ErrorReporting.ErrorDialog>(Answer(Save, Cancel).Single());
            Assert.Null(Service.GetWFDefineRoot(new Guid(flowID)));

            Root.InitialStateName = draft.Name;
            // A passing save shows no dialog and closes the form with OK.
            Assert.Empty(Answer(Save));
            Assert.Equal(DialogResult.OK, Form.DialogResult);
            WFDefineRoot stored = Service.GetWFDefineRoot(new Guid(flowID));
            Assert.Equal("请假", stored.Name);
            Assert.Equal(draft.Name, stored.InitialState);
            Assert.Equal(done.Name, stored.CompletedState);
            // There are three states because the deleted fourth is gone, and two rights: the
            // flow's and draft's.
            Assert.Equal(3, stored.States.Count);
            Assert.Equal(2, stored.Permissions.Count);
            Assert.Equal(draftID, stored.States.Single(s => s.Name == draft.Name).ID);
            Assert.Contains(check.Name, stored.Xoml);
            Assert.NotEmpty(stored.Photo);
        }

        [Fact]
        public void EditLoadsTheStoredDefinitionAndARenamedStateKeepsItsRights()
        {
            string flowID = Flow("请假");
            // This ID must stay with the state after it is renamed below.
            WFState check = Service.GetWFDefineRoot(new Guid(flowID)).States.Single(s => s.Name == "Check");
            // Opening drops a SequentialWorkflow node under the root before the designer reads it.
            WFDefine define = new WFDefine { FlowID = flowID };
            define.Read();
            XmlDocument xoml = new XmlDocument();
            xoml.LoadXml(define.Xoml);
            xoml.DocumentElement.AppendChild(xoml.CreateElement("SequentialWorkflow", "http://schemas.microsoft.com/winfx/2006/xaml/workflow"));
            define.Xoml = xoml.OuterXml;
            define.Save();
            Login("alice");
            Form = new WorkflowDesignerForm();
            // SetDefinition before Show makes the form open the stored definition by its FlowID
            // instead of a new one.
            Form.SetDefinition(new WFDefine { FlowID = flowID });
            bool loaded = false;
            Form.Load += (sender, e) => loaded = true;
            Form.Show();
            Assert.True(loaded);
            // Only the three states are loaded; the added node is not among them.
            Assert.Equal(new[] { "Draft", "Check", "Done" }, Root.Activities.Select(a => a.Name));
            Assert.Equal("请假", Editor.Definition.Name);

            Activity state = Root.Activities[1];
            TypeDescriptor.GetProperties(state)["Name"].SetValue(state, "复核");
            // Renaming a state updates the set-state activity that targets it.
            Assert.Equal("复核", ((SetStateActivity)Host.Container.Components["DraftSet"]).TargetStateName);
            Assert.Empty(Answer(Save));
            WFDefineRoot stored = Service.GetWFDefineRoot(new Guid(flowID));
            // The row keeps Check's ID under its new name, and the right attached to that ID is
            // still stored.
            Assert.Equal(check.ID, stored.States.Single(s => s.Name == "复核").ID);
            Assert.Contains(stored.Permissions, acl => acl.PObject == check.ID);
            Assert.Contains("复核", stored.Xoml);

            // A new state takes the next number although the states' names carry none.
            Select(Root);
            Assert.Equal("StateActivity1", AddFromToolbox(typeof(StateActivity)).Name);
            // A definition the service has no root for starts with no states or rights.
            Editor.Definition = new WFDefine { FlowID = Guid.NewGuid().ToString() };
            Assert.Empty(Editor.GetStates());
            Assert.Empty(Editor.GetPermissions());
        }

        [Fact]
        public void AReadOnlySiteRefusesChanges()
        {
            string flowID = Flow("请假");
            // Passing true makes the site read-only; the site is disposed at the end of the using
            // block.
            using (DesignSite site = new DesignSite(true))
            {
                Shell.Controls.Add(site);
                site.SetSourceText(Service.GetWFDefineRoot(new Guid(flowID)).Xoml);
                // Before any load there is no loader to read from, and the source text stays.
                site.ReloadFromLoader();
                // The tree is built from the source text here, giving the root the three states
                // asserted below.
                site.ClearWorkflow();
                IDesignerHost host = (IDesignerHost)site.GetService(typeof(IDesignerHost));
                CompositeActivity root = (CompositeActivity)host.RootComponent;
                ((ISelectionService)site.GetService(typeof(ISelectionService))).SetSelectedComponents(new[] { root.Activities[0] });
                site.InvokeGlobalCommand(StandardCommands.Delete);
                // The delete command changes nothing: all three states remain.
                Assert.Equal(3, root.Activities.Count);
                Assert.Throws<CheckoutException>(() => host.CreateComponent(typeof(StateActivity)));
            }
        }
    }
}
