/*
 * A WinForms control that shows the name and expression text of a rule condition tied to a
 * workflow activity, and lets the user choose another one. Callers pass in the activity and a
 * RuleConditionReference. A non-null reference fills the read-only boxes from rule definitions
 * loaded for the editor's design site. The select button opens a RuleEditor dialog, and on OK the
 * chosen name becomes a new reference set on an IfElseBranchActivity or WhileActivity.
 */
namespace RuleConditionEditor {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Workflow.Activities;
    using System.Workflow.Activities.Rules;
    using System.Workflow.ComponentModel;

    internal class RuleConditionEditorControl : UserControl {
        private IContainer components;
        private Button selectButton;
        private TextBox expressionTextBox;
        private TextBox conditionNameTextBox;
        private Label expressionLabel;
        private Label conditionNameLabel;
        private Activity activity;
        private RuleConditionReference conditionReference;
        /// <summary>
        /// An empty name means there is nothing to show, so ShowCondition returns at once.
        /// </summary>
        private string conditionName = string.Empty;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing) {
            if ((disposing && (this.components != null))) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the five child controls at fixed positions, with names and captions from
        /// localized resource strings. Layout is suspended until every control has been added.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitializeComponent() {
            this.selectButton = new Button();
            this.expressionTextBox = new TextBox();
            this.conditionNameTextBox = new TextBox();
            this.expressionLabel = new Label();
            this.conditionNameLabel = new Label();
            this.SuspendLayout();
            this.selectButton.Location = new Point(366, 11);
            this.selectButton.Name = Localization.ResourceStrings.GetString(20588);
            this.selectButton.Size = new Size(75, 24);
            this.selectButton.TabIndex = 37;
            this.selectButton.Text = Localization.ResourceStrings.GetString(20610);
            this.selectButton.UseVisualStyleBackColor = true;
            this.selectButton.Click += new EventHandler(this.SelectButton_Click);
            this.expressionTextBox.Location = new Point(12, 84);
            this.expressionTextBox.Multiline = true;
            this.expressionTextBox.Name = Localization.ResourceStrings.GetString(20624);
            this.expressionTextBox.ReadOnly = true;
            this.expressionTextBox.ScrollBars = ScrollBars.Vertical;
            this.expressionTextBox.Size = new Size(429, 153);
            this.expressionTextBox.TabIndex = 36;
            this.conditionNameTextBox.Location = new Point(89, 13);
            this.conditionNameTextBox.Name = Localization.ResourceStrings.GetString(20652);
            this.conditionNameTextBox.ReadOnly = true;
            this.conditionNameTextBox.Size = new Size(271, 21);
            this.conditionNameTextBox.TabIndex = 34;
            this.expressionLabel.AutoSize = true;
            this.expressionLabel.Location = new Point(10, 58);
            this.expressionLabel.Name = Localization.ResourceStrings.GetString(20668);
            this.expressionLabel.Size = new Size(77, 12);
            this.expressionLabel.TabIndex = 35;
            this.expressionLabel.Text = Localization.ResourceStrings.GetString(20684);
            this.expressionLabel.TextAlign = ContentAlignment.MiddleLeft;
            this.conditionNameLabel.AutoSize = true;
            this.conditionNameLabel.Location = new Point(10, 17);
            this.conditionNameLabel.Name = Localization.ResourceStrings.GetString(20700);
            this.conditionNameLabel.Size = new Size(83, 12);
            this.conditionNameLabel.TabIndex = 33;
            this.conditionNameLabel.Text = Localization.ResourceStrings.GetString(20716);
            this.conditionNameLabel.TextAlign = ContentAlignment.MiddleLeft;
            this.AutoScaleDimensions = new SizeF(6, 12);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.selectButton);
            this.Controls.Add(this.expressionTextBox);
            this.Controls.Add(this.conditionNameTextBox);
            this.Controls.Add(this.expressionLabel);
            this.Controls.Add(this.conditionNameLabel);
            this.Name = Localization.ResourceStrings.GetString(20738);
            this.Size = new Size(450, 252);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public RuleConditionEditorControl() {
            // The activity and reference stay null until SetActivity and SetConditionReference are
            // called.
            this.InitializeComponent();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetActivity(Activity value) {
            this.activity = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetConditionReference(RuleConditionReference value) {
            this.conditionReference = value;
            // The name is reset before the null check, so a null reference leaves it empty. The
            // text boxes then keep whatever they last showed.
            this.conditionName = string.Empty;
            if ((null != this.conditionReference)) {
                this.conditionName = this.conditionReference.ConditionName;
                this.ShowCondition();
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ShowCondition() {
            if ((this.conditionName == string.Empty)) {
                return;
            }
            this.conditionNameTextBox.Text = this.conditionName;
            // Definitions are reloaded on every call. If none load, only the name box is updated.
            RuleDefinitions ruleDefinitions = WorkflowRules.RuleDefinitionsPersistence.LoadRuleDefinitions(Session.WorkflowDefinitionEditor.GetInstance().GetDesignSite());
            if (null != ruleDefinitions) {
                // The lookup uses the reference's name, not the field. Both callers set the two to
                // the same value first.
                if (ruleDefinitions.Conditions.Contains(this.conditionReference.ConditionName)) {
                    RuleExpressionCondition condition = (ruleDefinitions.Conditions[this.conditionReference.ConditionName] as RuleExpressionCondition);
                    // The displayed expression is the condition's ToString output with one
                    // resource string replaced by another.
                    this.expressionTextBox.Text = condition.ToString().Replace(Localization.ResourceStrings.GetString(20790), Localization.ResourceStrings.GetString(20796));
                }
                else {
                    // The stored name no longer matches any loaded condition, so the reference is
                    // dropped, the step's Condition is cleared and both text boxes are emptied.
                    this.conditionReference = null;
                    this.conditionNameTextBox.Text = this.expressionTextBox.Text = string.Empty;
                    // The two type checks are independent. For any other activity type, only the
                    // reference and the boxes are cleared.
                    if ((this.activity is IfElseBranchActivity)) {
                        (this.activity as IfElseBranchActivity).Condition = null;
                    }
                    if ((this.activity is WhileActivity)) {
                        (this.activity as WhileActivity).Condition = null;
                    }
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SelectButton_Click(object sender, EventArgs e) {
            RuleEditor dialog = new RuleEditor();
            dialog.SetRuleActivity(this.activity);
            // The dialog gets the activity and the current name before it is shown modally, owned
            // by the parent form.
            dialog.CommitRule();
            dialog.SetRuleText(this.conditionName);
            if ((System.Windows.Forms.DialogResult.OK == dialog.ShowDialog(this.ParentForm))) {
                // On OK a new reference is stored even when the name is empty. In that case the
                // activity's Condition and the display are left as they were.
                this.conditionName = dialog.GetCondition().Name;
                RuleConditionReference reference = new RuleConditionReference();
                reference.ConditionName = this.conditionName;
                this.conditionReference = reference;
                if ((this.conditionName != string.Empty)) {
                    if ((this.activity is IfElseBranchActivity)) {
                        (this.activity as IfElseBranchActivity).Condition = reference;
                    }
                    if ((this.activity is WhileActivity)) {
                        (this.activity as WhileActivity).Condition = reference;
                    }
                    this.ShowCondition();
                }
            }
            // Reached after both OK and any other dialog result.
            dialog.Dispose();
        }
    }
}
