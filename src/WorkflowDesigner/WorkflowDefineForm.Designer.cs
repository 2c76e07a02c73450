using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZENSANIA.BPM.Entities;
using ZENSANIA.BPM.Activities;
using AclPrivilegeEditor;
using VariableEditing;
using RuleConditionEditor;
using Localization;
namespace WorkflowDesigner
{
    partial class WorkflowDefineForm
    {
        private IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WorkflowDefineForm));
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPageDefine = new System.Windows.Forms.TabPage();
            this.btnWinModuleSelect = new System.Windows.Forms.Button();
            this.txtWinModuleName = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.labFCTime = new System.Windows.Forms.Label();
            this.chkIsPublish = new System.Windows.Forms.CheckBox();
            this.dtpPublishTime = new System.Windows.Forms.DateTimePicker();
            this.label2 = new System.Windows.Forms.Label();
            this.btnSelectDataEntity = new System.Windows.Forms.Button();
            this.dtpEndTime = new System.Windows.Forms.DateTimePicker();
            this.label1 = new System.Windows.Forms.Label();
            this.dtpFCTime = new System.Windows.Forms.DateTimePicker();
            this.dtpStartTime = new System.Windows.Forms.DateTimePicker();
            this.txtDataEntity = new System.Windows.Forms.TextBox();
            this.txtModule = new System.Windows.Forms.TextBox();
            this.txtDescription = new System.Windows.Forms.TextBox();
            this.txtName = new System.Windows.Forms.TextBox();
            this.txtID = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.labInfo = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.tabPageRuntime = new System.Windows.Forms.TabPage();
            this.wfDefine = new AclEditorControl();
            this.tabPageDescription = new System.Windows.Forms.TabPage();
            this.variableListControl = new VariableListControl();
            this.tabPageApplication = new System.Windows.Forms.TabPage();
            this.designerShell = new ConditionEditorControl();
            this.il = new System.Windows.Forms.ImageList(this.components);
            this.btnPreview = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tabControl1.SuspendLayout();
            this.tabPageDefine.SuspendLayout();
            this.tabPageRuntime.SuspendLayout();
            this.tabPageDescription.SuspendLayout();
            this.tabPageApplication.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPageDefine);
            this.tabControl1.Controls.Add(this.tabPageRuntime);
            this.tabControl1.Controls.Add(this.tabPageDescription);
            this.tabControl1.Controls.Add(this.tabPageApplication);
            this.tabControl1.Location = new System.Drawing.Point(12, 13);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(538, 336);
            this.tabControl1.TabIndex = 0;
            // 
            // tabPageDefine
            // 
            this.tabPageDefine.Controls.Add(this.btnWinModuleSelect);
            this.tabPageDefine.Controls.Add(this.txtWinModuleName);
            this.tabPageDefine.Controls.Add(this.label12);
            this.tabPageDefine.Controls.Add(this.labFCTime);
            this.tabPageDefine.Controls.Add(this.chkIsPublish);
            this.tabPageDefine.Controls.Add(this.dtpPublishTime);
            this.tabPageDefine.Controls.Add(this.label2);
            this.tabPageDefine.Controls.Add(this.btnSelectDataEntity);
            this.tabPageDefine.Controls.Add(this.dtpEndTime);
            this.tabPageDefine.Controls.Add(this.label1);
            this.tabPageDefine.Controls.Add(this.dtpFCTime);
            this.tabPageDefine.Controls.Add(this.dtpStartTime);
            this.tabPageDefine.Controls.Add(this.txtDataEntity);
            this.tabPageDefine.Controls.Add(this.txtModule);
            this.tabPageDefine.Controls.Add(this.txtDescription);
            this.tabPageDefine.Controls.Add(this.txtName);
            this.tabPageDefine.Controls.Add(this.txtID);
            this.tabPageDefine.Controls.Add(this.label7);
            this.tabPageDefine.Controls.Add(this.label6);
            this.tabPageDefine.Controls.Add(this.label5);
            this.tabPageDefine.Controls.Add(this.label4);
            this.tabPageDefine.Controls.Add(this.label3);
            this.tabPageDefine.Controls.Add(this.labInfo);
            this.tabPageDefine.Controls.Add(this.label8);
            this.tabPageDefine.Location = new System.Drawing.Point(4, 22);
            this.tabPageDefine.Name = "tabPageDefine";
            this.tabPageDefine.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageDefine.Size = new System.Drawing.Size(530, 310);
            this.tabPageDefine.TabIndex = 0;
            this.tabPageDefine.Text = "基础信息";
            this.tabPageDefine.UseVisualStyleBackColor = true;
            // 
            // btnWinModuleSelect
            // 
            this.btnWinModuleSelect.Location = new System.Drawing.Point(440, 173);
            this.btnWinModuleSelect.Name = "btnWinModuleSelect";
            this.btnWinModuleSelect.Size = new System.Drawing.Size(75, 24);
            this.btnWinModuleSelect.TabIndex = 38;
            this.btnWinModuleSelect.Text = "选择模块";
            this.btnWinModuleSelect.UseVisualStyleBackColor = true;
            this.btnWinModuleSelect.Click += new System.EventHandler(this.btnLogic_Click);
            // 
            // txtWinModuleName
            // 
            this.txtWinModuleName.Location = new System.Drawing.Point(91, 175);
            this.txtWinModuleName.Name = "txtWinModuleName";
            this.txtWinModuleName.ReadOnly = true;
            this.txtWinModuleName.Size = new System.Drawing.Size(343, 21);
            this.txtWinModuleName.TabIndex = 37;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(9, 179);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(83, 12);
            this.label12.TabIndex = 36;
            this.label12.Text = "WinUI名称";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labFCTime
            // 
            this.labFCTime.AutoSize = true;
            this.labFCTime.Enabled = false;
            this.labFCTime.Location = new System.Drawing.Point(333, 275);
            this.labFCTime.Name = "labFCTime";
            this.labFCTime.Size = new System.Drawing.Size(113, 12);
            this.labFCTime.TabIndex = 35;
            this.labFCTime.Text = ResourceStrings.GetString(2562);
            this.labFCTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chkIsPublish
            // 
            this.chkIsPublish.AutoSize = true;
            this.chkIsPublish.Enabled = false;
            this.chkIsPublish.Location = new System.Drawing.Point(240, 273);
            this.chkIsPublish.Name = "chkIsPublish";
            this.chkIsPublish.Size = new System.Drawing.Size(60, 16);
            this.chkIsPublish.TabIndex = 34;
            this.chkIsPublish.Text = "已发布";
            this.chkIsPublish.UseVisualStyleBackColor = true;
            // 
            // dtpPublishTime
            // 
            this.dtpPublishTime.Enabled = false;
            this.dtpPublishTime.Location = new System.Drawing.Point(91, 271);
            this.dtpPublishTime.Name = "dtpPublishTime";
            this.dtpPublishTime.Size = new System.Drawing.Size(125, 21);
            this.dtpPublishTime.TabIndex = 33;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(9, 275);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(83, 12);
            this.label2.TabIndex = 32;
            this.label2.Text = "定义发布时间：";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnSelectDataEntity
            // 
            this.btnSelectDataEntity.Location = new System.Drawing.Point(440, 141);
            this.btnSelectDataEntity.Name = "btnSelectDataEntity";
            this.btnSelectDataEntity.Size = new System.Drawing.Size(75, 24);
            this.btnSelectDataEntity.TabIndex = 31;
            this.btnSelectDataEntity.Text = "选择模块";
            this.btnSelectDataEntity.UseVisualStyleBackColor = true;
            this.btnSelectDataEntity.Click += new System.EventHandler(this.btnSelectDataEntity_Click);
            // 
            // dtpEndTime
            // 
            this.dtpEndTime.Location = new System.Drawing.Point(351, 111);
            this.dtpEndTime.Name = "dtpEndTime";
            this.dtpEndTime.Size = new System.Drawing.Size(125, 21);
            this.dtpEndTime.TabIndex = 30;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(269, 120);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(83, 12);
            this.label1.TabIndex = 29;
            this.label1.Text = "截至";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dtpFCTime
            // 
            this.dtpFCTime.Enabled = false;
            this.dtpFCTime.Location = new System.Drawing.Point(91, 239);
            this.dtpFCTime.Name = "dtpFCTime";
            this.dtpFCTime.Size = new System.Drawing.Size(125, 21);
            this.dtpFCTime.TabIndex = 28;
            // 
            // dtpStartTime
            // 
            this.dtpStartTime.Location = new System.Drawing.Point(91, 111);
            this.dtpStartTime.Name = "dtpStartTime";
            this.dtpStartTime.Size = new System.Drawing.Size(125, 21);
            this.dtpStartTime.TabIndex = 28;
            // 
            // txtDataEntity
            // 
            this.txtDataEntity.Location = new System.Drawing.Point(91, 207);
            this.txtDataEntity.Name = "txtDataEntity";
            this.txtDataEntity.ReadOnly = true;
            this.txtDataEntity.Size = new System.Drawing.Size(424, 21);
            this.txtDataEntity.TabIndex = 25;
            // 
            // txtModule
            // 
            this.txtModule.Location = new System.Drawing.Point(91, 143);
            this.txtModule.Name = "txtModule";
            this.txtModule.ReadOnly = true;
            this.txtModule.Size = new System.Drawing.Size(343, 21);
            this.txtModule.TabIndex = 23;
            // 
            // txtDescription
            // 
            this.txtDescription.Location = new System.Drawing.Point(91, 79);
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Size = new System.Drawing.Size(424, 21);
            this.txtDescription.TabIndex = 19;
            this.txtDescription.TextChanged += new System.EventHandler(this.txtDescription_TextChanged);
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(91, 47);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(424, 21);
            this.txtName.TabIndex = 17;
            // 
            // txtID
            // 
            this.txtID.Location = new System.Drawing.Point(91, 15);
            this.txtID.Name = "txtID";
            this.txtID.ReadOnly = true;
            this.txtID.Size = new System.Drawing.Size(424, 21);
            this.txtID.TabIndex = 15;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(9, 243);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(83, 12);
            this.label7.TabIndex = 26;
            this.label7.Text = ResourceStrings.GetString(2978);
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(9, 211);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(83, 12);
            this.label6.TabIndex = 24;
            this.label6.Text = ResourceStrings.GetString(3036);
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(9, 147);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(83, 12);
            this.label5.TabIndex = 22;
            this.label5.Text = ResourceStrings.GetString(3088);
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(9, 120);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(83, 12);
            this.label4.TabIndex = 20;
            this.label4.Text = ResourceStrings.GetString(3134);
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(33, 83);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(59, 12);
            this.label3.TabIndex = 18;
            this.label3.Text = ResourceStrings.GetString(3184);
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labInfo
            // 
            this.labInfo.AutoSize = true;
            this.labInfo.Location = new System.Drawing.Point(33, 51);
            this.labInfo.Name = "labInfo";
            this.labInfo.Size = new System.Drawing.Size(59, 12);
            this.labInfo.TabIndex = 16;
            this.labInfo.Text = ResourceStrings.GetString(3224);
            this.labInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(27, 19);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(65, 12);
            this.label8.TabIndex = 14;
            this.label8.Text = ResourceStrings.GetString(3264);
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tabPageRuntime
            // 
            this.tabPageRuntime.Controls.Add(this.wfDefine);
            this.tabPageRuntime.Location = new System.Drawing.Point(4, 22);
            this.tabPageRuntime.Name = "tabPageRuntime";
            this.tabPageRuntime.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageRuntime.Size = new System.Drawing.Size(530, 310);
            this.tabPageRuntime.TabIndex = 1;
            this.tabPageRuntime.Text = ResourceStrings.GetString(3302);
            this.tabPageRuntime.UseVisualStyleBackColor = true;
            // 
            // wfDefine
            // 
            this.wfDefine.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wfDefine.Location = new System.Drawing.Point(3, 3);
            this.wfDefine.Name = "wfDefine";
            this.wfDefine.Size = new System.Drawing.Size(524, 304);
            this.wfDefine.TabIndex = 0;
            // 
            // tabPageDescription
            // 
            this.tabPageDescription.Controls.Add(this.variableListControl);
            this.tabPageDescription.Location = new System.Drawing.Point(4, 22);
            this.tabPageDescription.Name = "tabPageDescription";
            this.tabPageDescription.Size = new System.Drawing.Size(530, 310);
            this.tabPageDescription.TabIndex = 2;
            this.tabPageDescription.Text = ResourceStrings.GetString(3376);
            this.tabPageDescription.UseVisualStyleBackColor = true;
            // 
            // variableListControl
            // 
            this.variableListControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.variableListControl.Location = new System.Drawing.Point(0, 0);
            this.variableListControl.Name = "variableListControl";
            this.variableListControl.Size = new System.Drawing.Size(530, 310);
            this.variableListControl.TabIndex = 0;
            // 
            // tabPageApplication
            // 
            this.tabPageApplication.Controls.Add(this.designerShell);
            this.tabPageApplication.Location = new System.Drawing.Point(4, 22);
            this.tabPageApplication.Name = "tabPageApplication";
            this.tabPageApplication.Size = new System.Drawing.Size(530, 310);
            this.tabPageApplication.TabIndex = 4;
            this.tabPageApplication.Text = ResourceStrings.GetString(3444);
            this.tabPageApplication.UseVisualStyleBackColor = true;
            // 
            // designerShell
            // 
            this.designerShell.ContextActivity = null;
            this.designerShell.Dock = System.Windows.Forms.DockStyle.Fill;
            this.designerShell.Location = new System.Drawing.Point(0, 0);
            this.designerShell.Name = "designerShell";
            this.designerShell.Size = new System.Drawing.Size(530, 310);
            this.designerShell.TabIndex = 0;
            // 
            // il
            // 
            this.il.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("il.ImageStream")));
            this.il.TransparentColor = System.Drawing.Color.Transparent;
            this.il.Images.SetKeyName(0, "");
            this.il.Images.SetKeyName(1, "");
            // 
            // btnPreview
            // 
            this.btnPreview.Location = new System.Drawing.Point(375, 359);
            this.btnPreview.Name = "btnPreview";
            this.btnPreview.Size = new System.Drawing.Size(75, 24);
            this.btnPreview.TabIndex = 1;
            this.btnPreview.Text = "确定(&O)";
            this.btnPreview.UseVisualStyleBackColor = true;
            this.btnPreview.Click += new System.EventHandler(this.btnPreview_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(474, 359);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 24);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "取消(&C)";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // WorkflowDefineForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(560, 392);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnPreview);
            this.Controls.Add(this.tabControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WorkflowDefineForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "BPM设计器属性";
            this.tabControl1.ResumeLayout(false);
            this.tabPageDefine.ResumeLayout(false);
            this.tabPageDefine.PerformLayout();
            this.tabPageRuntime.ResumeLayout(false);
            this.tabPageDescription.ResumeLayout(false);
            this.tabPageApplication.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private TabControl tabControl1;
        private TabPage tabPageDefine;
        private TabPage tabPageRuntime;
        private Button btnPreview;
        private Button btnCancel;
        private TabPage tabPageDescription;
        private TextBox txtDataEntity;
        private TextBox txtModule;
        private TextBox txtDescription;
        private TextBox txtName;
        private TextBox txtID;
        private Label label7;
        private Label label6;
        private Label label5;
        private Label label4;
        private Label label3;
        private Label labInfo;
        private Label label8;
        private Button btnSelectDataEntity;
        private DateTimePicker dtpEndTime;
        private Label label1;
        private DateTimePicker dtpStartTime;
        private CheckBox chkIsPublish;
        private DateTimePicker dtpPublishTime;
        private Label label2;
        private DateTimePicker dtpFCTime;
        private Label labFCTime;
        private ImageList il;
        private TabPage tabPageApplication;
        private ConditionEditorControl designerShell;
        private AclEditorControl wfDefine;
        private VariableListControl variableListControl;
        private Button btnWinModuleSelect;
        private TextBox txtWinModuleName;
        private Label label12;
    }
}
