/*
 * State machine workflow activity used as the root of a process definition, with parameterless and
 * named constructors.
 */
using System.Workflow.Activities;

namespace ZENSANIA.BPM.Activities
{
    /// <summary>
    /// 每个流程定义的根：状态机工作流，带初始状态名和完成状态名。
    /// </summary>
    public class MainWorkflowActivity : StateMachineWorkflowActivity
    {
        public MainWorkflowActivity()
        {
        }

        public MainWorkflowActivity(string name)
            : base(name)
        {
        }
    }
}
