/*
 * Connects UI add-in objects to the workflow service. It reads the flow and instance GUIDs from
 * attributes on the add-in's type and properties, asks the user for a comment in a modal WinForms
 * dialog, and then passes the call to an IWorkflowService taken from ServiceContainer. Lookup
 * failures are not thrown. They come back as a WorkflowResult whose Error is set and whose IDs
 * stay Guid.Empty, so callers check the ID before doing anything else.
 */
using System;
using ZENSANIA.Services;
using ZENSANIA.Workflow;
using ZENSANIA.BPM.BLL;
using System.Reflection;
using ZENSANIA.Windows;
using ZENSANIA.Explorer;
using SessionAccess;

namespace ZENSANIA.BPM.WinUI
{
    /// <summary>
    /// 基于WinForm的一个WorkflowRuntime
    /// <example>
    /// 在Application.Init中注册Runtime
    /// <code>
    ///ctx.Parameters.Add(new ZENSANIA.Windows.Parameter("ZENSANIA.Workflow.IWorkflowRuntime", new ZENSANIA.BPM.WinUI.WorkflowRuntime()));
    /// </code>
    /// </example>
    /// </summary>
    public class WorkflowRuntime : IWorkflowRuntime
    {
        #region IWorkflowRuntime 成员

        /// <summary>
        /// Creates a new instance of the flow declared on the add-in's class, recording the current
        /// session's LoginID as the creator.
        /// </summary>
        public WorkflowResult CreateWorkflow(object wfAddIn, IWorkflowDataEntity wfData)
        {
            WorkflowResult wfres = GenWorkflowResult(wfAddIn);
            // GenWorkflowResult leaves FlowID empty whenever it sets Error, so this check returns
            // the error result without calling the service.
            if (wfres.FlowID == Guid.Empty)
                return wfres;
            IWorkflowService srv = ServiceContainer.GetService<IWorkflowService>();
            return srv.CreateWorkflow(wfres.FlowID, wfData, SessionAccessor.Account.LoginID);
        }

        public WorkflowResult Submit(object wfAddIn)
        {
            // Forwards with null data, so the submit below takes the overload without a data
            // entity.
            return this.Submit(wfAddIn, null);
        }

        /// <summary>
        /// No dialog is shown when the instance ID cannot be resolved. Pressing OK submits the
        /// typed comment, and any other dialog result marks the result as cancelled.
        /// </summary>
        public WorkflowResult Submit(object wfAddIn, IWorkflowDataEntity wfData)
        {
            WorkflowResult wfres = LoadFlowResult(wfAddIn);
            // An empty ID means either a lookup error, or an instance property that holds
            // Guid.Empty; in that second case Error stays unset.
            if (wfres.InstanceId == Guid.Empty)
                return wfres;
            System.Windows.Forms.Form form = null;
            // With an application instance, the dialog is parented to its shell and centred over
            // it; without one, it is centred on the screen.
            if (Application.Instance != null)
                form = (Application.Instance as ZENSANIA.Windows.IApplication).Shell;
            Feedback.CommentForm fm = new Feedback.CommentForm();
            // Placeholder value that is overwritten by the dialog result in both branches.
            System.Windows.Forms.DialogResult dr = System.Windows.Forms.DialogResult.No;
            if (form != null)
            {
                fm.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
                dr = fm.ShowDialog(form);
            }
            else
            {
                fm.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                dr = fm.ShowDialog();
            }
            if (dr == System.Windows.Forms.DialogResult.OK)
            {
                // A null data entity selects the service overload that takes no data.
                if (wfData != null)
                {
                    return this.Submit(wfres.InstanceId, wfData, SessionAccessor.Account.LoginID, fm.Comment);
                }
                else
                {
                    return this.Submit(wfres.InstanceId, SessionAccessor.Account.LoginID, fm.Comment);
                }
            }
            else
            {
                // Cancel is the only change made here; InstanceId keeps the resolved value.
                wfres.Cancel = true;
                return wfres;
            }
        }

        public WorkflowResult Approval(object wfAddIn)
        {
            return this.Approval(wfAddIn, null);
        }

        /// <summary>
        /// Same flow as Submit, but uses the approval comment dialog and passes its WasConfirmed()
        /// answer as the approve or reject result.
        /// </summary>
        public WorkflowResult Approval(object wfAddIn, IWorkflowDataEntity wfData)
        {
            WorkflowResult wfres = LoadFlowResult(wfAddIn);
            if (wfres.InstanceId == Guid.Empty)
                return wfres;
            System.Windows.Forms.Form form = null;
            if (Application.Instance != null)
                form = (Application.Instance as ZENSANIA.Windows.IApplication).Shell;
            ApprovalDialogs.CommentForm fm = new ApprovalDialogs.CommentForm();
            System.Windows.Forms.DialogResult dr = System.Windows.Forms.DialogResult.No;
            if (form != null)
            {
                fm.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
                dr = fm.ShowDialog(form);
            }
            else
            {
                fm.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                dr = fm.ShowDialog();
            }
            if (dr == System.Windows.Forms.DialogResult.OK)
            {
                if (wfData != null)
                {
                    // WasConfirmed() is read after the dialog closes and becomes the boolean
                    // result given to the service.
                    return this.Approval(wfres.InstanceId, wfData, SessionAccessor.Account.LoginID, fm.WasConfirmed(), fm.Comment);
                }
                else
                {
                    return this.Approval(wfres.InstanceId, SessionAccessor.Account.LoginID, fm.WasConfirmed(), fm.Comment);
                }
            }
            else
            {
                wfres.Cancel = true;
                return wfres;
            }
        }

