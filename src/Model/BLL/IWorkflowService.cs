/*
 * Contract for process definitions and their running instances. Definitions are read and saved as
 * a root that carries its states and permissions, checked from their markup, rules and variables
 * text, and then published by flow ID. Instances are created from a flow, moved by Submit and
 * Approval with optional business data, and saved or read back as a WorkflowResult. They are also
 * listed per login ID, as to-do or done, within a creation-time window.
 */
using System;
using System.Collections.Generic;
using ZENSANIA.BPM.Entities;
using ZENSANIA.Workflow;

namespace ZENSANIA.BPM.BLL
{
    /// <summary>
    /// 工作流服务：流程定义的保存、校验、发布，流程实例的创建、提交、审批和查询。
    /// </summary>
    public interface IWorkflowService
    {
        WFDefineRoot GetWFDefineRoot(Guid flowID);
        void SaveWFDefine(WFDefineRoot root);
        void VerifyWorkflow(string xoml, string rules, string variables);
        void PublishWorkflow(Guid flowID, string loginID);

        WorkflowResult CreateWorkflow(Guid flowID, IWorkflowDataEntity wfData, string loginID);
        WorkflowResult Submit(Guid instanceID, string loginID, string comment);
        WorkflowResult Submit(Guid instanceID, IWorkflowDataEntity wfData, string loginID, string comment);
        WorkflowResult Approval(Guid instanceID, string loginID, bool result, string comment);
        WorkflowResult Approval(Guid instanceID, IWorkflowDataEntity wfData, string loginID, bool result, string comment);
        WorkflowResult Save(Guid instanceID, IWorkflowDataEntity wfData);
        WorkflowResult GetWorkFlowResult(Guid instanceID);
        WorkflowResult GetWorkflowDataEntity(Guid instanceID);

        IList<WFInstance> GetToDoWorkflows(string loginID, string flowID, DateTime startTime, DateTime endTime);
        IList<WFInstance> GetDoWorkflows(string loginID, string flowID, DateTime startTime, DateTime endTime, int isComplete);
    }
}
