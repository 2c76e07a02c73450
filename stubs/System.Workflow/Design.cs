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

namespace System.Workflow.ComponentModel.Design
{
    /// <summary>
    /// Base of the product's loader, which loads and flushes the markup itself. Flush always writes
    /// once the host is loaded.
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

        /// <summary>Adds the activity and its descendants to the host, each under its own name.</summary>
        protected virtual void AddActivityToDesigner(Activity activity)
        {
            foreach (Activity a in Activity.Tree(activity)) LoaderHost.Container.Add(a, string.IsNullOrEmpty(a.Name) ? null : a.Name);
        }

        /// <summary>Removes the activity and its descendants from the host, children first.</summary>
        protected virtual void RemoveActivityFromDesigner(Activity activity)
        {
            List<Activity> all = Activity.Tree(activity);
            all.Reverse();
            foreach (Activity a in all) if (a.Site != null) LoaderHost.Container.Remove(a);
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

        ViewTechnology[] IRootDesigner.SupportedTechnologies { get { return new ViewTechnology[] { ViewTechnology.Default }; } }

        object IRootDesigner.GetView(ViewTechnology technology)
        {
            if (view == null || view.IsDisposed) view = new WorkflowView((IServiceProvider)GetService(typeof(IDesignerHost)));
            return view;
        }
    }

    /// <summary>Command IDs of the workflow view's commands and of its context menu.</summary>
    public sealed class WorkflowMenuCommands : StandardCommands
    {
        private static readonly Guid MenuGuid = new Guid("7c9a1f52-5d2e-4b8a-9e0f-3a6b1c2d4e50");
        private static readonly Guid CommandGuid = new Guid("7c9a1f52-5d2e-4b8a-9e0f-3a6b1c2d4e51");

        public static readonly CommandID SelectionMenu = new CommandID(MenuGuid, 1);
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

    public sealed class WorkflowTheme
    {
        private WorkflowTheme() { AmbientTheme = new AmbientTheme(this); ReadOnly = true; }
        public static WorkflowTheme CurrentTheme { get; } = new WorkflowTheme();
        public bool ReadOnly { get; set; }
        public AmbientTheme AmbientTheme { get; }
    }

    public sealed class AmbientTheme
    {
        private readonly WorkflowTheme owner;
        private bool showConfigErrors = true;

        internal AmbientTheme(WorkflowTheme owner) { this.owner = owner; }

        public Font Font { get; } = new Font(Control.DefaultFont.FontFamily, 9f);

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

    /// <summary>An action a designer offers; IExtendedUIService.AddDesignerActions takes them (nothing here makes any).</summary>
    public sealed class DesignerAction { }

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
        private readonly WorkflowPrintDocument page;
        private CheckBox landscapeBox;
        private NumericUpDown leftBox, rightBox, topBox, bottomBox;
        private Button okButton, cancelButton;

        public WorkflowPageSetupDialog(IServiceProvider serviceProvider)
        {
            page = (WorkflowPrintDocument)((WorkflowView)serviceProvider.GetService(typeof(WorkflowView))).PrintDocument;
            InitializeComponent();
            landscapeBox.Checked = page.Landscape;
            leftBox.Value = page.Margins.Left; rightBox.Value = page.Margins.Right;
            topBox.Value = page.Margins.Top; bottomBox.Value = page.Margins.Bottom;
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
            page.Landscape = landscapeBox.Checked;
            page.Margins = new Margins((int)leftBox.Value, (int)rightBox.Value, (int)topBox.Value, (int)bottomBox.Value);
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
