/*
 * Plain workflow activity that adds nothing to Activity beyond a parameterless and a named
 * constructor.
 */
using System.Workflow.ComponentModel;

namespace ZENSANIA.BPM.Activities
{
    /// <summary>
    /// 通知活动。
    /// </summary>
    public class NotifyActivity : Activity
    {
        public NotifyActivity()
        {
        }

        public NotifyActivity(string name)
            : base(name)
        {
        }
    }
}
