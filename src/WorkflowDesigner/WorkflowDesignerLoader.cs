/*
 * Loads a workflow into the designer host and writes it back, in one of two modes chosen by
 * whether fileName is empty. With a file name, the markup and its rules are read from and written
 * to files side by side. With an empty name, the markup and rules strings serve as source and
 * target. Initialize registers the designer services. PerformLoad deserializes the root activity,
 * attaches rule definitions to it and adds it to the designer. PerformFlush serializes the same
 * pieces back. The setters must run before loading, because PerformLoad reads fileName, markup,
 * rules, readOnly and Toolbox.
 */
using System;
using System.CodeDom;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing.Design;
using System.IO;
using System.Text;
using System.Xml;
using System.Workflow.Activities.Rules;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Serialization;
using DesignerEventServices;
using DesignerUiServices;
using NameCreation;
using Session;
using WorkflowDesignerMenus;

namespace WorkflowDesigner
{
    /// <summary>
    /// Loads a workflow's markup (from a file, or from the texts when the file name is empty) into
    /// the designer host and writes it back on flush, with the rules beside it.
    /// </summary>
    internal class WorkflowDesignerLoader : System.Workflow.ComponentModel.Design.WorkflowDesignerLoader
    {
        /// <summary>
        /// Handed to the name creation service in Initialize.
        /// </summary>
        private DesignSurface surface;
        /// <summary>
        /// Read only in PerformLoad, so changing it after loading does not add or remove the guard.
        /// </summary>
        private bool readOnly;
        /// <summary>
        /// Once set, by Dispose or RemoveActivityTree, it is never cleared, and the read-only guard
        /// lets every change through from then on.
        /// </summary>
        private bool unloading;
        private string fileName = string.Empty;
        private string layout = string.Empty;
        private string rules = string.Empty;
        private string markup = string.Empty;
        private CodeCompileUnit codeCompileUnit;

        /// <summary>
        /// Registered in Initialize only if set beforehand.
        /// </summary>
        internal IToolboxService Toolbox { get; set; }

        internal void SetSurface(DesignSurface value) { surface = value; }
        internal void SetReadOnly(bool value) { readOnly = value; }
        internal void SetLayout(string value) { layout = value; }
        internal void SetRules(string value) { rules = value; }
        internal void SetMarkup(string value) { markup = value; }
        internal string GetLayout() { return layout; }
        internal string GetRules() { return rules; }
        internal string GetMarkup() { return markup; }
        internal void SetCodeCompileUnit(CodeCompileUnit value) { codeCompileUnit = value; }
        internal CodeCompileUnit GetCodeCompileUnit() { return codeCompileUnit; }

        /// <summary>
        /// Null becomes empty, so the Length checks in load and flush select string mode.
        /// </summary>
        internal void SetFileName(string value) { fileName = value ?? string.Empty; }

        public override string FileName
        {
            get { return fileName; }
        }

        public override TextReader GetFileReader(string filePath)
        {
            // A missing file gives null; the rules load treats that as having no rules.
            return File.Exists(filePath) ? new StreamReader(filePath, Encoding.UTF8) : null;
        }

        public override TextWriter GetFileWriter(string filePath)
        {
            // Overwrites any existing file rather than appending.
            return new StreamWriter(filePath, false, Encoding.UTF8);
        }

        private string RulesFileName()
        {
            // Only called when fileName is non-empty. The rules file sits in the markup file's
            // directory with the same base name and a suffix from the resource strings; for a
            // markup file Order.xoml, the rules file is Order followed by that suffix.
            return Path.Combine(Path.GetDirectoryName(fileName), Path.GetFileNameWithoutExtension(fileName) + Localization.ResourceStrings.GetString(30522));
        }

        protected override void Initialize()
        {
            // The base services are set up first. INameCreationService is removed before being
            // added because AddService on a service container refuses a type that is already
            // registered.
            base.Initialize();
            IDesignerLoaderHost host = LoaderHost;
            host.RemoveService(typeof(INameCreationService));
            host.AddService(typeof(INameCreationService), new NameCreationService(surface));
            host.AddService(typeof(IExtendedUIService), new DesignerUiService());
            host.AddService(typeof(IDesignerEventService), new DesignerEventService());
            host.AddService(typeof(IMenuCommandService), new WorkflowDesignerMenuService(host));
            host.AddService(typeof(ITypeProvider), new TypeProvider(host));
            if (Toolbox != null)
                host.AddService(typeof(IToolboxService), Toolbox);
            // Registered under the base loader type so RemoveActivityTree can find this loader
            // from any host.
            host.AddService(typeof(System.Workflow.ComponentModel.Design.WorkflowDesignerLoader), this);
        }

