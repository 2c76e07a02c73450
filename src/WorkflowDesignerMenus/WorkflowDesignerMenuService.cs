/*
 * Builds and handles the workflow designer's right-click menu for the current selection.
 * ShowContextMenu copies the designer verbs into a Windows Forms context menu, leaving out those
 * whose text begins with any of ten localized strings, and then appends the edit items from
 * GetEditMenuItems. Verb items and the cut/copy/paste/delete items share OnCommandMenuItemClick,
 * which invokes the MenuCommand stored in each item's Tag. The edit-activity item calls
 * OnEditActivityClick instead. That handler picks a dialog by the type of SelectedActivity and,
 * when the dialog reports a change, calls RefreshActivity to reload the design surface and find
 * the activity again by name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Workflow.Activities;
using System.Workflow.Activities.Rules;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;

using ZENSANIA.BPM.Activities;
using ZENSANIA.Services;
using ZENSANIA.Windows.Document.Views;
using ZENSANIA.Windows.Document;
using ZENSANIA.MicroKernel;
using ZENSANIA;
using ZENSANIA.Explorer.BLL.Contracts;

using Localization;
using Session;
namespace WorkflowDesignerMenus
{
    sealed partial class WorkflowDesignerMenuService : MenuCommandService
    {
        private IServiceProvider ServiceProvider
        {
            get
            {
                return serviceProvider;
            }
        }

        /// <summary>
        /// Only the selection menu is built. Any other menuID is ignored, and the base
        /// implementation is not called. x and y are treated as screen coordinates and are
        /// converted to the view's client coordinates before the menu is shown.
        /// </summary>
        public override void ShowContextMenu(CommandID menuID, int x, int y)
        {
            if (menuID == WorkflowMenuCommands.SelectionMenu)
            {
                ContextMenu contextMenu = new ContextMenu();
                foreach (DesignerVerb verb in base.Verbs)
                {
                    bool visible = true;
                    // A verb is hidden when its text begins with any of seven localized prefixes.
                    // The test is a prefix match, so longer verb texts that start with one of
                    // these strings are dropped as well.
                    if (verb.Text.StartsWith(ResourceStrings.GetString(31742)) || verb.Text.StartsWith(ResourceStrings.GetString(31750)) || verb.Text.StartsWith(ResourceStrings.GetString(31758)) || verb.Text.StartsWith(ResourceStrings.GetString(31774)) || verb.Text.StartsWith(ResourceStrings.GetString(31792)) || verb.Text.StartsWith(ResourceStrings.GetString(31800)) || verb.Text.StartsWith(ResourceStrings.GetString(31808))) visible = false;
                    if (visible)
                    {
                        // Three more prefixes are checked only for verbs that passed the first
                        // test. The result is the same as one combined test over all ten prefixes.
                        if (verb.Text.StartsWith(ResourceStrings.GetString(31840)) || verb.Text.StartsWith(ResourceStrings.GetString(31888)) || verb.Text.StartsWith(ResourceStrings.GetString(31932)))
                        {
                            visible = false;
                        }
                    }
                    if (visible)
                    {
                        MenuItem item = new MenuItem(verb.Text, new EventHandler(OnCommandMenuItemClick));
                        // The verb itself goes into Tag. Because DesignerVerb derives from
                        // MenuCommand, OnCommandMenuItemClick can invoke it the same way as the
                        // edit commands.
                        item.Tag = verb;
                        contextMenu.MenuItems.Add(item);
                    }
                }
                MenuItem[] editItems = GetEditMenuItems();
                if (editItems.Length > 0)
                {
                    // This item has no click handler, so choosing it does nothing. It is added
                    // ahead of the edit items, and only when at least one edit item exists.
                    contextMenu.MenuItems.Add(new MenuItem(ResourceStrings.GetString(31944)));
                    for (int index = 0; index < editItems.Length; index++)
                    {
                        MenuItem editItem = editItems[index];
                        contextMenu.MenuItems.Add(editItem);
                    }
                }
                // If no WorkflowView service is available, the built menu is discarded and nothing
                // is shown.
                Control view = base.GetService(typeof(WorkflowView)) as WorkflowView;
                if (view != null) contextMenu.Show(view, view.PointToClient(new Point(x, y)));
            }
        }

        private void OnCommandMenuItemClick(object sender, EventArgs e)
        {
            MenuItem item;
            item = sender as MenuItem;
            // Items without a MenuCommand in Tag, such as the handler-less items, do nothing when
            // clicked.
            if (item != null && (item.Tag is MenuCommand))
            {
                MenuCommand command = item.Tag as MenuCommand;
                command.Invoke();
            }
        }

        /// <summary>
        /// The type checks run in order and each branch returns, so an activity that matches
        /// several checks gets the earliest dialog. Anything unmatched, including a null selection,
        /// falls through to the generic editor at the end.
        /// </summary>
        private void OnEditActivityClick(object sender, EventArgs e)
        {
            Activity activity;
            activity = SelectedActivity;
            if (activity is MainWorkflowActivity)
            {
                WorkflowDesigner.WorkflowDefineForm workflowForm = new WorkflowDesigner.WorkflowDefineForm();
                workflowForm.Workflow = activity as MainWorkflowActivity;
                // The form receives the definition held by the editor singleton together with the
                // activity being edited.
                workflowForm.DataEntity = WorkflowDefinitionEditor.GetInstance().Definition;
                // The diagram is refreshed only when the dialog returns OK and its edits are not
                // locked; a cancelled dialog leaves the view untouched.
                if (workflowForm.ShowDialog(WorkflowDefinitionEditor.GetInstance().GetDesignSite().ParentForm) == DialogResult.OK && !workflowForm.IsEditLocked())
                {
                    RefreshActivity(activity, false);
                }
                return;
            }
            if (activity is WhileActivity)
            {
                WorkflowEditor.WhileActivityDialog whileDialog = new WorkflowEditor.WhileActivityDialog();
                whileDialog.SetEditedActivity(activity as WhileActivity);
                // Each dialog applies its own change test. Pressing OK without that change leaves
                // the view as it is.
                if (whileDialog.ShowDialog(WorkflowDefinitionEditor.GetInstance().GetDesignSite().ParentForm) == DialogResult.OK && whileDialog.HasNameChanged())
                {
                    RefreshActivity(activity, false);
                }
                return;
            }
            if (activity is DelayActivity)
            {
                DelayActivityEditor.DelayActivityForm delayForm = new DelayActivityEditor.DelayActivityForm();
                delayForm.SetActivity(activity as DelayActivity);
                if (delayForm.ShowDialog(WorkflowDefinitionEditor.GetInstance().GetDesignSite().ParentForm) == DialogResult.OK && delayForm.HasNameChanged())
                {
                    RefreshActivity(activity, false);
                }
                return;
            }
            if (activity is System.Workflow.Activities.SetStateActivity)
            {
                App.StateEditor.StateEditorDialog stateDialog = new App.StateEditor.StateEditorDialog();
                stateDialog.LoadActivity(activity as System.Workflow.Activities.SetStateActivity);
                if (stateDialog.ShowDialog(WorkflowDefinitionEditor.GetInstance().GetDesignSite().ParentForm) == DialogResult.OK && stateDialog.HasChanges())
                {
                    RefreshActivity(activity, false);
                }
                return;
            }
            if (activity is System.Workflow.ComponentModel.TerminateActivity)
            {
                TerminateActivityEditor.TerminateActivityDialog terminateDialog = new TerminateActivityEditor.TerminateActivityDialog();
                terminateDialog.Activity = activity as System.Workflow.ComponentModel.TerminateActivity;
                if (terminateDialog.ShowDialog(WorkflowDefinitionEditor.GetInstance().GetDesignSite().ParentForm) == DialogResult.OK && terminateDialog.HasNameChanged())
                {
                    RefreshActivity(activity, false);
                }
                return;
            }
            if (activity is StateActivity)
            {
                Workflow.StateEditor.WorkflowStateForm stateForm = new Workflow.StateEditor.WorkflowStateForm();
                // The state form is also given the state data found for this activity, and that
                // data is set before SetActivity is called.
                stateForm.DataEntity = WorkflowDefinitionEditor.GetInstance().FindStateForActivity(activity);
                stateForm.SetActivity(activity as StateActivity);
                if (stateForm.ShowDialog(WorkflowDefinitionEditor.GetInstance().GetDesignSite().ParentForm) == DialogResult.OK && stateForm.HasNameChanged())
                {
                    // State edits and generic edits pass true, so after the reload the view
                    // scrolls to the activity and repaints. The other branches pass false.
                    RefreshActivity(activity, true);
                }
                return;
            }
            if (activity is IfElseBranchActivity)
            {
                BranchConditionDialogs.BranchConditionDialog branchDialog = new BranchConditionDialogs.BranchConditionDialog();
                branchDialog.Branch = activity as IfElseBranchActivity;
                if (branchDialog.ShowDialog(WorkflowDefinitionEditor.GetInstance().GetDesignSite().ParentForm) == DialogResult.OK && branchDialog.IsRenamed)
                {
                    RefreshActivity(activity, false);
                }
                return;
            }
            ActivityEditor.ActivityEditorForm editorForm = new ActivityEditor.ActivityEditorForm();
            editorForm.SetActivity(activity);
            if (editorForm.ShowDialog(WorkflowDefinitionEditor.GetInstance().GetDesignSite().ParentForm) == DialogResult.OK && editorForm.HasNameChanged())
            {
                RefreshActivity(activity, true);
            }
        }

        /// <summary>
        /// Reloads the design surface from its loader, clears the workflow, and looks the activity
        /// up again by name, so the passed instance is used only for its name. With scrollIntoView
        /// false, the method ends after the lookup and leaves the view untouched.
        /// </summary>
        private void RefreshActivity(Activity activity, bool scrollIntoView)
        {
            WorkflowDefinitionEditor.GetInstance().GetDesignSite().ReloadFromLoader();
            string name;
            // The name is read before ClearWorkflow is called, so it is still available for
            // FindActivityByName after the clear.
            name = activity.Name;
            WorkflowDefinitionEditor.GetInstance().GetDesignSite().ClearWorkflow();
            Activity target = Validation.AdvUtil.FindActivityByName(name);
            WorkflowView view = WorkflowDefinitionEditor.GetInstance().GetDesignSite().GetWorkflowView();
            if (view == null)
                return;
            if (scrollIntoView)
            {
                // If the name no longer resolves and target is null, scrolling is skipped, but the
                // view is still invalidated.
                if (target != null)
                    view.EnsureVisible(target);
                view.Invalidate();
            }
        }

        /// <summary>
        /// Returns the first component in the selection that is an Activity, in the order
        /// GetSelectedComponents yields them. Returns null when the selection service is missing or
        /// nothing selected is an Activity.
        /// </summary>
        private Activity SelectedActivity
        {
            get
            {
                ISelectionService selectionService;
                selectionService = base.GetService(typeof(ISelectionService)) as ISelectionService;
                if (selectionService != null)
                {
                    foreach (Object component in selectionService.GetSelectedComponents())
                    {
                        Activity activity;
                        activity = component as Activity;
                        if (component is Activity)
                        {
                            return activity;
                        }
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Builds the edit items only when every selected component is an Activity. With no
        /// selection service or an empty selection, the flag stays true and the items are still
        /// built. A mixed selection gives an empty array, and ShowContextMenu then skips the edit
        /// section along with its leading item.
        /// </summary>
        private MenuItem[] GetEditMenuItems()
        {
            bool allActivities = true;
            List<MenuItem> items;
            ISelectionService selectionService;
            items = new List<MenuItem>();
            selectionService = base.GetService(typeof(ISelectionService)) as ISelectionService;
            if (selectionService != null)
            {
                foreach (Object currentSelection in selectionService.GetSelectedComponents())
                {
                    if (!(currentSelection is Activity))
                    {
                        allActivities = false;
                        break;
                    }
                }
            }
            if (allActivities)
            {
                Dictionary<CommandID, string> commands;
                commands = new Dictionary<CommandID, string>();
                commands.Add(StandardCommands.Cut, ResourceStrings.GetString(31950));
                commands.Add(StandardCommands.Copy, ResourceStrings.GetString(31958));
                commands.Add(StandardCommands.Paste, ResourceStrings.GetString(31966));
                commands.Add(StandardCommands.Delete, ResourceStrings.GetString(31974));
                // Each command ID is looked up on this service. An ID with no registered
                // MenuCommand is skipped, so the menu lists only commands that can be invoked.
                foreach (CommandID commandID in commands.Keys)
                {
                    MenuCommand command;
                    command = base.FindCommand(commandID);
                    if (command != null)
                    {
                        MenuItem item;
                        item = new MenuItem(commands[commandID], new EventHandler(OnCommandMenuItemClick));
                        item.Tag = command;
                        items.Add(item);
                    }
                }
                MenuItem extraItem;
                // This item has no handler, so it cannot trigger anything. It sits between the
                // command items and the edit-activity item.
                extraItem = new MenuItem(ResourceStrings.GetString(31982));
                items.Add(extraItem);
                // This item is wired to OnEditActivityClick instead of a MenuCommand, so it opens
                // a type-specific editor for SelectedActivity.
                extraItem = new MenuItem(ResourceStrings.GetString(31988), new EventHandler(OnEditActivityClick));
                items.Add(extraItem);
            }
            return items.ToArray();
        }
    }
}
