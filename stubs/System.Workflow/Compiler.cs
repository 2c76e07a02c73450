// Stand-in for the compiler part of Windows Workflow Foundation 3 (System.Workflow.ComponentModel.Compiler):
// type provider, validation errors and WorkflowValidationFailedException, the validation of an activity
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
    public interface ITypeProvider
    {
        Type GetType(string name);
        Type GetType(string name, bool throwOnError);
        Type[] GetTypes();
        ICollection<Assembly> ReferencedAssemblies { get; }
        event EventHandler TypesChanged;
    }

    /// <summary>Resolves types from the referenced assemblies and from the classes of the added code compile units.</summary>
    public sealed class TypeProvider : ITypeProvider, IServiceProvider
    {
        private readonly IServiceProvider serviceProvider;
        private readonly List<Assembly> assemblies = new List<Assembly>();
        private readonly List<CodeCompileUnit> units = new List<CodeCompileUnit>();

        public TypeProvider(IServiceProvider serviceProvider) { this.serviceProvider = serviceProvider; }

        public event EventHandler TypesChanged;

        public ICollection<Assembly> ReferencedAssemblies { get { return assemblies.AsReadOnly(); } }

        public void AddAssembly(Assembly assembly) { if (!assemblies.Contains(assembly)) { assemblies.Add(assembly); OnTypesChanged(); } }
        public void AddAssemblyReference(string path) { AddAssembly(Assembly.LoadFrom(path)); }
        public void AddCodeCompileUnit(CodeCompileUnit codeCompileUnit)
        {
            if (codeCompileUnit == null) throw new ArgumentNullException("codeCompileUnit");
            units.Add(codeCompileUnit);
            OnTypesChanged();
        }
        public void RemoveCodeCompileUnit(CodeCompileUnit codeCompileUnit) { if (units.Remove(codeCompileUnit)) OnTypesChanged(); }

        private void OnTypesChanged() { if (TypesChanged != null) TypesChanged(this, EventArgs.Empty); }

        public Type GetType(string name) { return GetType(name, false); }

        public Type GetType(string name, bool throwOnError)
        {
            Type t = Type.GetType(name, false);
            if (t == null) foreach (Assembly a in assemblies) { t = a.GetType(name, false); if (t != null) break; }
            if (t == null) foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies()) { t = a.GetType(name, false); if (t != null) break; }
            if (t == null && throwOnError) throw new TypeLoadException("找不到类型“" + name + "”。");
            return t;
        }

        public Type[] GetTypes()
        {
            List<Type> l = new List<Type>();
            foreach (Assembly a in assemblies) l.AddRange(a.GetTypes());
            return l.ToArray();
        }

        public object GetService(Type serviceType)
        {
            if (serviceType == typeof(ITypeProvider)) return this;
            return serviceProvider != null ? serviceProvider.GetService(serviceType) : null;
        }
    }

    public class ValidationError
    {
        public ValidationError(string errorText, int errorNumber) : this(errorText, errorNumber, false) { }
        public ValidationError(string errorText, int errorNumber, bool isWarning) : this(errorText, errorNumber, isWarning, null) { }
        public ValidationError(string errorText, int errorNumber, bool isWarning, string propertyName)
        {
            ErrorText = errorText; ErrorNumber = errorNumber; IsWarning = isWarning; PropertyName = propertyName;
        }
        public string ErrorText { get; }
        public int ErrorNumber { get; }
        public bool IsWarning { get; }
        public string PropertyName { get; set; }
        public override string ToString() { return string.Format("{0} {1}: {2}", IsWarning ? "warning" : "error", ErrorNumber, ErrorText); }
    }

    public sealed class ValidationErrorCollection : Collection<ValidationError>
    {
        public ValidationErrorCollection() { }
        public ValidationErrorCollection(IEnumerable<ValidationError> errors) { foreach (ValidationError e in errors) Add(e); }
        public void AddRange(IEnumerable<ValidationError> errors) { foreach (ValidationError e in errors) Add(e); }
        public bool HasErrors { get { foreach (ValidationError e in this) if (!e.IsWarning) return true; return false; } }
        public bool HasWarnings { get { foreach (ValidationError e in this) if (e.IsWarning) return true; return false; } }
    }

    [Serializable]
    public class WorkflowValidationFailedException : Exception
    {
        private readonly ValidationErrorCollection errors;
        public WorkflowValidationFailedException() : this("工作流验证失败。", new ValidationErrorCollection()) { }
        public WorkflowValidationFailedException(string message) : this(message, new ValidationErrorCollection()) { }
        public WorkflowValidationFailedException(string message, ValidationErrorCollection errors) : base(message)
        {
            this.errors = errors ?? new ValidationErrorCollection();
        }
        public ValidationErrorCollection Errors { get { return errors; } }
    }

    /// <summary>
    /// The checks a workflow must pass: activity names unique and valid identifiers, every set-state
    /// target an existing state, every condition reference an existing condition.
    /// </summary>
    public static class WorkflowValidator
    {
        public const int ErrorInvalidName = 281, ErrorDuplicateName = 282, ErrorMissingState = 283, ErrorMissingCondition = 284;

        public static ValidationErrorCollection Validate(Activity rootActivity, RuleDefinitions rules)
        {
            if (rootActivity == null) throw new ArgumentNullException("rootActivity");
            ValidationErrorCollection errors = new ValidationErrorCollection();
            List<Activity> all = new List<Activity>();
            Flatten(rootActivity, all);
            HashSet<string> names = new HashSet<string>(), reported = new HashSet<string>(), states = new HashSet<string>();
            foreach (Activity a in all)
            {
                if (string.IsNullOrEmpty(a.Name) || !CodeGenerator.IsValidLanguageIndependentIdentifier(a.Name))
                    errors.Add(new ValidationError(string.Format("活动名称“{0}”不是有效的标识符。", a.Name), ErrorInvalidName, false, "Name"));
                else if (!names.Add(a.Name) && reported.Add(a.Name))
                    errors.Add(new ValidationError(string.Format("活动名称“{0}”重复。", a.Name), ErrorDuplicateName, false, "Name"));
                if (a is StateActivity && a != rootActivity) states.Add(a.Name);
            }
            foreach (Activity a in all)
            {
                SetStateActivity set = a as SetStateActivity;
                if (set != null && (string.IsNullOrEmpty(set.TargetStateName) || !states.Contains(set.TargetStateName)))
                    errors.Add(new ValidationError(string.Format("活动“{0}”的目标状态“{1}”不存在。", a.Name, set.TargetStateName), ErrorMissingState, false, "TargetStateName"));
                foreach (PropertyInfo p in a.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
                {
                    if (!typeof(ActivityCondition).IsAssignableFrom(p.PropertyType) || p.GetIndexParameters().Length > 0) continue;
                    RuleConditionReference r = p.GetValue(a, null) as RuleConditionReference;
                    if (r != null && (string.IsNullOrEmpty(r.ConditionName) || rules == null || !rules.Conditions.Contains(r.ConditionName)))
                        errors.Add(new ValidationError(string.Format("活动“{0}”引用的条件“{1}”不存在。", a.Name, r.ConditionName), ErrorMissingCondition, false, p.Name));
                }
            }
            return errors;
        }

        /// <summary>Validates and throws WorkflowValidationFailedException holding every error when there is any.</summary>
        public static void ValidateAndThrow(Activity rootActivity, RuleDefinitions rules)
        {
            ValidationErrorCollection errors = Validate(rootActivity, rules);
            if (errors.HasErrors) throw new WorkflowValidationFailedException("工作流验证失败。", errors);
        }

        /// <summary>Reads markup and rules markup (either may be empty for rules) and validates them.</summary>
        public static void ValidateAndThrow(string markup, string rulesMarkup)
        {
            WorkflowMarkupSerializer s = new WorkflowMarkupSerializer();
            Activity root;
            using (XmlReader r = XmlReader.Create(new StringReader(markup ?? string.Empty)))
                root = s.Deserialize(r) as Activity;
            if (root == null) throw new WorkflowValidationFailedException("工作流验证失败。", new ValidationErrorCollection { new ValidationError("标记的根不是活动。", 280) });
            RuleDefinitions rules = null;
            if (!string.IsNullOrEmpty(rulesMarkup))
                using (XmlReader r = XmlReader.Create(new StringReader(rulesMarkup)))
                    rules = s.Deserialize(r) as RuleDefinitions;
            ValidateAndThrow(root, rules);
        }

        private static void Flatten(Activity a, List<Activity> all)
        {
            all.Add(a);
            CompositeActivity c = a as CompositeActivity;
            if (c != null) foreach (Activity child in c.Activities) Flatten(child, all);
        }
    }

    public class WorkflowCompilerParameters : CompilerParameters
    {
        public WorkflowCompilerParameters() { }
        public WorkflowCompilerParameters(string[] assemblyNames) : base(assemblyNames) { }
        public WorkflowCompilerParameters(string[] assemblyNames, string outputName) : base(assemblyNames, outputName) { }
    }

    public class WorkflowCompilerResults : CompilerResults
    {
        internal WorkflowCompilerResults(TempFileCollection tempFiles) : base(tempFiles) { }
    }

    public class WorkflowCompilerError : CompilerError
    {
        public WorkflowCompilerError(string fileName, int line, int column, string errorNumber, string errorText)
            : base(fileName, line, column, errorNumber, errorText) { }
    }

    public sealed class WorkflowCompiler
    {
        public WorkflowCompilerResults Compile(WorkflowCompilerParameters parameters, params string[] files)
        {
            if (parameters == null) throw new ArgumentNullException("parameters");
            if (files == null) throw new ArgumentNullException("files");
            WorkflowCompilerResults results = new WorkflowCompilerResults(parameters.TempFiles);
            WorkflowMarkupSerializer serializer = new WorkflowMarkupSerializer();
            List<KeyValuePair<string, Activity>> workflows = new List<KeyValuePair<string, Activity>>();
            List<string> sources = new List<string>();
            RuleDefinitions rules = null;

            foreach (string file in files)
            {
                string text;
                try { text = File.ReadAllText(file); }
                catch (Exception ex) { results.Errors.Add(new WorkflowCompilerError(file, 0, 0, "WF1001", ex.Message)); continue; }
                if (!text.TrimStart().StartsWith("<", StringComparison.Ordinal)) { sources.Add(text); continue; }
                object obj;
                try { using (XmlReader r = XmlReader.Create(new StringReader(text))) obj = serializer.Deserialize(r); }
                catch (Exception ex) { results.Errors.Add(new WorkflowCompilerError(file, 0, 0, "WF1002", ex.Message)); continue; }
                if (obj is RuleDefinitions) rules = (RuleDefinitions)obj;
                else if (obj is Activity) workflows.Add(new KeyValuePair<string, Activity>(file, (Activity)obj));
                else results.Errors.Add(new WorkflowCompilerError(file, 0, 0, "WF1003", "标记的根不是活动。"));
            }

            foreach (KeyValuePair<string, Activity> wf in workflows)
            {
                RuleDefinitions wfRules = rules ?? ReadSiblingRules(wf.Key, serializer);
                foreach (ValidationError e in WorkflowValidator.Validate(wf.Value, wfRules))
                    results.Errors.Add(new WorkflowCompilerError(wf.Key, 0, 0, "WF" + e.ErrorNumber, e.ErrorText) { IsWarning = e.IsWarning });
                string xClass = wf.Value.GetValue(WorkflowMarkupSerializer.XClassProperty) as string;
                if (!string.IsNullOrEmpty(xClass)) sources.Add(GenerateClass(xClass, wf.Value, File.ReadAllText(wf.Key)));
                AddReference(parameters, wf.Value.GetType().Assembly);
            }
            if (results.Errors.HasErrors || sources.Count == 0) return results;

            AddReference(parameters, typeof(object).Assembly);
            AddReference(parameters, typeof(Uri).Assembly);
            AddReference(parameters, typeof(XmlReader).Assembly);
            AddReference(parameters, typeof(Activity).Assembly);
            using (CSharpCodeProvider provider = new CSharpCodeProvider())
            {
                CompilerResults cr = provider.CompileAssemblyFromSource(parameters, sources.ToArray());
                results.Errors.AddRange(cr.Errors);
                foreach (string line in cr.Output) results.Output.Add(line);
                results.NativeCompilerReturnValue = cr.NativeCompilerReturnValue;
                if (!cr.Errors.HasErrors)
                {
                    if (parameters.GenerateInMemory) results.CompiledAssembly = cr.CompiledAssembly;
                    else results.PathToAssembly = cr.PathToAssembly;
                }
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
