/*
 * Simulates dragging a StateActivity from the toolbox onto the workflow view. The toolbox entry is
 * serialized into a data object, which is passed to the view's protected drag-over and drag-drop
 * handlers through reflection. The test then checks three things: the drop is accepted as a copy,
 * the root composite ends up with that single activity, and the toolbox selection is cleared.
 */
using System;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Workflow.Activities;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using Xunit;
using ZENSANIA.Explorer.Entities;
using WorkflowDesigner;

namespace ZENSANIA.BPM.WinUI.Tests.WinUI
{
    /// <summary>
    /// The toolbox's drag path: an item dragged from the toolbox onto the workflow view.
    /// </summary>
    public class ToolboxTests : ModuleHost
    {
        [Fact]
        public void AnItemDroppedOnTheViewIsAddedToTheCompositeUnderThePoint()
        {
            Login("alice");
            using (WorkflowDesignerForm form = new WorkflowDesignerForm())
            {
                form.Show();
                DesignSite site = Get<DesignSite>(form, "DesignerControl");
                ToolboxPanel toolbox = (ToolboxPanel)site.GetService(typeof(IToolboxService));
                // Picking the entry by its resolved type keeps the test independent of toolbox
                // order and display names.
                toolbox.SelectedItem = toolbox.Items.Cast<TypeReferences.ClassReference>().First(r => r.ResolveType() == typeof(StateActivity));
                IToolboxService service = toolbox;
                IDataObject data = (IDataObject)service.SerializeToolboxItem(service.GetSelectedToolboxItem());

                WorkflowView view = site.GetWorkflowView();
                Point point = view.PointToScreen(new Point(30, 30));
                // Drag events carry screen coordinates, so the view-local point (30, 30) is
                // converted first.
                DragEventArgs e = new DragEventArgs(data, 0, point.X, point.Y, DragDropEffects.Copy, DragDropEffects.None);
                Invoke(view, "OnDragOver", e);
                Assert.Equal(DragDropEffects.Copy, e.Effect);
                Invoke(view, "OnDragDrop", e);

                CompositeActivity root = (CompositeActivity)((IDesignerHost)site.GetService(typeof(IDesignerHost))).RootComponent;
                Assert.IsType<StateActivity>(root.Activities.Single());
                Assert.Null(toolbox.SelectedItem);
                // Plain text data must not be mistaken for a toolbox item.
                Assert.False(service.IsToolboxItem(new DataObject("text")));
            }
        }

        private static void Invoke(Control control, string method, DragEventArgs e)
        {
            // These handlers are protected on Control, hence the non-public instance lookup.
            typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { e });
        }
    }
}
