/*
 * Shows the rule conditions stored in the workflow's rule definitions as a list and lets the user
 * add, modify, rename and delete them. LoadConditions reads the definitions from the editor's
 * design site and keeps a reference to their Conditions collection, so each toolbar action edits
 * that collection directly and mirrors the change in the list. After every successful edit,
 * MarkComponentAsChanged notifies the design surface and writes the definitions back. A selection
 * change raises Changed, refreshes the button state and shows the selected condition's text below
 * the list. LoadConditions must run before any toolbar action, because the collection reference is
 * set only there.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Resources;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Workflow.Activities.Rules;
using System.Workflow.Activities.Rules.Design;
using System.Workflow.ComponentModel;
using ZENSANIA.BPM.WinUI;
using ZENSANIA.BPM.WinUI.Properties;
using ZENSANIA.WinUI.Forms;
using Localization;
using Session;
using WorkflowRules;

namespace RuleConditionEditor
{
    /// <summary>
    /// Lists the rule conditions of the workflow being designed and lets the user
    /// add, modify, rename and delete them.
    /// </summary>
    internal class ConditionEditorControl : UserControl
    {
        /// <summary>
        /// Raised from OnSelectedIndexChanged, which also runs after a modify, before the detail
        /// text is refreshed.
        /// </summary>
        public event EventHandler Changed;

        private IContainer components;
        private ToolStrip toolStrip1;
        private ToolStripButton newCondition;
        private ToolStripButton btnModify;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton btnDelete;
        private ListView lvConditions;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader colExpressionCondition;
        private ImageList imgConditionList;
        private Label lbConditionName;
        private TextBox txtCondition;
        private ToolStripButton btnRename;

        /// <summary>
        /// Activity reported to the component change service as the changed component. It is read
        /// and written only through ContextActivity.
        /// </summary>
        private Activity dsConditionEditorActivity = null;
        /// <summary>
        /// Conditions collection of the loaded rule definitions, shared with them rather than
        /// copied. It stays null until LoadConditions finds definitions, and every add, remove and
        /// rename goes straight into it.
        /// </summary>
        RuleConditionCollection conditionRules;

        public ConditionEditorControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Selected condition.
        /// </summary>
        public RuleExpressionCondition SelectedCondition
        {
            get
            {
                // MultiSelect is false, so at most one item can be selected. The result is null
                // when nothing is selected or when the item's Tag is not a
                // RuleExpressionCondition.
                if (this.lvConditions.SelectedItems.Count > 0)
                {
                    ListViewItem conditionItem = this.lvConditions.SelectedItems[0];
                    return conditionItem.Tag as RuleExpressionCondition;
                }
                else
                {
                    return null;
                }
            }
        }

        public string FocusCondition
        {
            set
            {
                // Linear scan by name where the first match wins. When no name matches, the
                // current selection is left unchanged.
                foreach (ListViewItem conditionItem in this.lvConditions.Items)
                {
                    RuleExpressionCondition condition = conditionItem.Tag as RuleExpressionCondition;
                    if (condition.Name == value)
                    {
                        conditionItem.Selected = true;
                        conditionItem.Focused = true;
                        break;
                    }
                }
            }
        }

        public Activity ContextActivity
        {
            get
            {
                return dsConditionEditorActivity;
            }
            set
            {
                dsConditionEditorActivity = value;
            }
        }

        void OnSelectedIndexChanged(object sender, EventArgs e)
        {
            // Raised before the selection check, so subscribers are also told when the selection
            // is cleared.
            if (null != this.Changed)
                this.Changed(this, e);

            // With nothing selected, the buttons and the detail text keep their previous state.
            if (this.lvConditions.SelectedItems.Count > 0)
            {
                this.UpdateConditionButtons();
                ListViewItem conditionItem = this.lvConditions.SelectedItems[0];
                RuleCondition condition = conditionItem.Tag as RuleCondition;
                // Shows the condition's string form in the text box, with one resource string
                // replaced by another.
                this.txtCondition.Text = condition.ToString().Replace(ResourceStrings.GetString(1126), ResourceStrings.GetString(1132));
            }
        }

        void MarkComponentAsChanged()
        {
            IComponentChangeService componentChangeService;
            // The site comes from the shared editor instance, not from this control's own Site.
            ISite site = WorkflowDefinitionEditor.GetInstance().GetSite();
            componentChangeService = (IComponentChangeService)site.GetService(typeof(IComponentChangeService));
            if (componentChangeService != null)
            {
                // Mark the activity design surface as changed
                componentChangeService.OnComponentChanged(this.dsConditionEditorActivity, null, null, null);
            }

            // Persistence runs even when no change service is available, so the rule definitions
            // are written after every edit.
            RuleDefinitionsPersistence.WriteRuleDefinitions(site, WorkflowDefinitionEditor.GetInstance().GetActivity());
        }

        private void UpdateConditionButtons()
        {
            // Update all the condition delete and edit buttons
            bool bEnableButtons = false;
            // Nothing selected: modify, rename and delete are disabled.
            if (this.lvConditions.SelectedItems.Count <= 0)
            {
                bEnableButtons = false;
            }
            else
            {
                ListViewItem conditionItem = this.lvConditions.SelectedItems[0];
                RuleCondition condition = conditionItem.Tag as RuleCondition;
                bEnableButtons = true;

                // A condition with this exact name cannot be deleted, renamed or modified from
                // this control.
                if (condition.Name == "Declarative Rule Condition")
                    bEnableButtons = false;
            }

            this.btnDelete.Enabled = bEnableButtons;
            this.btnRename.Enabled = bEnableButtons;

            this.btnModify.Enabled = bEnableButtons;
        }

        #region Windows Forms Designer generated code

        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConditionEditorControl));
            this.components = new System.ComponentModel.Container();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.newCondition = new System.Windows.Forms.ToolStripButton();
            this.btnModify = new System.Windows.Forms.ToolStripButton();
            this.btnRename = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.btnDelete = new System.Windows.Forms.ToolStripButton();
            this.lvConditions = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.colExpressionCondition = new System.Windows.Forms.ColumnHeader();
            this.imgConditionList = new System.Windows.Forms.ImageList(this.components);
            this.lbConditionName = new System.Windows.Forms.Label();
            this.txtCondition = new System.Windows.Forms.TextBox();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbConditionName
            // 
            this.lbConditionName.AutoSize = true;
            this.lbConditionName.Location = new System.Drawing.Point(8, 172);
            this.lbConditionName.Name = "lbConditionName";
            this.lbConditionName.Size = new System.Drawing.Size(53, 12);
            this.lbConditionName.TabIndex = 2;
            this.lbConditionName.Text = UITextCollection.SpecifyConditionControl.RuleName;
            // 
            // txtCondition
            // 
            this.txtCondition.Location = new System.Drawing.Point(8, 188);
            this.txtCondition.Multiline = true;
            this.txtCondition.Name = "txtCondition";
            this.txtCondition.Size = new System.Drawing.Size(511, 109);
            this.txtCondition.TabIndex = 3;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newCondition,
            this.btnModify,
            this.btnRename,
            this.toolStripSeparator1,
            this.btnDelete});
            this.toolStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.toolStrip1.Location = new System.Drawing.Point(10, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(320, 24);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = ResourceStrings.GetString(1164);
            // 
            // newCondition
            // 
            this.newCondition.Image = BpmResources.btnAdd;
            this.newCondition.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.newCondition.Name = "newCondition";
            this.newCondition.Size = new System.Drawing.Size(79, 21);
            this.newCondition.Text = UITextCollection.SpecifyConditionControl.Add;
            this.newCondition.Click += new System.EventHandler(this.OnNewCondition);
            // 
            // btnModify
            // 
            this.btnModify.Image = BpmResources.btnModify;
            this.btnModify.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnModify.Name = "btnModify";
            this.btnModify.Size = new System.Drawing.Size(76, 21);
            this.btnModify.Text = UITextCollection.SpecifyConditionControl.Modify;
            this.btnModify.Click += new System.EventHandler(this.OnModifyCondition);
            // 
            // btnRename
            // 
            this.btnRename.Image = BpmResources.rename;
            this.btnRename.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnRename.Name = "btnRename";
            this.btnRename.Size = new System.Drawing.Size(89, 21);
            this.btnRename.Text = UITextCollection.SpecifyConditionControl.Rename;
            this.btnRename.Click += new System.EventHandler(this.OnRenameCondition);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 23);
            // 
            // btnDelete
            // 
            this.btnDelete.Image = BpmResources.btnDelete;
            this.btnDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(69, 21);
            this.btnDelete.Text = UITextCollection.SpecifyConditionControl.Delete;
            this.btnDelete.Click += new System.EventHandler(this.OnDeleteCondition);
            // 
            // lvConditions
            // 
            this.lvConditions.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.colExpressionCondition});
            this.lvConditions.FullRowSelect = true;
            this.lvConditions.Location = new System.Drawing.Point(8, 27);
            this.lvConditions.MultiSelect = false;
            this.lvConditions.Name = "lvConditions";
            this.lvConditions.Size = new System.Drawing.Size(511, 141);
            this.lvConditions.SmallImageList = this.imgConditionList;
            this.lvConditions.TabIndex = 1;
            this.lvConditions.UseCompatibleStateImageBehavior = false;
            this.lvConditions.View = System.Windows.Forms.View.Details;
            this.lvConditions.SelectedIndexChanged += new System.EventHandler(this.OnSelectedIndexChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = string.Empty;
            this.columnHeader1.Width = 20;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = UITextCollection.SpecifyConditionControl.RuleName;
            this.columnHeader2.Width = 380;
            // 
            // colExpressionCondition
            // 
            this.colExpressionCondition.Text = UITextCollection.SpecifyConditionControl.Definition;
            this.colExpressionCondition.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.colExpressionCondition.Width = 69;
            // 
            // imgConditionList
            // 
            this.imgConditionList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgConditionList.ImageStream")));
            this.imgConditionList.TransparentColor = System.Drawing.Color.Transparent;
            this.imgConditionList.Images.SetKeyName(0, "");
            this.imgConditionList.Images.SetKeyName(1, "");
            // 
            // ConditionEditorControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.txtCondition);
            this.Controls.Add(this.lbConditionName);
            this.Controls.Add(this.lvConditions);
            this.Controls.Add(this.toolStrip1);
            this.Name = "SpecifyConditionControl";
            this.Size = new System.Drawing.Size(530, 310);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        internal void LoadConditions()
        {
            // Definitions come from the editor's design site. If none exist, the list and the
            // collection reference are left untouched.
            RuleDefinitions definitions = RuleDefinitionsPersistence.LoadRuleDefinitions(WorkflowDefinitionEditor.GetInstance().GetDesignSite());
            if (definitions != null)
            {
                // Keeping this reference is what lets the toolbar handlers change the stored
                // definitions in place.
                this.conditionRules = definitions.Conditions;
                this.lvConditions.Items.Clear();
                foreach (RuleCondition condition in definitions.Conditions)
                {
                    // Three columns: an icon column using image 0, the name, and an empty
                    // definition column.
                    ListViewItem item = new ListViewItem(new string[] { "", condition.Name, "" }, 0);
                    item.Tag = condition;
                    this.lvConditions.Items.Add(item);
                    this.UpdateConditionItem(condition, item);
                }

                if (this.lvConditions.Items.Count > 0)
                {
                    // Selecting the first item raises SelectedIndexChanged, which enables the
                    // buttons and fills the detail text.
                    this.lvConditions.Items[0].Selected = true;
                }
            }

            // When no selection event fired (no definitions or an empty collection), the buttons
            // are disabled explicitly.
            if (this.lvConditions.SelectedItems.Count == 0)
                UpdateConditionButtons();
        }

        private void UpdateConditionItem(RuleCondition condition, ListViewItem item)
        {
            item.Tag = condition;
            // Sub-item 1 is the name column. The Tag is re-pointed so that later actions act on
            // the given condition object.
            item.SubItems[1].Text = condition.Name;
        }

        private void OnDeleteCondition(object sender, EventArgs e)
        {
            ListViewItem item;
            if (this.lvConditions.SelectedItems.Count > 0)
            {
                item = this.lvConditions.SelectedItems[0];
            }
            else
            {
                return;
            }

            RuleExpressionCondition condition = item.Tag as RuleExpressionCondition;
            // Removing the selected item from the list clears the selection. The resulting
            // selection event finds nothing selected, so the detail text is not updated.
            this.conditionRules.Remove(condition);
            this.lvConditions.Items.Remove(item);

            this.MarkComponentAsChanged();
        }

        private void OnNewCondition(object sender, EventArgs e)
        {
            using (RuleConditionDialog dialog = new RuleConditionDialog(WorkflowDefinitionEditor.GetInstance().GetActivity(), null))
            {
                if (DialogResult.OK == dialog.ShowDialog(this.ParentForm))
                {
                    // Add the new condition
                     
                    // Construct the rule path condition from the condition expression

                    RuleExpressionCondition condition = new RuleExpressionCondition();
                    // The name is chosen before the condition is added, so the uniqueness check
                    // sees only existing names.
                    condition.Name = GetConditionName();
                    condition.Expression = dialog.Expression;

                    this.conditionRules.Add(condition);

                    // Display the new condition
                     
                    // fill the condition list
                    ListViewItem item = new ListViewItem(new string[] { "", condition.Name, "" }, 0);
                    item.Tag = condition;
                    this.lvConditions.Items.Add(item);
                    // Selecting the new item fires OnSelectedIndexChanged, which updates the
                    // buttons and shows the new expression.
                    item.Selected = true;

                    this.MarkComponentAsChanged();
                }
            }
        }

        string GetConditionName()
        {
            // Prefix for generated names, followed by a counter starting at 1.
            string original = "条件";
            int index = 1;
            string result = string.Empty;
            // Tries prefix1, prefix2 and so on, returning the first name not in the collection. If
            // prefix1 and prefix2 exist, it returns prefix3. If only prefix2 exists, it returns
            // prefix1.
            while (true)
            {
                result = original + index.ToString();
                index++;

                if (!this.conditionRules.Contains(result))
                    return result;
            }
        }

        private void OnModifyCondition(object sender, EventArgs e)
        {
            ListViewItem item;
            if (this.lvConditions.SelectedItems.Count > 0)
            {
                item = this.lvConditions.SelectedItems[0];
            }
            else
            {
                return;
            }

            RuleExpressionCondition condition = item.Tag as RuleExpressionCondition;

            // The dialog opens prefilled with the selected condition's current expression.
            using (RuleConditionDialog dialog = new RuleConditionDialog(WorkflowDefinitionEditor.GetInstance().GetActivity(), condition.Expression))
            {
                if (DialogResult.OK == dialog.ShowDialog(this.ParentForm))
                {
                    // Modify the condition
                    RuleExpressionCondition newCondition = new RuleExpressionCondition(condition.Name, dialog.Expression);
                    // The old object is removed by name and replaced by a new one with the same
                    // name and the edited expression. UpdateConditionItem then points the list
                    // item's Tag at the replacement.
                    this.conditionRules.Remove(condition.Name);
                    this.conditionRules.Add(newCondition);

                    // Display the modified condition
                    this.UpdateConditionItem(newCondition, item);
                    // Called directly because the selection itself did not change. This refreshes
                    // the detail text and raises Changed.
                    this.OnSelectedIndexChanged(this, EventArgs.Empty);

                    // notify the designer that something changed
                    this.MarkComponentAsChanged();
                }
            }
        }

        private void OnRenameCondition(object sender, EventArgs e)
        {
            ListViewItem item;
            if (this.lvConditions.SelectedItems.Count > 0)
            {
                item = this.lvConditions.SelectedItems[0];
            }
            else
            {
                return;
            }

            RuleExpressionCondition condition = item.Tag as RuleExpressionCondition;

            // IsNameUnused is passed to the dialog as its validator, so the dialog can check names
            // against the current collection.
            using (RuleNameDialog dialog = new RuleNameDialog(WorkflowDefinitionEditor.GetInstance().GetDesignSite(), condition.Name, new RuleNameDialog.NameValidator(IsNameUnused)))
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    // If the name did not change, nothing is modified or persisted.
                    if (dialog.NewName != condition.Name)
                    {
                        // The collection is keyed by name, so the condition is removed and
                        // re-added around the rename to keep its key in step. The list item keeps
                        // the same Tag object.
                        this.conditionRules.Remove(condition);
                        condition.Name = dialog.NewName;

                        this.conditionRules.Add(condition);

                        item.SubItems[1].Text = condition.Name;

                        this.MarkComponentAsChanged();
                    }
                }
            }
        }

        internal bool IsNameUnused(string name)
        {
            // Checks the name against the collection's keys. The selected condition's own current
            // name counts as used.
            return !this.conditionRules.Contains(name);
        }

        #endregion Windows Forms Designer generated code

        #region Destruction Code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Owned components are released only on explicit disposal, not from a finalizer.
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion Destruction Code
    }
}
