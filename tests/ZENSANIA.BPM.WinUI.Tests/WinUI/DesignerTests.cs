using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Workflow.Activities;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using Xunit;
using ZENSANIA.BPM.Activities;
using ZENSANIA.Explorer.Entities;
using Session;
using WorkflowDesigner2;
using WorkflowDesigner4;

namespace ZENSANIA.BPM.WinUI.Tests.WinUI
{
    /// <summary>
    /// Job 5: the designer form started as the definitions list starts it, with its design site.
    /// </summary>
    public class DesignerTests : ModuleHost, IDisposable
    {
        internal WorkflowDesignerForm Form;

        void IDisposable.Dispose()
        {
            if (Form != null)
                Form.Dispose();
            Dispose();
        }

        /// <summary>A new workflow: the form as the definitions list's create button makes it, shown.</summary>
        internal WorkflowDesignerForm NewWorkflow()
        {
            Account account = new Account { LoginID = "alice" };
            account.Read();
            ZENSANIA.Application.Instance = new ZENSANIA.Application(Shell, new ZENSANIA.Sessions.Session(account));
            Form = new WorkflowDesignerForm();
            Form.Show();
            return Form;
        }

        internal DesignSite Site { get { return Get<DesignSite>(Form, "DesignerControl"); } }
        protected IDesignerHost Host { get { return (IDesignerHost)Site.GetService(typeof(IDesignerHost)); } }
        internal static WorkflowDefinitionEditor Editor { get { return WorkflowDefinitionEditor.GetInstance(); } }
        protected MainWorkflowActivity Root { get { return (MainWorkflowActivity)Host.RootComponent; } }

        protected void Menu(string item)
        {
            Get<MenuItem>(Form, item).PerformClick();
        }

        /// <summary>Adds an activity of the type from the toolbox, as a double-click on its item does.</summary>
        protected Activity AddFromToolbox(Type type)
        {
            ListBox toolbox = (ListBox)Site.GetService(typeof(IToolboxService));
            toolbox.SelectedItem = toolbox.Items.Cast<TypeReferences.ClassReference>().First(r => r.ResolveType() == type);
            typeof(Control).GetMethod("OnDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(toolbox, new object[] { EventArgs.Empty });
            return (Activity)((ISelectionService)Site.GetService(typeof(ISelectionService))).PrimarySelection;
        }

        protected void Select(object component)
        {
            ((ISelectionService)Site.GetService(typeof(ISelectionService))).SetSelectedComponents(new[] { component });
        }

        [Fact]
        public void NewWorkflowWorksOnAFreshDefinitionAndItsRoot()
        {
            NewWorkflow();
            Assert.NotNull(Site.GetWorkflowView());
            Assert.Same(Root, Editor.GetActivity());
            Assert.Same(Site, Editor.GetDesignSite());
            Assert.Equal(1, Editor.Definition.IsEnable);
            Assert.Equal(0, Editor.Definition.IsPublish);
            Assert.Empty(Editor.GetStates());
            Assert.Empty(Editor.GetPermissions());
        }
    }
}
