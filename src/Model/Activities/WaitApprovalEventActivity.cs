/*
 * Plain workflow activity that adds nothing to Activity beyond a parameterless and a named
 * constructor.
 */
using System.Workflow.ComponentModel;

namespace ZENSANIA.BPM.Activities
{
    /// <summary>
    /// 等待审批：事件驱动活动中等待处理人提交或审批。
    /// </summary>
    public class WaitApprovalEventActivity : Activity
    {
        public WaitApprovalEventActivity()
        {
        }

        public WaitApprovalEventActivity(string name)
            : base(name)
        {
        }
    }
}
