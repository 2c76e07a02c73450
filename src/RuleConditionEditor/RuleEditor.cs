/*
 * Shows a fixed-size modal dialog around a ConditionEditorControl, with OK and Cancel buttons over
 * its lower-right corner. The public getters and setters pass straight through to the panel's
 * SelectedCondition, FocusCondition and ContextActivity properties. The panel's Changed event
 * drives whether OK is enabled, and OK sets the dialog result before closing.
 */
using System;
using System.Drawing;
using System.Workflow.Activities.Rules;
using System.Windows.Forms;
using System.Workflow.ComponentModel;
using Localization;
using Button = System.Windows.Forms.Button;

namespace RuleConditionEditor
{
    internal class RuleEditor : Form
    {
        private System.ComponentModel.IContainer components = null;
        private ConditionEditorControl ruleConditionPanel1;
        private Button okButton;
        private Button cancelButton;

        public RuleEditor()
        {
            InitializeComponent();
            // Subscribed after InitializeComponent so the handler sees a fully built panel and its
            // initially disabled OK button.
            ruleConditionPanel1.Changed += new EventHandler(ruleConditionPanel1_ConditionChanged);
        }

        /// <summary>
        /// Disposes the designer container only on explicit disposal, not from a finalizer, before
        /// the base Form releases its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The panel fills the 525x337 client area and is added last, so the earlier-added buttons
        /// sit in front of it in z-order. Assigning CancelButton also makes Escape close the dialog
        /// with a Cancel result.
        /// </summary>
        private void InitializeComponent()
        {
            this.ruleConditionPanel1 = new ConditionEditorControl();
            this.okButton = new Button();
            this.cancelButton = new Button();
            this.SuspendLayout();
            // 
            // ruleConditionPanel1
            // 
            this.ruleConditionPanel1.ContextActivity = null;
            this.ruleConditionPanel1.Dock = DockStyle.Fill;
            this.ruleConditionPanel1.Location = new Point(0, 0);
            this.ruleConditionPanel1.Name = ResourceStrings.GetString(32858);
            this.ruleConditionPanel1.Size = new Size(525, 337);
            this.ruleConditionPanel1.TabIndex = 0;
            // 
            // okButton
            // 
            this.okButton.Enabled = false;
            this.okButton.Location = new Point(338, 306);
            this.okButton.Name = ResourceStrings.GetString(32906);
            this.okButton.Size = new Size(75, 24);
            this.okButton.TabIndex = 2;
            this.okButton.Text = ResourceStrings.GetString(32920);
            this.okButton.Click += new EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new Point(438, 306);
            this.cancelButton.Name = ResourceStrings.GetString(32936);
            this.cancelButton.Size = new Size(75, 24);
            this.cancelButton.TabIndex = 3;
            this.cancelButton.Text = ResourceStrings.GetString(32958);
            // 
            // RuleEditor
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(525, 337);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.ruleConditionPanel1);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = ResourceStrings.GetString(32974);
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = ResourceStrings.GetString(33016);
            this.ResumeLayout(false);
        }

        private void ruleConditionPanel1_ConditionChanged(object sender, EventArgs e)
        {
            // OK stays enabled only while a condition is selected, so the dialog can never be
            // confirmed without one.
            okButton.Enabled = ruleConditionPanel1.SelectedCondition != null;
        }

        /// <summary>
        /// Only forwards to the panel's LoadConditions and does not touch the OK button or the
        /// dialog result.
        /// </summary>
        internal void CommitRule()
        {
            ruleConditionPanel1.LoadConditions();
        }

        /// <summary>
        /// Null unless a condition was selected; only guaranteed non-null after an OK result.
        /// </summary>
        public RuleExpressionCondition GetCondition()
        {
            return ruleConditionPanel1.SelectedCondition;
        }

        public void SetRuleText(string value)
        {
            ruleConditionPanel1.FocusCondition = value;
        }

        public Activity GetRuleActivity()
        {
            return ruleConditionPanel1.ContextActivity;
        }

        public void SetRuleActivity(Activity value)
        {
            ruleConditionPanel1.ContextActivity = value;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // Setting DialogResult before Close lets ShowDialog return OK; Cancel gets its result
            // from the button's DialogResult instead.
            this.DialogResult = DialogResult.OK;
            Close();
        }
    }
}
