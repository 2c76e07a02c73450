// Stand-in for the compiler part of Windows Workflow Foundation 3 (System.Workflow.ComponentModel.Compiler):
// the type provider service, validation errors and WorkflowValidationFailedException, the validation of an activity
// tree against its rules, and WorkflowCompiler, which validates markup files and compiles each x:Class
// type (plus any C# source files given) with the C# CodeDom provider.
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Reflection;
using System.Text;
using System.Workflow.Activities;
using System.Workflow.Activities.Rules;
using System.Workflow.ComponentModel.Serialization;
using System.Xml;
using Microsoft.CSharp;

namespace System.Workflow.ComponentModel.Compiler
{
    /// <summary>The type provider service the designer registers; nothing here asks it for types.</summary>
    public interface ITypeProvider { }

    /// <summary>Holds the code compile units the designer adds for the workflow's class.</summary>
    public sealed class TypeProvider : ITypeProvider
    {
        private readonly List<CodeCompileUnit> units = new List<CodeCompileUnit>();
        /// <summary>
        /// The service provider is ignored here, unlike WF3, where the TypeProvider keeps it to
        /// reach host services.
        /// </summary>
        public TypeProvider(IServiceProvider serviceProvider) { }
        public void AddCodeCompileUnit(CodeCompileUnit codeCompileUnit) { units.Add(codeCompileUnit); }
    }

    /// <summary>
    /// Unlike WF3's ValidationError, this stub has no IsWarning flag or property name, so every
    /// entry counts as an error.
    /// </summary>
    public class ValidationError
    {
        public ValidationError(string errorText, int errorNumber) { ErrorText = errorText; ErrorNumber = errorNumber; }
        public string ErrorText { get; }
        public int ErrorNumber { get; }
    }

    public sealed class ValidationErrorCollection : Collection<ValidationError>
    {
        public void AddRange(IEnumerable<ValidationError> errors) { foreach (ValidationError e in errors) Add(e); }
        /// <summary>True when there is any error (nothing here makes warnings).</summary>
        public bool HasErrors { get { return Count > 0; } }
    }

    [Serializable]
    public class WorkflowValidationFailedException : Exception
    {
        public WorkflowValidationFailedException(string message, ValidationErrorCollection errors) : base(message) { Errors = errors; }
        public ValidationErrorCollection Errors { get; }
    }

    /// <summary>
    /// The checks a workflow must pass: activity names unique and valid identifiers, every set-state
    /// target an existing state, every condition reference an existing condition.
    /// </summary>
    public static class WorkflowValidator
    {
        public static ValidationErrorCollection Validate(Activity rootActivity, RuleDefinitions rules)
        {
            ValidationErrorCollection errors = new ValidationErrorCollection();
            List<Activity> all = Activity.Tree(rootActivity);
            HashSet<string> names = new HashSet<string>(), reported = new HashSet<string>(), states = new HashSet<string>();
            foreach (Activity a in all)
            {
                if (string.IsNullOrEmpty(a.Name) || !CodeGenerator.IsValidLanguageIndependentIdentifier(a.Name))
                    errors.Add(new ValidationError(string.Format("活动名称“{0}”不是有效的标识符。", a.Name), 281));
                else if (!names.Add(a.Name) && reported.Add(a.Name))
                    errors.Add(new ValidationError(string.Format("活动名称“{0}”重复。", a.Name), 282));
                if (a is StateActivity && a != rootActivity) states.Add(a.Name);
            }
            foreach (Activity a in all)
            {
                SetStateActivity set = a as SetStateActivity;
                if (set != null && (string.IsNullOrEmpty(set.TargetStateName) || !states.Contains(set.TargetStateName)))
                    errors.Add(new ValidationError(string.Format("活动“{0}”的目标状态“{1}”不存在。", a.Name, set.TargetStateName), 283));
                ActivityCondition condition = a is IfElseBranchActivity ? ((IfElseBranchActivity)a).Condition : a is WhileActivity ? ((WhileActivity)a).Condition : null;
                RuleConditionReference r = condition as RuleConditionReference;
                if (r != null && (string.IsNullOrEmpty(r.ConditionName) || rules == null || !rules.Conditions.Contains(r.ConditionName)))
                    errors.Add(new ValidationError(string.Format("活动“{0}”引用的条件“{1}”不存在。", a.Name, r.ConditionName), 284));
            }
            return errors;
        }
    }

    /// <summary>
    /// In this stub it adds no members to CompilerParameters, unlike WF3, whose parameters also
    /// carry workflow options such as LanguageToUse.
    /// </summary>
    public class WorkflowCompilerParameters : CompilerParameters { }

    public class WorkflowCompilerResults : CompilerResults
    {
        internal WorkflowCompilerResults(TempFileCollection tempFiles) : base(tempFiles) { }
    }

