// Stands in for the platform's workflow API: the runtime interface business forms call, its
// result, the data entity marker and the add-in attributes.
using System;

namespace ZENSANIA.Workflow
{
    /// <summary>Marks a business data object the workflow service keeps with an instance.</summary>
    public interface IWorkflowDataEntity
    {
    }

    public class WorkflowResult
    {
        public Guid FlowID { get; set; }
        public Guid InstanceId { get; set; }
        /// <summary>The failure, or null.</summary>
        public Exception Error { get; set; }
        public bool Cancel { get; set; }
        public bool IsComplete { get; set; }
        public IWorkflowDataEntity DataEntity { get; set; }
    }

    public interface IWorkflowRuntime
    {
        WorkflowResult CreateWorkflow(object wfAddIn, IWorkflowDataEntity wfData);
        WorkflowResult Submit(object wfAddIn);
        WorkflowResult Submit(object wfAddIn, IWorkflowDataEntity wfData);
        WorkflowResult Approval(object wfAddIn);
        WorkflowResult Approval(object wfAddIn, IWorkflowDataEntity wfData);
        WorkflowResult Save(Guid instanceID, IWorkflowDataEntity wfData);
        WorkflowResult Submit(Guid instanceID, string loginID, string comment);
        WorkflowResult Submit(Guid instanceID, IWorkflowDataEntity wfData, string loginID, string comment);
        WorkflowResult Approval(Guid instanceID, string loginID, bool result, string comment);
        WorkflowResult Approval(Guid instanceID, IWorkflowDataEntity wfData, string loginID, bool result, string comment);
        WorkflowResult GetWorkFlowResult(Guid instanceID);
        WorkflowResult GetWorkflowDataEntity(Guid instanceID);
    }

    /// <summary>Marks a business add-in with the workflow it starts.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public sealed class WorkflowAddInAttribute : Attribute
    {
        public WorkflowAddInAttribute(string flowID, string flowName)
        {
            FlowID = flowID;
            FlowName = flowName;
        }

        /// <summary>The flow's Guid as text.</summary>
        public string FlowID { get; private set; }
        public string FlowName { get; private set; }
        /// <summary>The add-in's data entity type.</summary>
        public Type TDataEntity { get; set; }
    }

    /// <summary>Marks the add-in's Guid property that holds the workflow instance id.</summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class WorkflowInstanceIdAttribute : Attribute
    {
    }
}
