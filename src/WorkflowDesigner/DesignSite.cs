/*
 * Hosts a Windows Workflow designer inside a user control: it builds a design surface from a
 * loader, puts the resulting workflow view and a property grid in the control, and keeps a
 * separate definition model's states in step with state activities added or renamed on the canvas.
 * The control is also the property grid's site, and it answers service requests by forwarding them
 * to the current workflow view. Layout, rules and markup text are kept in fields. ReadFromLoader
 * copies them out of the live loader, and LoadWorkflow with an empty file name rebuilds a surface
 * from them. Every reload tears down the previous surface through ClearForms before the new one is
 * installed.
 */
using System;
using System.IO;
using System.Xml;
using System.Linq;
using System.Text;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Workflow.Activities;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using ZENSANIA.BPM.Entities;
using Session;
using XmlPropertyDescriptors;

namespace WorkflowDesigner
{
    internal partial class DesignSite : UserControl, ISite
    {
        /// <summary>
        /// When set, LoadWorkflow passes it to each new loader and skips wiring the selection and
        /// component-change handlers.
        /// </summary>
        bool m_ReadOnly;
        private WorkflowView designView;
        private DesignSurface designSurface;
        private WorkflowDesignerLoader designer;
        private string m_Namespace;
        private string m_ClassName;
        /// <summary>
        /// Last activity selected on the canvas. Only OnSelectionChanged writes it, and
        /// GetRootActivity returns it.
        /// </summary>
        private Activity selectActivity;
        /// <summary>
        /// Queried by OnSelectionChanged for a per-type property list. It starts as an empty
        /// document in the constructor.
        /// </summary>
        private XmlDocument m_PropertyDocument;
        /// <summary>
        /// Layout, rules and markup text. ReadFromLoader fills these from the loader, and
        /// LoadWorkflow feeds them back to a new loader when it is given no file name.
        /// </summary>
        private string m_ResourceName;
        private string m_ResourceFile;
        private string m_SourceText;
        private ToolboxPanel m_Toolbox;

        #region ctor
        /// <summary>
        /// Sets up the fixed chrome: the toolbox panel, the property grid look and the shared
        /// workflow theme. No design surface exists until LoadWorkflow succeeds, so GetService
        /// returns null until then.
        /// </summary>
        public DesignSite(bool readOnly)
        {
            m_PropertyDocument = new XmlDocument();
            m_ResourceName = string.Empty;
            m_ResourceFile = string.Empty;
            m_SourceText = string.Empty;
            kAMh0US8dXTNS2TkAae(this);
            this.m_ReadOnly = readOnly;

            InitializeComponent();
            // Takes the right splitter and main splitter out of the layout, and panel1 is
            // collapsed to zero width.
            this.Controls.Remove(splitterRight);
            this.Controls.Remove(mainSplitter);
            panel1.Width = 0;

            ToolboxPanel toolbox = new ToolboxPanel(this);
            m_Toolbox = toolbox;
            panelToolbox.Controls.Add(toolbox);
            toolbox.Dock = DockStyle.Fill;
            toolbox.Font = WorkflowTheme.CurrentTheme.AmbientTheme.Font;

            propertyGrid.BackColor = this.BackColor;
            propertyGrid.Font = WorkflowTheme.CurrentTheme.AmbientTheme.Font;
            // With the grid sited on this control, its service lookups go through GetService and
            // reach the active workflow view.
            propertyGrid.Site = this;
            // The shared theme is unlocked, ShowConfigErrors is switched off, and the theme is
            // locked again, so other users of CurrentTheme still see a read-only theme.
            WorkflowTheme.CurrentTheme.ReadOnly = false;
            WorkflowTheme.CurrentTheme.AmbientTheme.ShowConfigErrors = false;
            WorkflowTheme.CurrentTheme.ReadOnly = true;
        }
        #endregion

        // Protector hook: nothing to do here.
        static void kAMh0US8dXTNS2TkAae(object site) { }

