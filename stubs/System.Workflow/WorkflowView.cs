// Stand-in for the workflow view of Windows Workflow Foundation 3 (System.Workflow.ComponentModel.Design.WorkflowView)
// and its print document: draws the activity tree as plain nested boxes with names, selects through
// ISelectionService, opens the context menu through IMenuCommandService, zooms, scrolls, prints, saves an
// image, takes toolbox items dropped on it, re-points the references to a renamed state, and carries the view and edit commands (zoom, show all, pan,
// expand / collapse, cut / copy / paste / delete) on the designer's IMenuCommandService.
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using System.Workflow.Activities;
using System.Workflow.ComponentModel.Serialization;
using System.Xml;

namespace System.Workflow.ComponentModel.Design
{
    /// <summary>The view of a designer host's activity tree; it expects the host's usual services.</summary>
    public class WorkflowView : UserControl, IServiceProvider
    {
        private const int Margin0 = 20, Header = 26, Pad = 12, LeafHeight = 36, MinWidth = 120;
        private static readonly int[] ZoomSteps = { 10, 25, 50, 75, 100, 150, 200, 300, 400 };
        // Cut / copy keep the markup of the copied activities here, inside this process.
        private static readonly List<string> clipboard = new List<string>();

        private readonly IServiceProvider serviceProvider;
        private readonly HScrollBar hScrollBar = new HScrollBar();
        private readonly VScrollBar vScrollBar = new VScrollBar();
        private readonly Dictionary<Activity, Rectangle> bounds = new Dictionary<Activity, Rectangle>();
        private readonly HashSet<Activity> collapsed = new HashSet<Activity>();
        private readonly WorkflowPrintDocument printDocument = new WorkflowPrintDocument();
        private Size extent;
        private int zoom = 100;
        private bool printPreviewMode, panMode, panning;
        private Point panStart, panScrollStart;
        private CompositeActivity dropTarget;

        public WorkflowView(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.Selectable, true);
            BackColor = Color.White;
            AllowDrop = true;
            hScrollBar.Dock = DockStyle.Bottom;
            vScrollBar.Dock = DockStyle.Right;
            hScrollBar.ValueChanged += delegate { Invalidate(); };
            vScrollBar.ValueChanged += delegate { Invalidate(); };
            Controls.Add(hScrollBar);
            Controls.Add(vScrollBar);
            printDocument.PrintPage += new PrintPageEventHandler(OnPrintPage);

            IServiceContainer container = (IServiceContainer)GetService(typeof(IServiceContainer));
            if (container.GetService(typeof(WorkflowView)) == null) container.AddService(typeof(WorkflowView), this);
            IComponentChangeService change = (IComponentChangeService)GetService(typeof(IComponentChangeService));
            change.ComponentAdded += new ComponentEventHandler(OnComponentAdded);
            change.ComponentRemoved += new ComponentEventHandler(OnComponentRemoved);
            change.ComponentChanged += delegate { PerformLayoutOfActivities(); Invalidate(); };
            change.ComponentRename += new ComponentRenameEventHandler(OnComponentRename);
            Selection.SelectionChanged += delegate { Invalidate(); };
            AddCommands();
            PerformLayoutOfActivities();
        }

        #region Public members
        public HScrollBar HScrollBar { get { return hScrollBar; } }
        public VScrollBar VScrollBar { get { return vScrollBar; } }

        /// <summary>Zoom in percent, 10 to 400.</summary>
        public int Zoom
        {
            get { return zoom; }
            set
            {
                if (value < 10 || value > 400) throw new ArgumentOutOfRangeException("value", value, "缩放比例必须在 10% 到 400% 之间。");
                zoom = value;
                UpdateScrollBars();
                Invalidate();
            }
        }

        public bool PrintPreviewMode
        {
            get { return printPreviewMode; }
            set { printPreviewMode = value; Invalidate(); }
        }

        public PrintDocument PrintDocument { get { return printDocument; } }

