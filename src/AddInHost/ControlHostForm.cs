/*
 * Shows an add-in object in a maximized window, either directly as a Windows Forms control or as a
 * WPF control inside an ElementHost. When a workflow id is given, the constructor disables the
 * control if the workflow service reports that workflow complete. On load, the add-in is either
 * bound to that workflow instance or started fresh. The form also subscribes to the application's
 * add-in closing event until it closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using SessionAccess;
using Windowing;

namespace AddInHost
{
    /// <summary>
    /// A WinUI Window,contains an AddInHost.
    /// </summary>
    internal class ControlHostForm : Form
    {
        /// <summary>
        /// Objects that are neither control type are kept and passed to the helpers but never
        /// displayed.
        /// </summary>
        private object addInObject;
        /// <summary>
        /// Guid.Empty means no workflow instance: it skips the completion check and selects the
        /// start path in OnLoad.
        /// </summary>
        private Guid workflowObjectId = Guid.Empty;
        private System.ComponentModel.IContainer components;

        public ControlHostForm(object addInObject, bool enabled, Guid workflowObjectId)
        {
            this.InitializeComponent();
            this.workflowObjectId = workflowObjectId;
            this.addInObject = addInObject;
            this.Text = string.Format("工作引擎：{0}，当前用户：{1}", workflowObjectId == Guid.Empty ? "无" : workflowObjectId.ToString(), SessionAccessor.Account.LoginID);

            // Stays true without a workflow, so a standalone add-in is editable.
            bool enableActivityControl = true;
            if (this.workflowObjectId != Guid.Empty)
            {
                ZENSANIA.BPM.BLL.IWorkflowService service = ZENSANIA.Services.ServiceContainer.GetService<ZENSANIA.BPM.BLL.IWorkflowService>();
                ZENSANIA.Workflow.WorkflowResult wf = service.GetWorkFlowResult(this.workflowObjectId);
                enableActivityControl = !wf.IsComplete;
            }

            if (addInObject is Control)
            {
                Control control = this.addInObject as Control;
                control.Dock = DockStyle.Fill;
                control.Enabled = enableActivityControl;
                this.Controls.Add(control);
            }
            else if (addInObject is System.Windows.Controls.Control)
            {
                System.Windows.Controls.Control control = this.addInObject as System.Windows.Controls.Control;
                control.IsEnabled = enableActivityControl;

                // A WPF control cannot join a Forms control collection directly, so an ElementHost
                // wraps it.
                ElementHost host = new ElementHost();
                host.Dock = DockStyle.Fill;
                host.Location = new System.Drawing.Point(0, 0);
                host.TabIndex = 0;
                host.Child = control;
                this.Controls.Add(host);
            }
        }

        /// <summary>
        /// 获取包含的IAddIn实例对象。
        /// </summary>
        public object GetHostedContent()
        {
            return this.addInObject;
        }

        protected override void OnLoad(EventArgs e)
        {
            if (this.workflowObjectId != Guid.Empty)
            {
                // Runs after the constructor has placed the content, so the helper receives the
                // displayed object.
                WorkflowHelper.SetInstanceId(this.GetHostedContent(), true, this.workflowObjectId);
            }
            else
            {
                WorkflowHelper.StartAddIn(this.GetHostedContent());
            }

            if (ZENSANIA.Application.Instance != null)
            {
                // Added on load so it pairs with the removal in OnClosed.
                ZENSANIA.Application.Instance.AddInClosing += new ZENSANIA.Modularization.AddInEventHandler(this.OnAddInClosing);
            }
            base.OnLoad(e);
        }

        protected override void OnClosed(EventArgs e)
        {
            if (ZENSANIA.Application.Instance != null)
            {
                // A new delegate with the same target and method compares equal, so this removes
                // the handler added in OnLoad.
                ZENSANIA.Application.Instance.AddInClosing -= new ZENSANIA.Modularization.AddInEventHandler(this.OnAddInClosing);
            }
        }

        private void OnAddInClosing(object sender, ZENSANIA.Modularization.AddInEventArgs e)
        {
            // Reference comparison: only the closing of this exact add-in instance closes the
            // form.
            if (e.AddIn == this.GetHostedContent())
            {
                this.Close();
            }
        }

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // HostWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(832, 486);
            this.Name = "HostWindow";
            this.Text = "ZENSANIA 工作流系统";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);

        }

        #endregion

    }
}