    public sealed class WorkflowCompiler
    {
        public WorkflowCompilerResults Compile(WorkflowCompilerParameters parameters, params string[] files)
        {
            WorkflowCompilerResults results = new WorkflowCompilerResults(parameters.TempFiles);
            WorkflowMarkupSerializer serializer = new WorkflowMarkupSerializer();
            List<KeyValuePair<string, Activity>> workflows = new List<KeyValuePair<string, Activity>>();
            List<string> sources = new List<string>();
            RuleDefinitions rules = null;

            foreach (string file in files)
            {
                string text;
                try { text = File.ReadAllText(file); }
                catch (Exception ex) { results.Errors.Add(new CompilerError(file, 0, 0, "WF1001", ex.Message)); continue; }
                if (!text.TrimStart().StartsWith("<", StringComparison.Ordinal)) { sources.Add(text); continue; }
                object obj;
                try { using (XmlReader r = XmlReader.Create(new StringReader(text))) obj = serializer.Deserialize(r); }
                catch (Exception ex) { results.Errors.Add(new CompilerError(file, 0, 0, "WF1002", ex.Message)); continue; }
                if (obj is RuleDefinitions) rules = (RuleDefinitions)obj;
                else if (obj is Activity) workflows.Add(new KeyValuePair<string, Activity>(file, (Activity)obj));
                else results.Errors.Add(new CompilerError(file, 0, 0, "WF1003", "标记的根不是活动。"));
            }

            foreach (KeyValuePair<string, Activity> wf in workflows)
            {
                RuleDefinitions wfRules = rules ?? ReadSiblingRules(wf.Key, serializer);
                foreach (ValidationError e in WorkflowValidator.Validate(wf.Value, wfRules))
                    results.Errors.Add(new CompilerError(wf.Key, 0, 0, "WF" + e.ErrorNumber, e.ErrorText));
                string xClass = wf.Value.GetValue(WorkflowMarkupSerializer.XClassProperty) as string;
                if (!string.IsNullOrEmpty(xClass)) sources.Add(GenerateClass(xClass, wf.Value, File.ReadAllText(wf.Key)));
                AddReference(parameters, wf.Value.GetType().Assembly);
            }
            if (results.Errors.HasErrors || sources.Count == 0) return results;

            AddReference(parameters, typeof(object).Assembly);
            AddReference(parameters, typeof(Uri).Assembly);
            AddReference(parameters, typeof(XmlReader).Assembly);
            AddReference(parameters, typeof(Activity).Assembly);
            // The stub always compiles with the C# provider and so ignores any language choice.
            // WF3 can compile C# or Visual Basic, depending on the parameters.
            using (CSharpCodeProvider provider = new CSharpCodeProvider())
            {
                CompilerResults cr = provider.CompileAssemblyFromSource(parameters, sources.ToArray());
                results.Errors.AddRange(cr.Errors);
                if (!cr.Errors.HasErrors) results.CompiledAssembly = cr.CompiledAssembly;
            }
            return results;
        }

        private static RuleDefinitions ReadSiblingRules(string file, WorkflowMarkupSerializer serializer)
        {
            string path = Path.ChangeExtension(file, ".rules");
            if (!File.Exists(path)) return null;
            try { using (XmlReader r = XmlReader.Create(path)) return serializer.Deserialize(r) as RuleDefinitions; }
            catch (Exception) { return null; }
        }

        private static void AddReference(CompilerParameters parameters, Assembly assembly)
        {
            string location = assembly.Location;
            if (!string.IsNullOrEmpty(location) && !parameters.ReferencedAssemblies.Contains(location)) parameters.ReferencedAssemblies.Add(location);
        }

        /// <summary>The x:Class type: derives the root's type and fills itself from the markup in its constructor.</summary>
        private static string GenerateClass(string xClass, Activity root, string markup)
        {
            int dot = xClass.LastIndexOf('.');
            string ns = dot > 0 ? xClass.Substring(0, dot) : null, cls = dot > 0 ? xClass.Substring(dot + 1) : xClass;
            string baseType = "global::" + root.GetType().FullName.Replace('+', '.');
            StringBuilder sb = new StringBuilder();
            if (ns != null) sb.Append("namespace ").Append(ns).Append(" {\n");
            sb.Append("public partial class ").Append(cls).Append(" : ").Append(baseType).Append(" {\n");
            sb.Append(" public ").Append(cls).Append("() {\n");
            sb.Append("  global::System.Workflow.ComponentModel.Activity src = (global::System.Workflow.ComponentModel.Activity)new global::System.Workflow.ComponentModel.Serialization.WorkflowMarkupSerializer().Deserialize(global::System.Xml.XmlReader.Create(new global::System.IO.StringReader(@\"")
              .Append(markup.Replace("\"", "\"\"")).Append("\")));\n");
            sb.Append("  foreach (global::System.Reflection.PropertyInfo p in typeof(").Append(baseType).Append(").GetProperties())\n");
            sb.Append("   if (p.CanRead && p.CanWrite && p.GetSetMethod() != null && p.GetIndexParameters().Length == 0 && p.Name != \"Site\") p.SetValue(this, p.GetValue(src, null), null);\n");
            if (root is CompositeActivity)
                sb.Append("  global::System.Workflow.ComponentModel.CompositeActivity c = (global::System.Workflow.ComponentModel.CompositeActivity)src;\n")
                  .Append("  while (c.Activities.Count > 0) { global::System.Workflow.ComponentModel.Activity a = c.Activities[0]; c.Activities.RemoveAt(0); this.Activities.Add(a); }\n");
            sb.Append(" }\n}\n");
            if (ns != null) sb.Append("}\n");
            return sb.ToString();
        }
    }
}