        /// <summary>
        /// The GUID overloads below contain no UI. Each one fetches IWorkflowService from the
        /// container on every call and returns the service's result as it is.
        /// </summary>
        public WorkflowResult Save(Guid instanceID, IWorkflowDataEntity wfData)
        {
            IWorkflowService srv = ServiceContainer.GetService<IWorkflowService>();
            return srv.Save(instanceID, wfData);
        }

        public WorkflowResult Submit(Guid instanceID, string loginID, string comment)
        {
            IWorkflowService srv = ServiceContainer.GetService<IWorkflowService>();
            return srv.Submit(instanceID, loginID, comment);
        }

        public WorkflowResult Submit(Guid instanceID, IWorkflowDataEntity wfData, string loginID, string comment)
        {
            IWorkflowService srv = ServiceContainer.GetService<IWorkflowService>();
            return srv.Submit(instanceID, wfData, loginID, comment);
        }

        public WorkflowResult Approval(Guid instanceID, string loginID, bool result, string comment)
        {
            IWorkflowService srv = ServiceContainer.GetService<IWorkflowService>();
            return srv.Approval(instanceID, loginID, result, comment);
        }

        public WorkflowResult Approval(Guid instanceID, IWorkflowDataEntity wfData, string loginID, bool result, string comment)
        {
            IWorkflowService srv = ServiceContainer.GetService<IWorkflowService>();
            return srv.Approval(instanceID, wfData, loginID, result, comment);
        }

        public WorkflowResult GetWorkFlowResult(Guid instanceID)
        {
            IWorkflowService srv = ServiceContainer.GetService<IWorkflowService>();
            return srv.GetWorkFlowResult(instanceID);
        }

        public WorkflowResult GetWorkflowDataEntity(Guid instanceID)
        {
            IWorkflowService srv = ServiceContainer.GetService<IWorkflowService>();
            return srv.GetWorkflowDataEntity(instanceID);
        }

        #endregion

        /// <summary>
        /// Resolves only the flow ID from the WorkflowAddInAttribute on the runtime type of c; it
        /// does not need an instance ID property.
        /// </summary>
        WorkflowResult GenWorkflowResult(object c)
        {
            //定义返回 @wfres
            WorkflowResult wfres;
            // A null add-in gives an ArgumentNullException stored in Error rather than thrown.
            if (c == null)
            {
                wfres = new WorkflowResult();
                wfres.Error = new ArgumentNullException("未定义Flow 流程ID ");
                return wfres;
            }
            Type t = c.GetType();
            //得到WorkflowAddInAttribute @WfIn
            WorkflowAddInAttribute WfIn = Attribute.GetCustomAttribute(t, typeof(WorkflowAddInAttribute)) as WorkflowAddInAttribute;
            if (WfIn != null)
            {
                wfres = new WorkflowResult();
                // Parses the attribute's FlowID into a Guid.
                wfres.FlowID = new Guid(WfIn.FlowID);
                return wfres;
            }
            else
            {
                // The type has no WorkflowAddInAttribute, so FlowID stays Guid.Empty.
                wfres = new WorkflowResult();
                wfres.Error = new ArgumentException("未定义流程GUIDID参数！");
                return wfres;
            }
        }

        /// <summary>
        /// Resolves the instance ID. The class must carry WorkflowAddInAttribute, but its FlowID is
        /// not copied into the result.
        /// </summary>
        WorkflowResult LoadFlowResult(object c)
        {
            //定义返回 @wfres
            WorkflowResult wfres = new WorkflowResult();
            if (c == null)
            {
                wfres.Error = new ArgumentNullException("未定义Flow 流程ID ");
                return wfres;
            }
            Type t = c.GetType();
            //得到WorkflowAddInAttribute @WfIn
            WorkflowAddInAttribute WfIn = Attribute.GetCustomAttribute(t, typeof(WorkflowAddInAttribute)) as WorkflowAddInAttribute;
            if (WfIn == null)
            {
                wfres.Error = new ArgumentException("未定义流程GUIDID参数！");
                return wfres;
            }
            // Only public properties are searched, since GetProperties() with no arguments returns
            // public instance and static properties.
            PropertyInfo WfPInfo = null;
            PropertyInfo[] WorkflowInfopropertys = t.GetProperties();
            for (int i = 0; i < WorkflowInfopropertys.Length; i++)
            {
                PropertyInfo property = WorkflowInfopropertys[i];
                WorkflowInstanceIdAttribute winst = Attribute.GetCustomAttribute(property, typeof(WorkflowInstanceIdAttribute)) as WorkflowInstanceIdAttribute;
                if (winst != null)
                {
                    WfPInfo = property;
                    // The first property in GetProperties() order that carries
                    // WorkflowInstanceIdAttribute wins, and any later ones are ignored.
                    break;
                }
            }
            if (WfPInfo != null)
            {
                // This is an unboxing cast, so the property's value must be a boxed Guid. A null
                // value or any other type throws here instead of being reported through Error.
                wfres.InstanceId = (Guid)WfPInfo.GetValue(c, null);
            }
            else
            {
                // No marked property was found, so InstanceId stays Guid.Empty and the callers
                // return early.
                wfres.Error = new Exception("ZENSANIA.BPM.AspNet.WorkflowRuntime.LoadFlowResult:未定义实例化GUIDID参数！");
            }
            return wfres;
        }
    }
}