        protected override void PerformLoad(IDesignerSerializationManager serializationManager)
        {
            IDesignerLoaderHost host = LoaderHost;
            Activity root;
            // File mode reads through GetFileReader; string mode parses the markup text.
            using (TextReader reader = fileName.Length > 0 ? GetFileReader(fileName) : new StringReader(markup))
            using (XmlReader xmlReader = XmlReader.Create(reader))
                root = new WorkflowMarkupSerializer().Deserialize(xmlReader) as Activity;
            // If the markup does not deserialize to an Activity, nothing is added and the designer
            // stays empty.
            if (root == null)
                return;

            RuleDefinitions ruleDefinitions = null;
            try
            {
                // Malformed rules XML is swallowed, so the workflow still loads, just without
                // rules.
                using (TextReader reader = fileName.Length > 0 ? GetFileReader(RulesFileName()) : new StringReader(rules))
                    if (reader != null)
                        using (XmlReader xmlReader = XmlReader.Create(reader))
                            ruleDefinitions = new WorkflowMarkupSerializer().Deserialize(xmlReader) as RuleDefinitions;
            }
            catch (XmlException) { }
            // Kept on the root as a dependency property; PerformFlush reads them back from there.
            if (ruleDefinitions != null)
                root.SetValue(RuleDefinitions.RuleDefinitionsProperty, ruleDefinitions);

            // The root comes first so the root designer and its view exist for the activities.
            AddActivityToDesigner(root);
            WorkflowDefinitionEditor.GetInstance().SetActivity(root);

            if (readOnly)
            {
                // The one handler covers changing, adding and removing, with two different event
                // argument types.
                IComponentChangeService changes = (IComponentChangeService)host.GetService(typeof(IComponentChangeService));
                changes.ComponentChanging += new ComponentChangingEventHandler(OnChanging);
                changes.ComponentAdding += new ComponentEventHandler(OnChanging);
                changes.ComponentRemoving += new ComponentEventHandler(OnChanging);
            }
        }

        /// <summary>
        /// A read-only loader refuses every change to the workflow's activities except its own
        /// teardown.
        /// </summary>
        private void OnChanging(object sender, EventArgs e)
        {
            // ComponentChanging supplies ComponentChangingEventArgs, while adding and removing
            // supply ComponentEventArgs. Each form is read by its type.
            object component = e is ComponentEventArgs ? ((ComponentEventArgs)e).Component : ((ComponentChangingEventArgs)e).Component;
            // Throwing CheckoutException.Canceled from these events cancels the change. Components
            // other than activities pass through.
            if (!unloading && component is Activity)
                throw CheckoutException.Canceled;
        }

        protected override void PerformFlush(IDesignerSerializationManager serializationManager)
        {
            Activity root = LoaderHost.RootComponent as Activity;
            // Nothing is written while no activity root is loaded.
            if (root == null)
                return;
            RuleDefinitions ruleDefinitions = root.GetValue(RuleDefinitions.RuleDefinitionsProperty) as RuleDefinitions;
            if (fileName.Length > 0)
            {
                // CloseOutput lets disposing the XmlWriter also close the StreamWriter and its
                // file.
                using (XmlWriter writer = XmlWriter.Create(GetFileWriter(fileName), new XmlWriterSettings { Indent = true, CloseOutput = true }))
                    new WorkflowMarkupSerializer().Serialize(writer, root);
                // A rules file is written only when the root carries rule definitions.
                if (ruleDefinitions != null)
                    using (XmlWriter writer = WorkflowRules.RuleDefinitionsPersistence.CreateXmlWriter(GetFileWriter(RulesFileName())))
                        new WorkflowMarkupSerializer().Serialize(writer, ruleDefinitions);
                return;
            }
            StringBuilder text = new StringBuilder();
            // String mode omits the XML declaration, which file mode keeps.
            using (XmlWriter writer = XmlWriter.Create(new StringWriter(text), new XmlWriterSettings { Indent = true, OmitXmlDeclaration = true, CloseOutput = true }))
                new WorkflowMarkupSerializer().Serialize(writer, root);
            markup = text.ToString();
            // With no rule definitions on the root, the previous rules text is left as it was.
            if (ruleDefinitions != null)
            {
                text = new StringBuilder();
                using (XmlWriter writer = WorkflowRules.RuleDefinitionsPersistence.CreateXmlWriter(new StringWriter(text)))
                    new WorkflowMarkupSerializer().Serialize(writer, ruleDefinitions);
                rules = text.ToString();
            }
        }

        public override void Dispose()
        {
            // Set before base.Dispose so that removals during teardown pass the read-only guard.
            unloading = true;
            base.Dispose();
        }

        /// <summary>
        /// Removes the tree's components from the host.
        /// </summary>
        internal static void RemoveActivityTree(IDesignerHost host, Activity root)
        {
            // Null if the host has no loader of this class, which also covers hosts whose loader
            // never ran Initialize.
            WorkflowDesignerLoader loader = host.GetService(typeof(System.Workflow.ComponentModel.Design.WorkflowDesignerLoader)) as WorkflowDesignerLoader;
            if (loader == null || root == null)
                return;
            // Marks the loader as unloading for good, so activity changes are no longer refused
            // afterwards.
            loader.unloading = true;
            loader.RemoveActivityFromDesigner(root);
        }
    }
}
