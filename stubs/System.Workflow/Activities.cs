// Stand-in for the activities of Windows Workflow Foundation 3 (System.Workflow.Activities): the state
// machine root, states, set-state, event-driven and state-initialization sequences, if/else, while,
// parallel, sequence and delay. Plain data holders; nothing runs them here. The IfElse toolbox item
// adds the IfElse with two branches.
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Workflow.ComponentModel;

namespace System.Workflow.Activities
{
    public class SequenceActivity : CompositeActivity
    {
        public SequenceActivity() { }
        public SequenceActivity(string name) : base(name) { }
    }

    public class StateActivity : CompositeActivity
    {
        public StateActivity() { }
        public StateActivity(string name) : base(name) { }
    }

    /// <summary>Root of a state machine workflow: a state holding the states, with the initial and completed state names.</summary>
    public class StateMachineWorkflowActivity : StateActivity
    {
        public StateMachineWorkflowActivity() { }
        public StateMachineWorkflowActivity(string name) : base(name) { }
        public string InitialStateName { get; set; }
        public string CompletedStateName { get; set; }
    }

    public sealed class SetStateActivity : Activity
    {
        public SetStateActivity() { }
        public SetStateActivity(string name) : base(name) { }
        public string TargetStateName { get; set; }
    }

    public sealed class EventDrivenActivity : SequenceActivity
    {
        public EventDrivenActivity() { }
        public EventDrivenActivity(string name) : base(name) { }
    }

    public sealed class StateInitializationActivity : SequenceActivity { }

    [ToolboxItem(typeof(IfElseToolboxItem))]
    public sealed class IfElseActivity : CompositeActivity
    {
        public IfElseActivity() { }
        public IfElseActivity(string name) : base(name) { }
    }

    /// <summary>Creates an IfElse holding two branches; the branches join the host before the IfElse.</summary>
    public class IfElseToolboxItem : ToolboxItem
    {
        public IfElseToolboxItem(Type type) : base(type) { }

        protected override IComponent[] CreateComponentsCore(IDesignerHost host)
        {
            IfElseActivity ifElse = new IfElseActivity();
            for (int i = 0; i < 2; i++)
            {
                IfElseBranchActivity branch = new IfElseBranchActivity();
                ifElse.Activities.Add(branch);
                host.Container.Add(branch);
            }
            host.Container.Add(ifElse);
            return new IComponent[] { ifElse };
        }
    }

    public sealed class IfElseBranchActivity : SequenceActivity
    {
        public IfElseBranchActivity() { }
        public IfElseBranchActivity(string name) : base(name) { }
        public ActivityCondition Condition { get; set; }
    }

    public sealed class WhileActivity : CompositeActivity
    {
        public WhileActivity() { }
        public WhileActivity(string name) : base(name) { }
        public ActivityCondition Condition { get; set; }
    }

    public sealed class ParallelActivity : CompositeActivity { }

    public sealed class DelayActivity : Activity
    {
        public DelayActivity() { }
        public DelayActivity(string name) : base(name) { }
        public TimeSpan TimeoutDuration { get; set; }
    }
}
