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

        private readonly RuleConditionCollection conditions = new RuleConditionCollection();
        public RuleConditionCollection Conditions { get { return conditions; } }
    }

    public sealed class RuleConditionCollection : KeyedCollection<string, RuleCondition>
    {
        protected override string GetKeyForItem(RuleCondition item) { return item.Name; }

        protected override void InsertItem(int index, RuleCondition item)
        {
            if (item == null) throw new ArgumentNullException("item");
            if (item.Name == null) throw new ArgumentException("条件名称不能为空。");
            base.InsertItem(index, item);
        }
    }

    public abstract class RuleCondition
    {
        public abstract string Name { get; set; }
    }

    public sealed class RuleExpressionCondition : RuleCondition
    {
        private string name;
        public RuleExpressionCondition() { }
        public RuleExpressionCondition(CodeExpression expression) { Expression = expression; }
        public RuleExpressionCondition(string conditionName) { name = conditionName; }
        public RuleExpressionCondition(string conditionName, CodeExpression expression) { name = conditionName; Expression = expression; }

        public override string Name { get { return name; } set { name = value; } }
        public CodeExpression Expression { get; set; }

        /// <summary>The expression's text: a snippet's own text, otherwise the expression written as C#.</summary>
        public override string ToString()
        {
            if (Expression == null) return string.Empty;
            CodeSnippetExpression snippet = Expression as CodeSnippetExpression;
            if (snippet != null) return snippet.Value ?? string.Empty;
            using (StringWriter w = new StringWriter())
            {
                new CSharpCodeProvider().GenerateCodeFromExpression(Expression, w, new CodeGeneratorOptions());
                return w.ToString();
            }
        }
    }

    public sealed class RuleConditionReference : ActivityCondition
    {
        public string ConditionName { get; set; }
    }
}