        #region Properties
        [Browsable(false)]
        public string DesignerTag { get; set; }

        [Browsable(false)]
        public string LayoutName { get; set; }

        [Browsable(false)]
        public string ClassName
        {
            get { return m_ClassName; }
            set { m_ClassName = value; }
        }

        [Browsable(false)]
        public string Namespace
        {
            get { return m_Namespace; }
            set { m_Namespace = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public string WorkflowFilePath
        {
            // Flushes the loader before it reads FileName, so reading this property can write
            // pending designer state. Any exception yields an empty string, as does the absence of
            // a loader.
            get
            {
                string value = string.Empty;
                if (designer != null)
                {
                    try
                    {
                        designer.Flush();
                        value = designer.FileName;
                    }
                    catch { }
                }
                return value;
            }
            set
            {
                // Null or empty values are ignored. Exceptions from LoadWorkflow are swallowed, so
                // a failed load leaves the previous surface in place.
                try
                {
                    if (!string.IsNullOrEmpty(value))
                        LoadWorkflow(value);
                }
                catch { }
            }
        }

        public string GetResourceName()
        {
            return m_ResourceName;
        }

        public void SetResourceName(string value)
        {
            m_ResourceName = value;
        }

        public string GetResourceFile()
        {
            return m_ResourceFile;
        }

        /// <summary>
        /// Also pushes the rules into the live loader when one exists. The stored value is still
        /// what LoadWorkflow uses on the next reload with no file name.
        /// </summary>
        public void SetResourceFile(string value)
        {
            m_ResourceFile = value;
            if (m_ResourceFile != null && designer != null)
                designer.SetRules(value);
        }

        public string GetSourceText()
        {
            return m_SourceText;
        }

        public void SetSourceText(string value)
        {
            m_SourceText = value;
        }

        internal WorkflowView GetWorkflowView()
        {
            return designView;
        }

        /// <summary>
        /// Returns the last selected activity, not necessarily the workflow root.
        /// </summary>
        internal Activity GetRootActivity()
        {
            return selectActivity;
        }

        internal ZENSANIA.BPM.WinUI.Controls.PropertyGridEx GetPropertyGrid()
        {
            return propertyGrid;
        }
        #endregion

        /// <summary>
        /// ClearForms runs before components are disposed, so the designer host and surface are
        /// torn down while the view that resolves their services still exists.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                ClearForms();
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region ISite Members

        /// <summary>
        /// All services come from the current workflow view, so the answer changes with each
        /// successful LoadWorkflow and is null before the first one.
        /// </summary>
        public object GetService(Type serviceType)
        {
            if (designView == null)
                return null;
            return ((IServiceProvider)designView).GetService(serviceType);
        }

        public IComponent Component
        {
            get { return this; }
        }

        /// <summary>
        /// Always true, so components sited here behave as if they are being designed.
        /// </summary>
        public bool DesignMode
        {
            get { return true; }
        }

        IContainer ISite.Container
        {
            get { return this.Container; }
        }

        string ISite.Name
        {
            get { return this.Name; }
            set { this.Name = value; }
        }

        #endregion

        public void ClearWorkflow()
        {
            LoadWorkflow(string.Empty);
        }

        /// <summary>
        /// Builds a fresh surface and loader and starts loading. The old surface is replaced only
        /// if the new host has a root component with an IRootDesigner; otherwise the previous view
        /// and loader stay active and the new surface is left unused.
        /// </summary>
        public void LoadWorkflow(string fileName)
        {
            this.SuspendLayout();
            DesignSurface surface = new DesignSurface();
            WorkflowDesignerLoader loader = new WorkflowDesignerLoader();
            loader.SetSurface(surface);
            loader.SetReadOnly(m_ReadOnly);
            loader.Toolbox = m_Toolbox;
            loader.SetFileName(fileName);
            // An empty name means loading from memory: the loader gets the stored layout, rules
            // and markup instead of a file.
            if (fileName.Length == 0)
            {
                loader.SetLayout(GetResourceName());
                loader.SetRules(GetResourceFile());
                loader.SetMarkup(GetSourceText());
            }

            surface.BeginLoad(loader);

            IDesignerHost host = surface.GetService(typeof(IDesignerHost)) as IDesignerHost;
            if (host != null && host.RootComponent != null)
            {
                IRootDesigner rootDesigner = host.GetDesigner(host.RootComponent) as IRootDesigner;
                if (rootDesigner != null)
                {
                    // Must run before designSurface, designer and designView are reassigned,
                    // because ClearForms finds the old host through GetService, which still goes
                    // through the old view.
                    ClearForms();

                    designSurface = surface;
                    designer = loader;

                    designView = rootDesigner.GetView(ViewTechnology.Default) as WorkflowView;
                    panel.Controls.Add(designView);
                    designView.Dock = DockStyle.Fill;
                    designView.TabIndex = 1;
                    designView.TabStop = true;
                    designView.HScrollBar.TabStop = false;
                    designView.VScrollBar.TabStop = false;
                    designView.Focus();
                    propertyGrid.Site = host.RootComponent.Site;

                    // Event handlers are attached only for editable designers, so a read-only site
                    // neither updates the property grid on selection nor syncs states.
                    if (!m_ReadOnly)
                    {
                        ISelectionService selection = GetService(typeof(ISelectionService)) as ISelectionService;
                        if (selection != null)
                            selection.SelectionChanged += new EventHandler(OnSelectionChanged);

                        IComponentChangeService changeService = (IComponentChangeService)GetService(typeof(IComponentChangeService));
                        // The cast is unchecked, so this line needs the host to provide
                        // IComponentChangeService.
                        changeService.ComponentRename += new ComponentRenameEventHandler(OnComponentRename);
                        changeService.ComponentAdded += new ComponentEventHandler(OnComponentAdded);
                        changeService.ComponentRemoved += new ComponentEventHandler(OnComponentRemoved);
                    }
                }
            }

            this.ResumeLayout(true);
            // Reading WorkflowFilePath flushes the loader. With a file name, a new code compile
            // unit is built; CodeNamespaceBuilder.Build receives m_ClassName and m_Namespace by
            // ref and can update them. The unit is then registered with the type provider.
            if (WorkflowFilePath.Length > 0)
            {
                TypeProvider typeProvider = (TypeProvider)GetService(typeof(ITypeProvider));
                designer.SetCodeCompileUnit(new CodeCompileUnit());
                designer.GetCodeCompileUnit().Namespaces.Add(CodeNamespaceBuilder.Build(CodeNamespaceBuilder.ReadClassName(fileName), this, ref m_ClassName, ref m_Namespace));
                typeProvider.AddCodeCompileUnit(designer.GetCodeCompileUnit());
            }
        }

        /// <summary>
        /// Detaches the current design surface and view. The activity tree is removed from the
        /// host, the selection handler is unhooked, and the toolbox service is removed before the
        /// surface is disposed. Calling it again is harmless, because the fields are nulled
        /// afterwards and GetService then returns null.
        /// </summary>
        internal void ClearForms()
        {
            IDesignerHost host = GetService(typeof(IDesignerHost)) as IDesignerHost;
            if (host != null && host.Container.Components.Count > 0)
                WorkflowDesignerLoader.RemoveActivityTree(host, host.RootComponent as Activity);

            ISelectionService selection = GetService(typeof(ISelectionService)) as ISelectionService;
            if (selection != null)
                selection.SelectionChanged -= new EventHandler(OnSelectionChanged);

            // The site's toolbox outlives the surface, which disposes the services it holds.
            if (host != null)
                host.RemoveService(typeof(System.Drawing.Design.IToolboxService));
            if (designSurface != null)
            {
                designSurface.Dispose();
                designSurface = null;
            }
            if (designView != null)
            {
                this.Controls.Remove(designView);
                designView.Dispose();
                designView = null;
            }
        }

        /// <summary>
        /// Creates a new empty workflow in the temp folder rather than saving the current one, and
        /// then loads it. For example, a random name "k3j2x1ab.q0z" gives the base "k3j2x1ab",
        /// which is used for both the markup file and the rules file beside it.
        /// </summary>
        public void SaveWorkflow()
        {
            string fileName = Path.Combine(Path.GetTempPath(), Path.GetFileNameWithoutExtension(Path.GetRandomFileName()) + Localization.ResourceStrings.GetString(30508));
            string rulesFileName = Path.Combine(Path.GetDirectoryName(fileName), Path.GetFileNameWithoutExtension(fileName) + Localization.ResourceStrings.GetString(30522));

            // The new root activity gets its name and its x:Class value from resource strings
            // before it is serialized to markup.
            ZENSANIA.BPM.Activities.MainWorkflowActivity workflow = new ZENSANIA.BPM.Activities.MainWorkflowActivity();
            workflow.Name = Localization.ResourceStrings.GetString(30538);
            workflow.SetValue(WorkflowMarkupSerializer.XClassProperty, Localization.ResourceStrings.GetString(30560));

            XmlWriter writer = XmlWriter.Create(fileName);
            WorkflowMarkupSerializer serializer = new WorkflowMarkupSerializer();
            serializer.Serialize(writer, workflow);
            // The writer must be closed before LoadWorkflow opens the same file.
            writer.Close();

            // The rules file is overwritten with the default rules in UTF-8, so the markup and
            // rules pair always starts consistent.
            using (StreamWriter rulesWriter = new StreamWriter(rulesFileName, false, Encoding.UTF8))
            {
                rulesWriter.Write(ZENSANIA.BPM.WinUI.Properties.BpmResources.defaultrules);
            }

            LoadWorkflow(fileName);
        }

        /// <summary>
        /// Does nothing until a surface provides IMenuCommandService.
        /// </summary>
        public void InvokeGlobalCommand(CommandID cid)
        {
            IMenuCommandService mcs = GetService(typeof(IMenuCommandService)) as IMenuCommandService;
            if (mcs != null)
                mcs.GlobalInvoke(cid);
        }

        /// <summary>
        /// Flushes the loader and copies its layout, rules and markup into the fields, so a later
        /// LoadWorkflow with an empty name can rebuild the same workflow. A null fileName keeps the
        /// loader's current name; any other value replaces it.
        /// </summary>
        public void ReadFromLoader(string fileName)
        {
            if (designer != null)
            {
                if (fileName != null)
                    designer.SetFileName(fileName);
                designer.Flush();
                m_ResourceName = designer.GetLayout();
                m_ResourceFile = designer.GetRules();
                m_SourceText = designer.GetMarkup();
            }
            int pathLength = WorkflowFilePath.Length;
        }

        /// <summary>
        /// Passes an empty string, which is not null, so the loader's file name is cleared before
        /// the flush.
        /// </summary>
        public void ReloadFromLoader()
        {
            ReadFromLoader(string.Empty);
        }

        /// <summary>
        /// Compiles the markup on disk together with any companion files found next to it, and
        /// reports the outcome in a message box. A missing file is reported against a path built
        /// from the assembly's folder.
        /// </summary>
        public void CompileCurrentWorkflow()
        {
            if (string.IsNullOrEmpty(designer.FileName))
                return;

            if (!File.Exists(designer.FileName))
            {
                MessageBox.Show(this, Localization.ResourceStrings.GetString(31222) + Path.Combine(Path.GetDirectoryName(this.GetType().Assembly.Location), designer.FileName), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Flushes the designer into the file first, so the compiler sees the current canvas.
            ReadFromLoader(designer.FileName);

            Cursor cursor = this.Cursor;
            this.Cursor = Cursors.WaitCursor;
            try
            {
                WorkflowCompiler compiler = new WorkflowCompiler();
                WorkflowCompilerParameters parameters = new WorkflowCompilerParameters();
                string rulesFileName = Path.Combine(Path.GetDirectoryName(designer.FileName), Path.GetFileNameWithoutExtension(designer.FileName) + Localization.ResourceStrings.GetString(31276));
                string rulesFile = Path.Combine(Path.GetDirectoryName(designer.FileName), Path.GetFileNameWithoutExtension(designer.FileName) + Localization.ResourceStrings.GetString(31286));

                // The markup file is always compiled. The file named by the first companion suffix
                // is added only if it exists.
                ArrayList assemblyList = new ArrayList();
                assemblyList.Add(designer.FileName);
                if (File.Exists(rulesFileName))
                    assemblyList.Add(rulesFileName);

                // If the second companion file exists, compiler options are appended that name it
                // along with the current ClassName and Namespace, which LoadWorkflow may have set
                // through CodeNamespaceBuilder.
                if (File.Exists(rulesFile))
                {
                    string options = string.Concat(new string[]
                    {
                        Localization.ResourceStrings.GetString(31302),
                        rulesFile,
                        Localization.ResourceStrings.GetString(31326),
                        ClassName,
                        Localization.ResourceStrings.GetString(31332),
                        Namespace,
                        Localization.ResourceStrings.GetString(31338)
                    });
                    parameters.CompilerOptions = parameters.CompilerOptions + options;
                }

                object[] srcFiles = assemblyList.ToArray();
                string[] fileNames = new string[srcFiles.Length];
                Array.Copy(srcFiles, 0, fileNames, 0, srcFiles.Length);
                // A new GUID in the output name keeps repeated compiles from colliding with an
                // earlier assembly.
                parameters.OutputAssembly = Localization.ResourceStrings.GetString(31354) + Guid.NewGuid().ToString() + Localization.ResourceStrings.GetString(31386);
                WorkflowCompilerResults result = compiler.Compile(parameters, fileNames);

                StringBuilder sb = new StringBuilder();
                // Every entry in result.Errors, warnings included, is appended one per line. Any
                // entry at all leads to the error box instead of the success message.
                foreach (CompilerError error in result.Errors)
                    sb.Append(error.ToString() + '\n');
                if (sb.Length != 0)
                {
                    MessageBox.Show(this, sb.ToString(), Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    // Display the name assigned to the assembly.
                    MessageBox.Show(this, Localization.ResourceStrings.GetString(31398) + result.CompiledAssembly.GetName(), Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            finally
            {
                // Restores the saved cursor even when compilation throws.
                this.Cursor = cursor;
            }
        }

        [Browsable(false)]
        public WFDefine WorkflowDefinition
        {
            get { return WorkflowDefinitionEditor.GetInstance().Definition; }
        }

        #region Event

        /// <summary>
        /// Shows the first selected component in the property grid. When the property document has
        /// an entry for its activity type, the grid gets a descriptor restricted to the XML-listed
        /// properties; otherwise it gets the raw selection.
        /// </summary>
        private void OnSelectionChanged(object sender, EventArgs e)
        {
            ISelectionService selectionService = GetService(typeof(ISelectionService)) as ISelectionService;
            if (selectionService == null)
                return;

            object[] selection = new ArrayList(selectionService.GetSelectedComponents()).ToArray();
            // A selection whose first item is not an Activity leaves selectActivity unchanged.
            if (selection.Length == 0)
                selectActivity = null;
            else if (selection[0] is Activity)
                selectActivity = selection[0] as Activity;

            if (selection.Length == 0)
            {
                propertyGrid.SelectedObjects = selection;
                return;
            }

            object component = selection[0];
            string typeName = string.Empty;
            // Order matters because the first matching type check wins. In Windows Workflow,
            // EventDrivenActivity and StateInitializationActivity derive from SequenceActivity, so
            // checking SequenceActivity earlier would give them the sequence type name. Types that
            // match none of these checks fall through to the raw grid.
            if (component is ZENSANIA.BPM.Activities.MainWorkflowActivity)
                typeName = Localization.ResourceStrings.GetString(30596);
            else if (component is StateActivity)
                typeName = Localization.ResourceStrings.GetString(30640);
            else if (component is SetStateActivity)
                typeName = Localization.ResourceStrings.GetString(30670);
            else if (component is TerminateActivity)
                typeName = Localization.ResourceStrings.GetString(30706);
            else if (component is DelayActivity)
                typeName = Localization.ResourceStrings.GetString(30744);
            else if (component is EventDrivenActivity)
                typeName = Localization.ResourceStrings.GetString(30774);
            else if (component is StateInitializationActivity)
                typeName = Localization.ResourceStrings.GetString(30816);
            else if (component is ZENSANIA.BPM.Activities.WaitApprovalEventActivity)
                typeName = Localization.ResourceStrings.GetString(30874);
            else if (component is ZENSANIA.BPM.Activities.NotifyActivity)
                typeName = Localization.ResourceStrings.GetString(30912);
            else if (component is IfElseActivity)
                typeName = Localization.ResourceStrings.GetString(30970);
            else if (component is ParallelActivity)
                typeName = Localization.ResourceStrings.GetString(31002);
            else if (component is WhileActivity)
                typeName = Localization.ResourceStrings.GetString(31038);
            else if (component is SequenceActivity)
                typeName = Localization.ResourceStrings.GetString(31068);

            if (typeName.Length > 0)
            {
                // The resource string is a format pattern that receives the type name. It selects
                // that type's node in m_PropertyDocument, and the node's listed children become
                // the visible properties.
                XmlNode node = m_PropertyDocument.SelectSingleNode(string.Format(Localization.ResourceStrings.GetString(31112), typeName));
                if (node != null)
                {
                    XmlNodeList nodes = node.SelectNodes(Localization.ResourceStrings.GetString(31182));
                    XmlNodeTypeDescriptor property = new XmlNodeTypeDescriptor(component, nodes);
                    propertyGrid.SelectedObject = property;
                    return;
                }
            }
            propertyGrid.SelectedObjects = selection;
        }

        /// <summary>
        /// Keeps the definition's state names in step with the canvas. Only the first state with
        /// the old name is renamed, and a rename with no matching state is ignored.
        /// </summary>
        private void OnComponentRename(object sender, ComponentRenameEventArgs e)
        {
            if (e.Component is StateActivity)
            {
                string oldName = e.OldName;
                string newName = e.NewName;
                WFState state = WorkflowDefinitionEditor.GetInstance().GetStates().Where(p => p.Name == oldName).FirstOrDefault();
                if (state != null) state.Name = newName;
            }
        }

        private void OnComponentRemoved(object sender, ComponentEventArgs e)
        {
        }

        /// <summary>
        /// Each StateActivity dropped on the canvas gets a matching state record with a new GUID
        /// ID, the current definition's FlowID and the activity's name. No check is made for an
        /// existing record with the same name.
        /// </summary>
        private void OnComponentAdded(object sender, ComponentEventArgs e)
        {
            if (e.Component is StateActivity)
            {
                StateActivity state = e.Component as StateActivity;
                WFState newState = new WFState();
                newState.FlowID = WorkflowDefinitionEditor.GetInstance().Definition.FlowID;
                newState.ID = Guid.NewGuid().ToString();
                newState.Name = state.Name;

                WFState addState = newState;
                WorkflowDefinitionEditor.GetInstance().GetStates().Add(addState);
            }
        }

        /// <summary>
        /// Syncs the fields from the loader whenever the grid gains focus, so edits on the canvas
        /// are flushed before properties are inspected.
        /// </summary>
        private void OnPropertyGridEnter(object sender, EventArgs e)
        {
            ReadFromLoader(designer.FileName);
        }

        private void OnPropertyValueChanged(object sender, PropertyValueChangedEventArgs e)
        {
        }

        #endregion
    }
}
