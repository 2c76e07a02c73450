// Stand-in for the activities of Windows Workflow Foundation 3 (System.Workflow.Activities): the state
// machine root, states, set-state, event-driven and state-initialization sequences, if/else, while,
// parallel, sequence and delay. Plain data holders; nothing runs them here.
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

    public sealed class IfElseActivity : CompositeActivity
    {
        public IfElseActivity() { }
        public IfElseActivity(string name) : base(name) { }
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
