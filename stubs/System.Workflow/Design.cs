// Stand-in for the design-time part of Windows Workflow Foundation 3 (System.Workflow.ComponentModel.Design):
// the designer loader base over BasicDesignerLoader, ActivityDesigner (also the root designer handing out a
// WorkflowView), the workflow menu command IDs, the theme, IExtendedUIService / DesignerAction and the
// page setup dialog of the view's print document.
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using System.Workflow.ComponentModel.Serialization;
using System.Xml;

namespace System.Workflow.ComponentModel.Design
{
    /// <summary>
    /// Base of the product's loader. By default it loads the markup at FileName into the host (root first,
    /// each activity under its name) and flushes the root back to FileName; derived loaders override
    /// PerformLoad / PerformFlush to use other sources. Flush always writes once the host is loaded.
    /// </summary>
    public abstract class WorkflowDesignerLoader : BasicDesignerLoader
    {
        private bool initialized;

        public abstract string FileName { get; }
        public abstract TextReader GetFileReader(string filePath);
        public abstract TextWriter GetFileWriter(string filePath);

        protected override void Initialize()
        {
            base.Initialize();
            initialized = true;
        }

        public override void Flush()
        {
            if (!initialized) return;
            // Edits made straight on activities (dialogs) raise no change event, so flushing always writes.
            Modified = true;
            base.Flush();
        }

        protected override void PerformLoad(IDesignerSerializationManager serializationManager)
        {
            if (string.IsNullOrEmpty(FileName)) return;
            using (TextReader reader = GetFileReader(FileName))
            {
                if (reader == null) return;
                using (XmlReader xml = XmlReader.Create(reader))
                {
                    Activity root = new WorkflowMarkupSerializer().Deserialize(xml) as Activity;
                    if (root != null) AddActivityToDesigner(root);
                }
            }
        }

        protected override void PerformFlush(IDesignerSerializationManager serializationManager)
        {
            Activity root = LoaderHost.RootComponent as Activity;
            if (root == null || string.IsNullOrEmpty(FileName)) return;
            using (TextWriter writer = GetFileWriter(FileName))
            {
                if (writer == null) return;
                XmlWriterSettings settings = new XmlWriterSettings { Indent = true, OmitXmlDeclaration = true };
                using (XmlWriter xml = XmlWriter.Create(writer, settings))
                    new WorkflowMarkupSerializer().Serialize(xml, root);
            }
        }

        /// <summary>Adds the activity and its descendants to the host, each under its own name.</summary>
        protected virtual void AddActivityToDesigner(Activity activity)
        {
            if (activity == null) throw new ArgumentNullException("activity");
            if (string.IsNullOrEmpty(activity.Name)) LoaderHost.Container.Add(activity);
            else LoaderHost.Container.Add(activity, activity.Name);
            CompositeActivity c = activity as CompositeActivity;
            if (c != null) foreach (Activity child in c.Activities) AddActivityToDesigner(child);
        }

        /// <summary>Removes the activity and its descendants from the host.</summary>
        protected virtual void RemoveActivityFromDesigner(Activity activity)
        {
            if (activity == null) throw new ArgumentNullException("activity");
            CompositeActivity c = activity as CompositeActivity;
            if (c != null) foreach (Activity child in c.Activities) RemoveActivityFromDesigner(child);
            if (activity.Site != null) LoaderHost.Container.Remove(activity);
        }

        public override void Dispose()
        {
            initialized = false;
            base.Dispose();
        }
    }

    /// <summary>
    /// The designer of every activity. For the root component it is also the root designer: GetView
    /// returns the WorkflowView of the host.
    /// </summary>
    public class ActivityDesigner : ComponentDesigner, IRootDesigner
    {
        private WorkflowView view;

        public Activity Activity { get { return Component as Activity; } }

        public virtual string Text { get { return Activity != null ? Activity.Name : string.Empty; } }

        public bool IsSelected
        {
            get
            {
                ISelectionService s = GetService(typeof(ISelectionService)) as ISelectionService;
                return s != null && s.GetComponentSelected(Component);
            }
        }

        ViewTechnology[] IRootDesigner.SupportedTechnologies { get { return new ViewTechnology[] { ViewTechnology.Default }; } }