        public void EnsureVisible(object selectableObject)
        {
            Activity a = selectableObject as Activity;
            Rectangle r;
            if (a == null || !bounds.TryGetValue(a, out r)) return;
            Rectangle s = new Rectangle(r.X * zoom / 100, r.Y * zoom / 100, r.Width * zoom / 100, r.Height * zoom / 100);
            Rectangle view = ViewRectangle;
            if (s.Left < view.Left || s.Right > view.Right) SetScroll(hScrollBar, s.Left - Margin0);
            if (s.Top < view.Top || s.Bottom > view.Bottom) SetScroll(vScrollBar, s.Top - Margin0);
        }

        /// <summary>Writes the whole diagram, at 100%, as an image.</summary>
        public void SaveWorkflowImage(Stream stream, ImageFormat imageFormat)
        {
            PerformLayoutOfActivities();
            using (Bitmap bmp = new Bitmap(Math.Max(1, extent.Width), Math.Max(1, extent.Height)))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.White);
                    DrawActivities(g, false);
                }
                bmp.Save(stream, imageFormat);
            }
        }

        public new object GetService(Type serviceType)
        {
            return serviceType == typeof(WorkflowView) ? this : serviceProvider.GetService(serviceType);
        }
        #endregion

        #region Services
        private IDesignerHost Host { get { return (IDesignerHost)GetService(typeof(IDesignerHost)); } }
        private ISelectionService Selection { get { return (ISelectionService)GetService(typeof(ISelectionService)); } }
        private Activity RootActivity { get { return Host.RootComponent as Activity; } }

        private List<Activity> SelectedActivities()
        {
            List<Activity> list = new List<Activity>();
            foreach (object o in Selection.GetSelectedComponents()) if (o is Activity) list.Add((Activity)o);
            return list;
        }

        private void Select(params object[] components) { Selection.SetSelectedComponents(components, SelectionTypes.Replace); }

        private void Changed(CompositeActivity parent)
        {
            ((IComponentChangeService)GetService(typeof(IComponentChangeService))).OnComponentChanged(parent, null, null, null);
        }
        #endregion

        #region Commands
        private void AddCommands()
        {
            Add(WorkflowMenuCommands.Zoom400Mode, delegate { Zoom = 400; });
            Add(WorkflowMenuCommands.Zoom300Mode, delegate { Zoom = 300; });
            Add(WorkflowMenuCommands.Zoom200Mode, delegate { Zoom = 200; });
            Add(WorkflowMenuCommands.Zoom150Mode, delegate { Zoom = 150; });
            Add(WorkflowMenuCommands.Zoom100Mode, delegate { Zoom = 100; });
            Add(WorkflowMenuCommands.Zoom75Mode, delegate { Zoom = 75; });
            Add(WorkflowMenuCommands.Zoom50Mode, delegate { Zoom = 50; });
            Add(WorkflowMenuCommands.ZoomIn, delegate { foreach (int z in ZoomSteps) if (z > zoom) { Zoom = z; break; } });
            Add(WorkflowMenuCommands.ZoomOut, delegate { for (int i = ZoomSteps.Length - 1; i >= 0; i--) if (ZoomSteps[i] < zoom) { Zoom = ZoomSteps[i]; break; } });
            Add(WorkflowMenuCommands.ShowAll, delegate { ShowAll(); });
            Add(WorkflowMenuCommands.Pan, delegate { panMode = true; Cursor = Cursors.Hand; });
            Add(WorkflowMenuCommands.DefaultFilter, delegate { panMode = false; Cursor = Cursors.Default; });
            Add(WorkflowMenuCommands.Expand, delegate { SetCollapsed(false); });
            Add(WorkflowMenuCommands.Collapse, delegate { SetCollapsed(true); });
            Add(StandardCommands.Cut, delegate { Copy(); Delete(); });
            Add(StandardCommands.Copy, delegate { Copy(); });
            Add(StandardCommands.Paste, delegate { Paste(); });
            Add(StandardCommands.Delete, delegate { Delete(); });
        }

        private void Add(CommandID id, EventHandler handler)
        {
            IMenuCommandService mcs = (IMenuCommandService)GetService(typeof(IMenuCommandService));
            MenuCommand old = mcs.FindCommand(id);
            if (old != null) mcs.RemoveCommand(old);
            mcs.AddCommand(new MenuCommand(handler, id));
        }

        private void ShowAll()
        {
            PerformLayoutOfActivities();
            Size client = ViewRectangle.Size;
            if (extent.Width <= 0 || extent.Height <= 0 || client.Width <= 0 || client.Height <= 0) return;
            int z = (int)Math.Min(client.Width * 100L / extent.Width, client.Height * 100L / extent.Height);
            Zoom = Math.Max(10, Math.Min(400, z));
        }

        /// <summary>Collapses or expands the selected composite activities, or all of them when none is selected.</summary>
        private void SetCollapsed(bool collapse)
        {
            List<Activity> targets = SelectedActivities();
            if (!targets.Exists(a => a is CompositeActivity && a != RootActivity)) targets = Activity.Tree(RootActivity);
            foreach (Activity a in targets)
                if (a is CompositeActivity && a != RootActivity) { if (collapse) collapsed.Add(a); else collapsed.Remove(a); }
            PerformLayoutOfActivities();
            Invalidate();
        }

        /// <summary>The selected activities without the root and without those inside another selected one.</summary>
        private List<Activity> TopSelection()
        {
            List<Activity> sel = SelectedActivities();
            return sel.FindAll(a =>
            {
                if (a.Parent == null) return false;
                for (Activity p = a.Parent; p != null; p = p.Parent) if (sel.Contains(p)) return false;
                return true;
            });
        }

        private void Copy()
        {
            List<Activity> sel = TopSelection();
            if (sel.Count == 0) return;
            // The markup goes into a static list instead of onto the Windows clipboard that the
            // WF3 designer uses. Copies therefore never leave this process, and every view in it
            // shares them.
            clipboard.Clear();
            foreach (Activity a in sel)
            {
                StringWriter sw = new StringWriter();
                using (XmlWriter w = XmlWriter.Create(sw, new XmlWriterSettings { OmitXmlDeclaration = true }))
                    new WorkflowMarkupSerializer().Serialize(w, a);
                clipboard.Add(sw.ToString());
            }
        }

        /// <summary>Removes the selected activities from their parents and from the host (ComponentRemoved is raised).</summary>
        private void Delete()
        {
            List<Activity> sel = TopSelection();
            if (sel.Count == 0) return;
            CompositeActivity parent = null;
            foreach (Activity a in sel)
            {
                parent = a.Parent;
                List<Activity> tree = Activity.Tree(a);
                tree.Reverse();
                // Removed from the host first: a read-only host refuses (CheckoutException) before anything changes.
                try { foreach (Activity t in tree) if (t.Site != null) Host.DestroyComponent(t); }
                catch (CheckoutException) { return; }
                parent.Activities.Remove(a);
                Changed(parent);
            }
            Select(parent);
            PerformLayoutOfActivities();
            Invalidate();
        }

        /// <summary>Adds copies of the copied activities to the selected composite (or the selected activity's parent, or the root) through the host.</summary>
        private void Paste()
        {
            IDesignerHost host = Host;
            CompositeActivity target = TargetForNewActivity();
            if (clipboard.Count == 0 || target == null) return;
            INameCreationService names = (INameCreationService)GetService(typeof(INameCreationService));
            List<Activity> pasted = new List<Activity>();
            foreach (string markup in clipboard)
            {
                Activity a;
                using (XmlReader r = XmlReader.Create(new StringReader(markup)))
                    a = (Activity)new WorkflowMarkupSerializer().Deserialize(r);
                List<Activity> tree = Activity.Tree(a);
                foreach (Activity t in tree)
                    if (string.IsNullOrEmpty(t.Name) || host.Container.Components[t.Name] != null)
                    {
                        string baseName = names.CreateName(host.Container, t.GetType());
                        t.Name = baseName;
                        for (int i = 1; host.Container.Components[t.Name] != null; i++) t.Name = baseName + "_" + i;
                    }
                target.Activities.Add(a);
                try { foreach (Activity t in tree) host.Container.Add(t, t.Name); }
                catch (CheckoutException) { target.Activities.Remove(a); return; }
                pasted.Add(a);
            }
            Changed(target);
            PerformLayoutOfActivities();
            Select(pasted.ToArray());
            Invalidate();
        }

        private CompositeActivity TargetForNewActivity()
        {
            if (dropTarget != null) return dropTarget;
            List<Activity> sel = SelectedActivities();
            if (sel.Count > 0) return sel[0] as CompositeActivity ?? sel[0].Parent ?? RootActivity as CompositeActivity;
            return RootActivity as CompositeActivity;
        }
        #endregion

        #region Change handling
        /// <summary>
        /// An activity created through the host with no parent (toolbox item double-clicked or dropped)
        /// goes into the drop target, the selected composite, the selected activity's parent or the root.
        /// </summary>
        private void OnComponentAdded(object sender, ComponentEventArgs e)
        {
            IDesignerHost host = Host;
            Activity a = e.Component as Activity;
            if (host.Loading || a == null || a.Parent != null || a == host.RootComponent) return;
            CompositeActivity target = TargetForNewActivity();
            if (target == null || target == a) return;
            target.Activities.Add(a);
            Changed(target);
            PerformLayoutOfActivities();
            Select(a);
            Invalidate();
        }

        private void OnComponentRemoved(object sender, ComponentEventArgs e)
        {
            Activity a = e.Component as Activity;
            if (a != null) { bounds.Remove(a); collapsed.Remove(a); }
            Invalidate();
        }

        /// <summary>A renamed state's set-state targets and the root's initial and completed state names take the new name.</summary>
        private void OnComponentRename(object sender, ComponentRenameEventArgs e)
        {
            StateMachineWorkflowActivity machine = RootActivity as StateMachineWorkflowActivity;
            if (e.Component is StateActivity && machine != null && e.Component != machine)
            {
                foreach (Activity a in Activity.Tree(machine))
                {
                    SetStateActivity set = a as SetStateActivity;
                    if (set != null && set.TargetStateName == e.OldName) set.TargetStateName = e.NewName;
                }
                if (machine.InitialStateName == e.OldName) machine.InitialStateName = e.NewName;
                if (machine.CompletedStateName == e.OldName) machine.CompletedStateName = e.NewName;
            }
            PerformLayoutOfActivities();
            Invalidate();
        }
        #endregion

        #region Layout and drawing
        private Rectangle ViewRectangle
        {
            get
            {
                int w = ClientSize.Width - (vScrollBar.Visible ? vScrollBar.Width : 0);
                int h = ClientSize.Height - (hScrollBar.Visible ? hScrollBar.Height : 0);
                return new Rectangle(hScrollBar.Value, vScrollBar.Value, Math.Max(0, w), Math.Max(0, h));
            }
        }

        private Font TextFont { get { return WorkflowTheme.CurrentTheme.AmbientTheme.Font; } }

        /// <summary>Lays the tree out at 100%.</summary>
        private void PerformLayoutOfActivities()
        {
            bounds.Clear();
            extent = Size.Empty;
            Activity root = RootActivity;
            if (root != null)
                using (Bitmap b = new Bitmap(1, 1))
                using (Graphics g = Graphics.FromImage(b))
                {
                    Size s = Place(g, root, Margin0, Margin0);
                    extent = new Size(s.Width + 2 * Margin0, s.Height + 2 * Margin0);
                }
            UpdateScrollBars();
        }

        /// <summary>Places the activity's box at (x, y): a leaf is a box with its name, a composite a box with a title band above its children.</summary>
        private Size Place(Graphics g, Activity a, int x, int y)
        {
            Size s = new Size(Math.Max(MinWidth, (int)g.MeasureString(a.Name, TextFont).Width + 24), LeafHeight);
            CompositeActivity c = a as CompositeActivity;
            if (c != null)
            {
                s.Height = Header;
                if (!collapsed.Contains(a))
                {
                    s.Height += Pad;
                    foreach (Activity child in c.Activities)
                    {
                        Size cs = Place(g, child, x + Pad, y + s.Height);
                        s.Width = Math.Max(s.Width, cs.Width + 2 * Pad);
                        s.Height += cs.Height + Pad;
                    }
                }
            }
            bounds[a] = new Rectangle(new Point(x, y), s);
            return s;
        }

        private void UpdateScrollBars()
        {
            Rectangle view = ViewRectangle;
            Configure(hScrollBar, extent.Width * zoom / 100, view.Width);
            Configure(vScrollBar, extent.Height * zoom / 100, view.Height);
        }

        private static void Configure(ScrollBar bar, int total, int visible)
        {
            bar.Maximum = Math.Max(0, total);
            bar.LargeChange = Math.Max(1, visible);
            bar.SmallChange = 20;
            bar.Enabled = total > visible;
            SetScroll(bar, bar.Value);
        }

        private static void SetScroll(ScrollBar bar, int value)
        {
            bar.Value = Math.Max(0, Math.Min(Math.Max(0, bar.Maximum - bar.LargeChange + 1), value));
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            UpdateScrollBars();
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(printPreviewMode ? Color.Gray : BackColor);
            g.TranslateTransform(-hScrollBar.Value, -vScrollBar.Value);
            g.ScaleTransform(zoom / 100f, zoom / 100f);
            if (printPreviewMode)
            {
                // A4 pages within the margins, at 100 units per inch, as white sheets behind the diagram.
                Margins m = printDocument.Margins;
                // The sheet size here is fixed at A4, so it does not follow the paper size set on
                // the print document.
                int w = Math.Max(1, (printDocument.Landscape ? 1169 : 827) - m.Left - m.Right);
                int h = Math.Max(1, (printDocument.Landscape ? 827 : 1169) - m.Top - m.Bottom);
                for (int y = 0; y < Math.Max(extent.Height, 1); y += h + Pad)
                    for (int x = 0; x < Math.Max(extent.Width, 1); x += w + Pad)
                        g.FillRectangle(Brushes.White, x, y, w, h);
            }
            DrawActivities(g, true);
        }

        /// <summary>Prints the diagram on one page, scaled down to the margins when it is larger.</summary>
        private void OnPrintPage(object sender, PrintPageEventArgs e)
        {
            // Everything is drawn on a single page. The WF3 view instead prints the diagram across
            // as many pages as its preview and page setup call for.
            PerformLayoutOfActivities();
            Rectangle m = e.MarginBounds;
            float scale = Math.Min(1f, Math.Min(m.Width / (float)Math.Max(1, extent.Width), m.Height / (float)Math.Max(1, extent.Height)));
            e.Graphics.TranslateTransform(m.Left, m.Top);
            e.Graphics.ScaleTransform(scale, scale);
            DrawActivities(e.Graphics, false);
        }

        private void DrawActivities(Graphics g, bool showSelection)
        {
            Activity root = RootActivity;
            if (root == null) return;
            if (bounds.Count == 0) PerformLayoutOfActivities();
            List<Activity> sel = showSelection ? SelectedActivities() : new List<Activity>();
            using (StringFormat f = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter })
                foreach (Activity a in Activity.Tree(root))
                {
                    Rectangle r;
                    if (!bounds.TryGetValue(a, out r)) continue;
                    if (a is CompositeActivity)
                    {
                        Rectangle head = new Rectangle(r.X, r.Y, r.Width, Header);
                        g.FillRectangle(Brushes.White, r);
                        g.FillRectangle(Brushes.LightSteelBlue, head);
                        g.DrawString((collapsed.Contains(a) ? "+ " : string.Empty) + a.Name, TextFont, Brushes.Black, head, f);
                    }
                    else
                    {
                        g.FillRectangle(Brushes.AliceBlue, r);
                        g.DrawString(a.Name, TextFont, Brushes.Black, r, f);
                    }
                    if (sel.Contains(a)) using (Pen p = new Pen(Color.Blue, 2f)) g.DrawRectangle(p, r);
                    else g.DrawRectangle(Pens.Gray, r);
                }
        }

        /// <summary>The deepest activity whose box holds the point (control coordinates).</summary>
        private Activity HitTest(Point client)
        {
            Point p = new Point((client.X + hScrollBar.Value) * 100 / zoom, (client.Y + vScrollBar.Value) * 100 / zoom);
            Activity hit = null;
            Rectangle r;
            if (RootActivity != null)
                foreach (Activity a in Activity.Tree(RootActivity)) if (bounds.TryGetValue(a, out r) && r.Contains(p)) hit = a;
            return hit;
        }
        #endregion

        #region Mouse, drag and drop
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            if (panMode && e.Button == MouseButtons.Left)
            {
                panning = true; panStart = e.Location; panScrollStart = new Point(hScrollBar.Value, vScrollBar.Value);
                return;
            }
            Activity hit = HitTest(e.Location) ?? RootActivity;
            if (hit == null) return;
            if (e.Button == MouseButtons.Left)
                Selection.SetSelectedComponents(new object[] { hit }, (ModifierKeys & Keys.Control) != 0 ? SelectionTypes.Toggle : SelectionTypes.Replace);
            else if (e.Button == MouseButtons.Right)
            {
                if (!Selection.GetComponentSelected(hit)) Select(hit);
                Point screen = PointToScreen(e.Location);
                ((IMenuCommandService)GetService(typeof(IMenuCommandService))).ShowContextMenu(WorkflowMenuCommands.SelectionMenu, screen.X, screen.Y);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (!panning) return;
            SetScroll(hScrollBar, panScrollStart.X - (e.X - panStart.X));
            SetScroll(vScrollBar, panScrollStart.Y - (e.Y - panStart.Y));
        }

        protected override void OnMouseUp(MouseEventArgs e) { base.OnMouseUp(e); panning = false; }

        private ToolboxItem ToolboxItemOf(IDataObject data)
        {
            IToolboxService toolbox = GetService(typeof(IToolboxService)) as IToolboxService;
            ToolboxItem item = null;
            if (toolbox != null)
            {
                try { item = toolbox.DeserializeToolboxItem(data, Host); }
                catch (Exception) { item = null; }
            }
            if (item == null && data != null && data.GetDataPresent(typeof(ToolboxItem))) item = data.GetData(typeof(ToolboxItem)) as ToolboxItem;
            return item;
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            base.OnDragOver(e);
            e.Effect = ToolboxItemOf(e.Data) != null ? DragDropEffects.Copy : DragDropEffects.None;
        }

        /// <summary>A toolbox item dropped on the view is created through the host into the composite under the point.</summary>
        protected override void OnDragDrop(DragEventArgs e)
        {
            base.OnDragDrop(e);
            ToolboxItem item = ToolboxItemOf(e.Data);
            if (item == null) return;
            Activity hit = HitTest(PointToClient(new Point(e.X, e.Y)));
            dropTarget = hit as CompositeActivity ?? (hit != null ? hit.Parent : null) ?? RootActivity as CompositeActivity;
            try { item.CreateComponents(Host); }
            finally { dropTarget = null; }
            IToolboxService toolbox = GetService(typeof(IToolboxService)) as IToolboxService;
            if (toolbox != null) toolbox.SelectedToolboxItemUsed();
        }
        #endregion
    }

    /// <summary>The view's print document; it keeps orientation and margins itself, as the framework's page settings need an installed printer.</summary>
    internal sealed class WorkflowPrintDocument : PrintDocument
    {
        public bool Landscape { get; set; }
        public Margins Margins { get; set; } = new Margins(50, 50, 50, 50);

        protected override void OnQueryPageSettings(QueryPageSettingsEventArgs e)
        {
            base.OnQueryPageSettings(e);
            e.PageSettings.Landscape = Landscape;
            e.PageSettings.Margins = (Margins)Margins.Clone();
        }
    }
}
