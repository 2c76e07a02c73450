// Stand-in for the rule conditions of Windows Workflow Foundation 3 (System.Workflow.Activities.Rules):
// RuleDefinitions attached to the root activity, conditions keyed by name, expression conditions whose
// text is a CodeDom expression, and the reference an activity holds to a named condition.
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.IO;
using System.Workflow.ComponentModel;
using Microsoft.CSharp;

namespace System.Workflow.Activities.Rules
{
    public sealed class RuleDefinitions : DependencyObject
    {
        public static readonly DependencyProperty RuleDefinitionsProperty = DependencyProperty.RegisterAttached("RuleDefinitions", typeof(RuleDefinitions), typeof(RuleDefinitions));

        public RuleConditionCollection Conditions { get; } = new RuleConditionCollection();
    }

    public sealed class RuleConditionCollection : KeyedCollection<string, RuleCondition>
    {
        protected override string GetKeyForItem(RuleCondition item) { return item.Name; }
    }

    public abstract class RuleCondition
    {
        public abstract string Name { get; set; }
    }

    public sealed class RuleExpressionCondition : RuleCondition
    {
        public RuleExpressionCondition() { }
        public RuleExpressionCondition(string conditionName, CodeExpression expression) { Name = conditionName; Expression = expression; }

        public override string Name { get; set; }
        public CodeExpression Expression { get; set; }

        /// <summary>The expression written as C# (a snippet gives its own text).</summary>
        public override string ToString()
        {
            StringWriter w = new StringWriter();
            if (Expression != null) new CSharpCodeProvider().GenerateCodeFromExpression(Expression, w, new CodeGeneratorOptions());
            return w.ToString();
        }
    }

    public sealed class RuleConditionReference : ActivityCondition
    {
        public string ConditionName { get; set; }
    }
}