        object IRootDesigner.GetView(ViewTechnology technology)
        {
            if (view == null || view.IsDisposed)
            {
                IServiceProvider provider = GetService(typeof(IDesignerHost)) as IServiceProvider ?? Component.Site;
                view = new WorkflowView(provider);
            }
            return view;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && view != null && !view.IsDisposed) view.Dispose();
            view = null;
            base.Dispose(disposing);
        }
    }

    /// <summary>Command IDs of the workflow view's commands and of its context menu.</summary>
    public sealed class WorkflowMenuCommands : StandardCommands
    {
        private static readonly Guid MenuGuid = new Guid("7c9a1f52-5d2e-4b8a-9e0f-3a6b1c2d4e50");
        private static readonly Guid CommandGuid = new Guid("7c9a1f52-5d2e-4b8a-9e0f-3a6b1c2d4e51");

        public static readonly CommandID SelectionMenu = new CommandID(MenuGuid, 1);
        public static readonly CommandID DesignerActionsMenu = new CommandID(MenuGuid, 2);
        public static readonly CommandID ZoomIn = new CommandID(CommandGuid, 1);
        public static readonly CommandID ZoomOut = new CommandID(CommandGuid, 2);
        public static readonly CommandID Pan = new CommandID(CommandGuid, 3);
        public static readonly CommandID DefaultFilter = new CommandID(CommandGuid, 4);
        public static readonly CommandID ShowAll = new CommandID(CommandGuid, 5);
        public static readonly CommandID Expand = new CommandID(CommandGuid, 6);
        public static readonly CommandID Collapse = new CommandID(CommandGuid, 7);
        public static readonly CommandID Zoom400Mode = new CommandID(CommandGuid, 10);
        public static readonly CommandID Zoom300Mode = new CommandID(CommandGuid, 11);
        public static readonly CommandID Zoom200Mode = new CommandID(CommandGuid, 12);
        public static readonly CommandID Zoom150Mode = new CommandID(CommandGuid, 13);
        public static readonly CommandID Zoom100Mode = new CommandID(CommandGuid, 14);
        public static readonly CommandID Zoom75Mode = new CommandID(CommandGuid, 15);
        public static readonly CommandID Zoom50Mode = new CommandID(CommandGuid, 16);
    }

    public sealed class WorkflowTheme : IDisposable
    {
        private static WorkflowTheme currentTheme = new WorkflowTheme();
        private readonly AmbientTheme ambientTheme;

        public WorkflowTheme() { ambientTheme = new AmbientTheme(this); ReadOnly = true; Name = "Default"; }

        public static WorkflowTheme CurrentTheme
        {
            get { return currentTheme; }
            set { currentTheme = value ?? new WorkflowTheme(); }
        }

        public string Name { get; set; }
        public bool ReadOnly { get; set; }
        public AmbientTheme AmbientTheme { get { return ambientTheme; } }
        public void Dispose() { }
    }

    public sealed class AmbientTheme
    {
        private readonly WorkflowTheme owner;
        private bool showConfigErrors = true;
        private Font font;

        internal AmbientTheme(WorkflowTheme owner) { this.owner = owner; }

        public Font Font { get { return font ?? (font = new Font(Control.DefaultFont.FontFamily, 9f)); } }

        public bool ShowConfigErrors
        {
            get { return showConfigErrors; }
            set
            {
                if (owner.ReadOnly) throw new InvalidOperationException("主题是只读的。");
                showConfigErrors = value;
            }
        }
    }

    public sealed class DesignerAction
    {
        public DesignerAction(ActivityDesigner activityDesigner, int actionId, string text)
        {
            ActivityDesigner = activityDesigner; ActionId = actionId; Text = text;
        }
        public ActivityDesigner ActivityDesigner { get; }
        public int ActionId { get; }
        public string Text { get; }
        public string PropertyName { get; set; }
    }

    public interface IExtendedUIService
    {
        void AddAssemblyReference(System.Reflection.AssemblyName assemblyName);
        void AddDesignerActions(DesignerAction[] actions);
        DialogResult AddWebReference(out Uri url, out Type proxyClass);
        Type GetProxyClassForUrl(Uri url);
        ITypeDescriptorContext GetSelectedPropertyContext();
        Uri GetUrlForProxyClass(Type proxyClass);
        Dictionary<string, Type> GetXsdProjectItemsInfo();
        bool NavigateToProperty(string propName);
        void RemoveDesignerActions();
        void ShowToolsOptions();
    }

    /// <summary>Page setup of the view's print document: orientation and margins (hundredths of an inch).</summary>
    public sealed class WorkflowPageSetupDialog : Form
    {
        private readonly WorkflowView view;
        private CheckBox landscapeBox;
        private NumericUpDown leftBox, rightBox, topBox, bottomBox;
        private Button okButton, cancelButton;

        public WorkflowPageSetupDialog(IServiceProvider serviceProvider)
        {
            if (serviceProvider == null) throw new ArgumentNullException("serviceProvider");
            view = serviceProvider.GetService(typeof(WorkflowView)) as WorkflowView;
            if (view == null) throw new InvalidOperationException("没有工作流视图。");
            InitializeComponent();
            WorkflowPrintDocument doc = (WorkflowPrintDocument)view.PrintDocument;
            landscapeBox.Checked = doc.Landscape;
            leftBox.Value = doc.Margins.Left; rightBox.Value = doc.Margins.Right;
            topBox.Value = doc.Margins.Top; bottomBox.Value = doc.Margins.Bottom;
        }

        private NumericUpDown AddMargin(string text, int y)
        {
            Label l = new Label { Text = text, Location = new Point(12, y + 3), AutoSize = true };
            NumericUpDown n = new NumericUpDown { Location = new Point(100, y), Size = new Size(80, 21), Maximum = 500 };
            Controls.Add(l); Controls.Add(n);
            return n;
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            landscapeBox = new CheckBox { Text = "横向", Location = new Point(12, 12), AutoSize = true };
            Controls.Add(landscapeBox);
            leftBox = AddMargin("左边距:", 40);
            rightBox = AddMargin("右边距:", 68);
            topBox = AddMargin("上边距:", 96);
            bottomBox = AddMargin("下边距:", 124);
            okButton = new Button { Text = "确定", Location = new Point(30, 160), Size = new Size(75, 24) };
            okButton.Click += new EventHandler(OnOk);
            cancelButton = new Button { Text = "取消", Location = new Point(115, 160), Size = new Size(75, 24), DialogResult = DialogResult.Cancel };
            Controls.Add(okButton); Controls.Add(cancelButton);
            AcceptButton = okButton; CancelButton = cancelButton;
            ClientSize = new Size(210, 196);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false; MinimizeBox = false; ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "页面设置";
            ResumeLayout(false);
        }

        private void OnOk(object sender, EventArgs e)
        {
            WorkflowPrintDocument doc = (WorkflowPrintDocument)view.PrintDocument;
            doc.Landscape = landscapeBox.Checked;
            doc.Margins = new Margins((int)leftBox.Value, (int)rightBox.Value, (int)topBox.Value, (int)bottomBox.Value);
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
