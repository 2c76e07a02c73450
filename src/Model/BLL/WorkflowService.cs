/*
 * Implements the workflow service over ORM entity tables: definitions, states, ACL rows, instances
 * and handling records. CreateWorkflow starts an instance in its flow's initial state, but only
 * once the flow is published. Submit and Approval all pass through Handle, which checks the caller
 * with HandlerTest, writes a WFRecord, moves the state by reading the definition's markup, and
 * saves through Keep. Lookups load whole tables into memory and match IDs as parsed Guids, so
 * differently formatted Guid text still matches. Missing instances and refused handling come back
 * through WorkflowResult.Error rather than as exceptions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Workflow.Activities;
using System.Workflow.Activities.Rules;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using System.Xml;
using ZENSANIA.BPM.Activities;
using ZENSANIA.BPM.Entities;
using ZENSANIA.Data.Linq;
using ZENSANIA.Data.ORM;
using ZENSANIA.Explorer;
using ZENSANIA.Explorer.Entities;
using ZENSANIA.Serialization;
using ZENSANIA.Workflow;

namespace ZENSANIA.BPM.BLL
{
    /// <summary>
    /// 工作流服务，由宿主以 ServiceContainer.AddService&lt;IWorkflowService&gt;(new WorkflowService()) 注册。
    /// 实例的当前状态以状态名记录；状态的处理人是 PObject 为该状态 ID 的 ACL 所指的账户（PType 2）或角色（PType 1）。
    /// </summary>
    public class WorkflowService : IWorkflowService
    {
        /// <summary>
        /// Values of ACL.PType: a row grants either to a role name or to a single login ID.
        /// </summary>
        private const int PTypeRole = 1;
        private const int PTypeAccount = 2;

        #region 流程定义

        /// <summary>
        /// Returns null for an unknown flow. Otherwise it reads the definition row and attaches the
        /// flow's states and every ACL whose PObject is one of those state IDs or the flow ID
        /// itself. An empty variables column is replaced by the XML of an empty VariableDefine, so
        /// callers get a serialized empty list instead of empty text.
        /// </summary>
        public WFDefineRoot GetWFDefineRoot(Guid flowID)
        {
            WFDefine define = FindDefine(flowID);
            if (define == null)
                return null;
            WFDefineRoot root = new WFDefineRoot();
            // Copies the stored text rather than using flowID.ToString(). Find matched by parsed
            // Guid, but the state and ACL queries below compare FlowID as plain strings, so they
            // need the stored spelling.
            root.FlowID = define.FlowID;
            root.Read();
            root.States = new DataEntityQuery<WFState>().Where(s => s.FlowID == root.FlowID).ToList();
            HashSet<string> objects = new HashSet<string>(root.States.Select(s => s.ID));
            objects.Add(root.FlowID);
            root.Permissions = new DataEntityQuery<ACL>().Where(a => objects.Contains(a.PObject)).ToList();
            if (string.IsNullOrEmpty(root.Variables))
                root.Variables = SerializeHelper.SerializeXml<VariableDefine>(new VariableDefine());
            return root;
        }

        /// <summary>
        /// Stamps the modification time before saving the definition's own columns. When the
        /// session client is an account, its login is also stamped as modifier. States and
        /// permissions are stored separately below.
        /// </summary>
        public void SaveWFDefine(WFDefineRoot root)
        {
            root.LMTime = DateTime.Now;
            IAccount account = CurrentAccount();
            if (account != null)
                root.Modifier = account.LoginID;
            root.Save();

            // 先删去旧的状态及其权限（包括流程本身的权限），再写入新的。
            List<WFState> oldStates = new DataEntityQuery<WFState>().Where(s => s.FlowID == root.FlowID).ToList();
            // New state IDs are included too, so any ACL row already pointing at an incoming state
            // ID is removed before the given permissions are saved.
            HashSet<string> objects = new HashSet<string>(oldStates.Select(s => s.ID).Concat(root.States.Select(s => s.ID)));
            objects.Add(root.FlowID);
            foreach (ACL acl in new DataEntityQuery<ACL>().Where(a => objects.Contains(a.PObject)).ToList())
                acl.Delete();
            foreach (WFState state in oldStates)
                state.Delete();
            foreach (WFState state in root.States)
            {
                // Forces each state into this flow, so later lookups by FlowID and by state name
                // find it.
                state.FlowID = root.FlowID;
                state.Save();
            }
            foreach (ACL acl in root.Permissions)
                acl.Save();
        }

        /// <summary>
        /// 读入标记和规则，按替身的 WorkflowValidator 检查活动名、SetStateActivity 的目标状态和条件引用，
        /// 再检查状态机的初始状态、完成状态和变量定义；有错误时抛出列出全部错误的 WorkflowValidationFailedException。
        /// </summary>
        public void VerifyWorkflow(string xoml, string rules, string variables)
        {
            ValidationErrorCollection errors = new ValidationErrorCollection();
            // Each stage below records its failure as an error and carries on, so one call reports
            // markup, rules, state and variables problems together.
            Activity root = null;
            RuleDefinitions ruleDefinitions = null;
            try
            {
                root = ReadMarkup(xoml) as Activity;
                // A null result (markup that is not an Activity) also fails this test.
                if (!(root is StateMachineWorkflowActivity))
                    errors.Add(new ValidationError("流程的根活动不是状态机工作流。", 0));
            }
            catch (Exception e)
            {
                errors.Add(new ValidationError(e.Message, 0));
            }
            // Rules are optional; empty text leaves ruleDefinitions null for the validator.
            if (!string.IsNullOrEmpty(rules))
            {
                try
                {
                    ruleDefinitions = ReadMarkup(rules) as RuleDefinitions;
                    if (ruleDefinitions == null)
                        errors.Add(new ValidationError("规则定义无效。", 0));
                }
                catch (Exception e)
                {
                    errors.Add(new ValidationError(e.Message, 0));
                }
            }

            StateMachineWorkflowActivity machine = root as StateMachineWorkflowActivity;
            // The state checks run only when the markup parsed into a state machine.
            if (machine != null)
            {
                errors.AddRange(WorkflowValidator.Validate(machine, ruleDefinitions));
                // Names are collected from every depth, including states nested inside states.
                HashSet<string> names = new HashSet<string>(Descendants(machine, true).OfType<StateActivity>().Select(s => s.Name));
                // The initial state is required. The completed state may be empty, but if it is
                // given it must exist.
                if (string.IsNullOrEmpty(machine.InitialStateName) || !names.Contains(machine.InitialStateName))
                    errors.Add(new ValidationError(string.Format("初始状态“{0}”不存在。", machine.InitialStateName), 0));
                if (!string.IsNullOrEmpty(machine.CompletedStateName) && !names.Contains(machine.CompletedStateName))
                    errors.Add(new ValidationError(string.Format("完成状态“{0}”不存在。", machine.CompletedStateName), 0));
            }

            if (!string.IsNullOrEmpty(variables))
            {
                try
                {
                    // Only checks that the variables XML deserializes; the result is discarded.
                    SerializeHelper.DeserializeXml<VariableDefine>(variables);
                }
                catch (Exception e)
                {
                    errors.Add(new ValidationError(e.Message, 0));
                }
            }

            if (errors.HasErrors)
                throw new WorkflowValidationFailedException("流程校验失败。", errors);
        }

        /// <summary>
        /// Does nothing for an unknown flow. Otherwise it marks the flow published by loginID at
        /// the current time, which CreateWorkflow requires.
        /// </summary>
        public void PublishWorkflow(Guid flowID, string loginID)
        {
            WFDefine define = FindDefine(flowID);
            if (define == null)
                return;
            define.IsPublish = 1;
            define.Publisher = loginID;
            define.PublishTime = DateTime.Now;
            define.Save();
        }

        #endregion

        #region 流程实例

        /// <summary>
        /// The result's FlowID is set first, so a failure still names the flow. Nothing is saved
        /// when the flow is unknown or IsPublish is not 1.
        /// </summary>
        public WorkflowResult CreateWorkflow(Guid flowID, IWorkflowDataEntity wfData, string loginID)
        {
            WorkflowResult result = new WorkflowResult();
            result.FlowID = flowID;
            WFDefine define = FindDefine(flowID);
            if (define == null || define.IsPublish != 1)
                return Fail(result, string.Format("流程“{0}”不存在或未发布。", flowID));

            DateTime now = DateTime.Now;
            WFInstance instance = new WFInstance();
            instance.ID = Guid.NewGuid().ToString();
            instance.FlowID = define.FlowID;
            instance.FlowName = instance.InstanceName = define.Name;
            instance.Creator = loginID;
            // A new instance gets equal creation, from and start times, and starts in the
            // definition's InitialState, with the caption equal to the state name.
            instance.CreateTime = instance.TimeFrom = instance.StartTime = now;
            instance.State = instance.StateCaption = define.InitialState;
            return Keep(instance, wfData);
        }

        public WorkflowResult Submit(Guid instanceID, string loginID, string comment)
        {
            // Submit and a positive Approval both move forward; they differ only in the action
            // text that is recorded.
            return Handle(instanceID, null, loginID, true, "提交", comment);
        }

        public WorkflowResult Submit(Guid instanceID, IWorkflowDataEntity wfData, string loginID, string comment)
        {
            return Handle(instanceID, wfData, loginID, true, "提交", comment);
        }

        public WorkflowResult Approval(Guid instanceID, string loginID, bool result, string comment)
        {
            // result picks both the direction and the recorded action: true moves forward, false
            // sends the instance back to the initial state.
            return Handle(instanceID, null, loginID, result, result ? "同意" : "退回", comment);
        }

        public WorkflowResult Approval(Guid instanceID, IWorkflowDataEntity wfData, string loginID, bool result, string comment)
        {
            return Handle(instanceID, wfData, loginID, result, result ? "同意" : "退回", comment);
        }

        /// <summary>
        /// Stores business data onto the instance without recording a handling or changing its
        /// state.
        /// </summary>
        public WorkflowResult Save(Guid instanceID, IWorkflowDataEntity wfData)
        {
            WFInstance instance = FindInstance(instanceID);
            return instance == null ? NoInstance(instanceID) : Keep(instance, wfData);
        }

        public WorkflowResult GetWorkFlowResult(Guid instanceID)
        {
            WFInstance instance = FindInstance(instanceID);
            return instance == null ? NoInstance(instanceID) : ResultOf(instance, null);
        }

        public WorkflowResult GetWorkflowDataEntity(Guid instanceID)
        {
            WFInstance instance = FindInstance(instanceID);
            if (instance == null)
                return NoInstance(instanceID);
            // Rebuilds business data from the stored assembly-qualified type and XML. Type.GetType
            // with throwOnError true throws if the type cannot be loaded. Without a stored type,
            // the result carries no data.
            return ResultOf(instance, string.IsNullOrEmpty(instance.DataType) ? null
                : (IWorkflowDataEntity)SerializeHelper.DeserializeXml(Type.GetType(instance.DataType, true), instance.Data));
        }

        /// <summary>
        /// 待办：[startTime, endTime) 内创建、未完成、当前状态的权限含该登录名或其角色、且该登录名尚未在当前状态处理过的实例。
        /// </summary>
        public IList<WFInstance> GetToDoWorkflows(string loginID, string flowID, DateTime startTime, DateTime endTime)
        {
            // The handler test reads its tables once here and is reused for every instance.
            Func<WFInstance, bool> mayHandle = HandlerTest(loginID);
            // An instance leaves this login's to-do once the login has handled it in the current
            // state. Handle clears Handlers on a state change, so the instance can reappear at the
            // next step if the login is a handler there.
            return Instances(flowID, startTime, endTime).Where(i => !i.IsComplete && !HandlersOf(i).Contains(loginID) && mayHandle(i)).ToList();
        }

        /// <summary>
        /// 已办：该登录名处理过、[startTime, endTime) 内创建的实例；isComplete 为 1 时取已完成的，为 0 时取未完成的。
        /// </summary>
        public IList<WFInstance> GetDoWorkflows(string loginID, string flowID, DateTime startTime, DateTime endTime, int isComplete)
        {
            // Keeps, for each instance, this login's latest record by DealTime; only instances
            // found here are listed.
            Dictionary<string, WFRecord> lastDeal = new DataEntityQuery<WFRecord>().Where(r => r.LoginID == loginID).ToList()
                .GroupBy(r => r.InstanceID).ToDictionary(g => g.Key, g => g.OrderBy(r => r.DealTime).Last());
            // Any isComplete other than 1 selects open instances, for example both 0 and 2.
            List<WFInstance> list = Instances(flowID, startTime, endTime).Where(i => lastDeal.ContainsKey(i.ID) && i.IsComplete == (isComplete == 1)).ToList();
            foreach (WFInstance instance in list)
            {
                // Fills the unsaved display fields from that latest record.
                instance.ProcessTime = lastDeal[instance.ID].DealTime;
                instance.Instruction = lastDeal[instance.ID].Comment;
                instance.ProcessID = lastDeal[instance.ID].ID;
            }
            return list;
        }

        /// <summary>
        /// 处理一次：只有当前状态的处理人可以处理；记录处理。提交或同意转到当前状态中第一个 SetStateActivity 的目标状态，
        /// 退回转到初始状态；状态改变时清空 Handlers，否则把处理人加入 Handlers；到达完成状态即完成。
        /// </summary>
        private WorkflowResult Handle(Guid instanceID, IWorkflowDataEntity wfData, string loginID, bool forward, string action, string comment)
        {
            WFInstance instance = FindInstance(instanceID);
            if (instance == null)
                return NoInstance(instanceID);
            // A refused caller gets the instance's current result with Error set, and nothing is
            // recorded.
            if (!HandlerTest(loginID)(instance))
                return Fail(ResultOf(instance, null), string.Format("“{0}”无权处理流程实例“{1}”的当前步骤“{2}”。", loginID, instance.ID, instance.State));

            DateTime now = DateTime.Now;
            WFRecord record = new WFRecord();
            record.ID = Guid.NewGuid().ToString();
            record.InstanceID = instance.ID;
            record.LoginID = loginID;
            record.DealTime = now;
            // Records the state before any move, so the record shows where the action was taken.
            record.State = instance.State;
            record.Action = action;
            record.Comment = comment;
            record.Save();

            WFDefine define = FindDefine(new Guid(instance.FlowID));
            // Forward takes the target from the definition's markup for the current state. Back
            // always goes to InitialState. For example, rejecting at the initial state gives
            // target equal to State, so the instance stays and the handler is appended instead.
            string target = forward ? NextState(define.Xoml, instance.State) : define.InitialState;
            // A null target (no SetStateActivity) or the same state leaves the instance where it
            // is.
            if (!string.IsNullOrEmpty(target) && target != instance.State)
            {
                instance.State = instance.StateCaption = target;
                instance.Handlers = string.Empty;
            }
            else if (!HandlersOf(instance).Contains(loginID))
            {
                // Example: Handlers "a" plus login "b" becomes "a,b"; an empty list takes the
                // login alone.
                instance.Handlers = instance.Handlers.Length == 0 ? loginID : instance.Handlers + "," + loginID;
            }
            // Compared after any move, so reaching the completed state in this call completes the
            // instance.
            if (instance.State == define.CompletedState)
            {
                instance.IsComplete = true;
                instance.ActEndTime = now;
            }
            instance.LastDealTime = now;
            return Keep(instance, wfData);
        }

        #endregion

        #region 辅助

        /// <summary>
        /// 当前状态（按名称）的 StateActivity 中第一个 SetStateActivity 的目标状态；没有时为 null。
        /// </summary>
        private static string NextState(string xoml, string stateName)
        {
            // The markup is parsed again on every call. The state is looked up by name at any
            // depth.
            Activity root = (Activity)ReadMarkup(xoml);
            StateActivity state = Descendants(root, true).OfType<StateActivity>().FirstOrDefault(s => s.Name == stateName);
            if (state == null)
                return null;
            // Passing false stops the search at nested states, so a SetStateActivity inside a
            // child state is not taken as this state's transition.
            SetStateActivity setState = Descendants(state, false).OfType<SetStateActivity>().FirstOrDefault();
            return setState == null ? null : setState.TargetStateName;
        }

        private static object ReadMarkup(string markup)
        {
            // Parse errors propagate to the caller; VerifyWorkflow turns them into validation
            // errors.
            using (XmlReader reader = XmlReader.Create(new StringReader(markup)))
                return new WorkflowMarkupSerializer().Deserialize(reader);
        }

        /// <summary>
        /// 按先序列出子孙活动；intoStates 为 false 时不进入嵌套的 StateActivity。
        /// </summary>
        private static IEnumerable<Activity> Descendants(Activity activity, bool intoStates)
        {
            CompositeActivity composite = activity as CompositeActivity;
            if (composite == null)
                yield break;
            foreach (Activity child in composite.Activities)
            {
                // Each child is yielded before its own descendants. When intoStates is false, a
                // StateActivity itself is still yielded; only its contents are skipped.
                yield return child;
                if (intoStates || !(child is StateActivity))
                    foreach (Activity descendant in Descendants(child, intoStates))
                        yield return descendant;
            }
        }

        /// <summary>
        /// 判断登录名能否处理实例：实例当前状态（按名称）的 ACL 含该登录名（PType 2）或其账户行 Roles 列中逗号分隔的某个角色（PType 1）；
        /// 处于流程初始状态的实例只由其创建人处理。
        /// </summary>
        private static Func<WFInstance, bool> HandlerTest(string loginID)
        {
            Account account = new Account { LoginID = loginID };
            account.Read();
            // Reads the account row once. A null Roles value gives no roles; for example, Roles "
            // a, ,b" yields a and b.
            List<string> roles = (account.Roles ?? string.Empty).Split(',').Select(r => r.Trim()).Where(r => r.Length > 0).ToList();
            // The returned closure captures these whole-table snapshots, so one test answers for
            // many instances without querying again.
            List<WFState> states = new DataEntityQuery<WFState>().ToList();
            List<ACL> acls = new DataEntityQuery<ACL>().ToList();
            List<WFDefine> defines = new DataEntityQuery<WFDefine>().ToList();
            return instance =>
            {
                // An instance whose state has no WFState row with that flow and name can't be
                // handled by anyone.
                WFState state = states.FirstOrDefault(s => s.FlowID == instance.FlowID && s.Name == instance.State);
                // In the initial state only the creator passes, and the creator still needs a
                // matching ACL on that state.
                bool initial = defines.Any(d => d.FlowID == instance.FlowID && d.InitialState == instance.State);
                return state != null && (!initial || instance.Creator == loginID) && acls.Any(a => a.PObject == state.ID
                    && ((a.PType == PTypeAccount && a.Privileger == loginID) || (a.PType == PTypeRole && roles.Contains(a.Privileger))));
            };
        }

        private static string[] HandlersOf(WFInstance instance)
        {
            // Null Handlers is treated as empty text, which splits into one empty entry.
            return (instance.Handlers ?? string.Empty).Split(',');
        }

        /// <summary>
        /// [startTime, endTime) 内创建的实例；flowID 不空时只取该流程的。
        /// </summary>
        private static IEnumerable<WFInstance> Instances(string flowID, DateTime startTime, DateTime endTime)
        {
            // Flow IDs compare case-insensitively. CreateTime has an inclusive start and an
            // exclusive end, so a row created exactly at endTime is excluded.
            return new DataEntityQuery<WFInstance>().ToList().Where(i => (string.IsNullOrEmpty(flowID) || string.Equals(i.FlowID, flowID, StringComparison.OrdinalIgnoreCase))
                                                                         && i.CreateTime >= startTime && i.CreateTime < endTime);
        }

        /// <summary>
        /// ID 列（任意写法的 Guid 文本）等于 id 的行；没有时为 null。
        /// </summary>
        private static T Find<T>(Guid id, Func<T, string> idOf) where T : DataEntity<T>, new()
        {
            Guid parsed;
            // Rows whose ID text fails to parse are skipped rather than raising an error.
            return new DataEntityQuery<T>().ToList().FirstOrDefault(row => Guid.TryParse(idOf(row), out parsed) && parsed == id);
        }

        private static WFDefine FindDefine(Guid flowID)
        {
            return Find(flowID, (WFDefine d) => d.FlowID);
        }

        private static WFInstance FindInstance(Guid instanceID)
        {
            return Find(instanceID, (WFInstance i) => i.ID);
        }

        /// <summary>
        /// 保存实例及随它保存的业务数据（有时），返回实例的结果。
        /// </summary>
        private static WorkflowResult Keep(WFInstance instance, IWorkflowDataEntity wfData)
        {
            // Without new data, the previously stored DataType and Data stay as they were.
            if (wfData != null)
            {
                instance.DataType = wfData.GetType().AssemblyQualifiedName;
                instance.Data = SerializeHelper.SerializeXml((object)wfData);
            }
            instance.Save();
            // The result echoes only the data passed in, so a caller passing null gets no
            // DataEntity even if data is stored.
            return ResultOf(instance, wfData);
        }

        private static WorkflowResult ResultOf(WFInstance instance, IWorkflowDataEntity wfData)
        {
            WorkflowResult result = new WorkflowResult();
            // new Guid throws FormatException if the stored ID text is not a Guid.
            result.FlowID = new Guid(instance.FlowID);
            result.InstanceId = new Guid(instance.ID);
            result.IsComplete = instance.IsComplete;
            result.DataEntity = wfData;
            return result;
        }

        private static WorkflowResult NoInstance(Guid instanceID)
        {
            // A missing-instance result carries the requested InstanceId but no FlowID.
            WorkflowResult result = new WorkflowResult();
            result.InstanceId = instanceID;
            return Fail(result, string.Format("流程实例“{0}”不存在。", instanceID));
        }

        /// <summary>
        /// The failure is carried as an Exception on the result and is not thrown.
        /// </summary>
        private static WorkflowResult Fail(WorkflowResult result, string message)
        {
            result.Error = new Exception(message);
            return result;
        }

        /// <summary>
        /// Returns null when there is no application or session, or when the session client is not
        /// an IAccount; SaveWFDefine then leaves Modifier as it was.
        /// </summary>
        private static IAccount CurrentAccount()
        {
            global::ZENSANIA.Application application = global::ZENSANIA.Application.Instance;
            if (application == null || application.Session == null)
                return null;
            return application.Session.Client as IAccount;
        }

        #endregion
    }
}
