// Stand-in for the workflow view of Windows Workflow Foundation 3 (System.Workflow.ComponentModel.Design.WorkflowView)
// and its print document: draws the activity tree as plain nested boxes with names, selects through
// ISelectionService, opens the context menu through IMenuCommandService, zooms, scrolls, prints, saves an
// image, takes toolbox items dropped on it, and carries the view and edit commands (zoom, show all, pan,
// expand / collapse, cut / copy / paste / delete) on the designer's IMenuCommandService.
using System.Collections;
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
    public class WorkflowView : UserControl, IServiceProvider
    {
        private const int Margin0 = 20, Header = 26, Pad = 12, Gap = 12, LeafHeight = 36, MinWidth = 120;
        private static readonly int[] ZoomSteps = { 10, 25, 50, 75, 100, 150, 200, 300, 400 };
        // Cut / copy keep the markup of the copied activities here, inside this process.
        private static readonly List<string> clipboard = new List<string>();

        private readonly IServiceProvider serviceProvider;
        private readonly HScrollBar hScrollBar = new HScrollBar();
        private readonly VScrollBar vScrollBar = new VScrollBar();
        private readonly Dictionary<Activity, Rectangle> bounds = new Dictionary<Activity, Rectangle>();
        private readonly HashSet<Activity> collapsed = new HashSet<Activity>();
        private readonly List<MenuCommand> commands = new List<MenuCommand>();
        private readonly WorkflowPrintDocument printDocument;
        private Size extent;
        private int zoom = 100;
        private bool printPreviewMode, panMode, panning;
        private Point panStart, panScrollStart;
        private CompositeActivity dropTarget;

        public WorkflowView() : this(null) { }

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
            printDocument = new WorkflowPrintDocument(this);

            IServiceContainer container = GetService(typeof(IServiceContainer)) as IServiceContainer;
            if (container != null && container.GetService(typeof(WorkflowView)) == null) container.AddService(typeof(WorkflowView), this);
            IComponentChangeService change = GetService(typeof(IComponentChangeService)) as IComponentChangeService;
            if (change != null)
            {
                change.ComponentAdded += new ComponentEventHandler(OnComponentAdded);
                change.ComponentRemoved += new ComponentEventHandler(OnComponentRemoved);
                change.ComponentChanged += new ComponentChangedEventHandler(OnComponentChanged);
                change.ComponentRename += new ComponentRenameEventHandler(OnComponentRename);
            }
            ISelectionService selection = GetService(typeof(ISelectionService)) as ISelectionService;
            if (selection != null) selection.SelectionChanged += new EventHandler(OnSelectionChanged);
            AddCommands();
            PerformLayoutOfActivities();
        }

        #region Public members
        public HScrollBar HScrollBar { get { return hScrollBar; } }
        public VScrollBar VScrollBar { get { return vScrollBar; } }

        internal Activity RootActivity
        {
            get { IDesignerHost host = Host; return host != null ? host.RootComponent as Activity : null; }
        }

        /// <summary>Zoom in percent, 10 to 400.</summary>
        public int Zoom
        {
            get { return zoom; }
            set
            {
                if (value < 10 || value > 400) throw new ArgumentOutOfRangeException("value", value, "缩放比例必须在 10% 到 400% 之间。");
                if (zoom == value) return;
                zoom = value;
                UpdateScrollBars();
                Invalidate();
                if (ZoomChanged != null) ZoomChanged(this, EventArgs.Empty);
            }
        }

        public event EventHandler ZoomChanged;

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
            Rectangle s = Scale(r);
            Rectangle view = ViewRectangle;
            if (s.Left < view.Left || s.Right > view.Right) SetScroll(hScrollBar, s.Left - Margin0);
            if (s.Top < view.Top || s.Bottom > view.Bottom) SetScroll(vScrollBar, s.Top - Margin0);
            Invalidate();
        }

        /// <summary>Writes the whole diagram, at 100%, as an image.</summary>
        public void SaveWorkflowImage(Stream stream, ImageFormat imageFormat)
        {
            if (stream == null) throw new ArgumentNullException("stream");
            if (imageFormat == null) throw new ArgumentNullException("imageFormat");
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
            if (serviceType == typeof(WorkflowView)) return this;
            object service = serviceProvider != null ? serviceProvider.GetService(serviceType) : null;
            return service ?? base.GetService(serviceType);
        }

        object IServiceProvider.GetService(Type serviceType) { return GetService(serviceType); }
        #endregion

        #region Services
        private IDesignerHost Host { get { return GetService(typeof(IDesignerHost)) as IDesignerHost; } }
        private ISelectionService Selection { get { return GetService(typeof(ISelectionService)) as ISelectionService; } }

        private List<Activity> SelectedActivities()
        {
            List<Activity> list = new List<Activity>();
            ISelectionService s = Selection;
            if (s != null) foreach (object o in s.GetSelectedComponents()) if (o is Activity) list.Add((Activity)o);
            return list;
        }

        private void Select(object component)
        {
            ISelectionService s = Selection;
            if (s != null) s.SetSelectedComponents(component == null ? new object[0] : new object[] { component }, SelectionTypes.Replace);
        }

        private void NotifyChanged(object component)
        {
            IComponentChangeService change = GetService(typeof(IComponentChangeService)) as IComponentChangeService;
            if (change != null && component != null) change.OnComponentChanged(component, null, null, null);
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
            IMenuCommandService mcs = GetService(typeof(IMenuCommandService)) as IMenuCommandService;
            if (mcs == null) return;
            MenuCommand old = mcs.FindCommand(id);
            if (old != null) mcs.RemoveCommand(old);
            MenuCommand cmd = new MenuCommand(handler, id);
            mcs.AddCommand(cmd);
            commands.Add(cmd);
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
            List<Activity> targets = new List<Activity>();
            foreach (Activity a in SelectedActivities()) if (a is CompositeActivity && a != RootActivity) targets.Add(a);
            if (targets.Count == 0) foreach (Activity a in bounds.Keys) if (a is CompositeActivity && a != RootActivity) targets.Add(a);
            foreach (Activity a in targets) { if (collapse) collapsed.Add(a); else collapsed.Remove(a); }
            PerformLayoutOfActivities();
            Invalidate();
        }

        /// <summary>The selected activities without the root and without those inside another selected one.</summary>
        private List<Activity> TopSelection()
        {
            List<Activity> sel = SelectedActivities();
            List<Activity> result = new List<Activity>();
            foreach (Activity a in sel)
            {
                if (a == RootActivity || a.Parent == null) continue;
                bool nested = false;
                for (Activity p = a.Parent; p != null; p = p.Parent) if (sel.Contains(p)) nested = true;
                if (!nested) result.Add(a);
            }
            return result;
        }

        private void Copy()
        {
            List<Activity> sel = TopSelection();
            if (sel.Count == 0) return;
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
            IDesignerHost host = Host;
            List<Activity> sel = TopSelection();
            if (host == null || sel.Count == 0) return;
            CompositeActivity lastParent = null;
            foreach (Activity a in sel)
            {
                CompositeActivity parent = a.Parent;
                // Removed from the host first: a read-only host refuses (CheckoutException) before anything changes.
                try { DestroyTree(host, a); }
                catch (CheckoutException) { return; }
                parent.Activities.Remove(a);
                NotifyChanged(parent);
                lastParent = parent;
            }
            Select(lastParent);
            PerformLayoutOfActivities();
            Invalidate();
        }

        private static void DestroyTree(IDesignerHost host, Activity a)
        {
            CompositeActivity c = a as CompositeActivity;
            if (c != null) foreach (Activity child in c.Activities) DestroyTree(host, child);
            if (a.Site != null) host.DestroyComponent(a);
        }

        /// <summary>Adds copies of the copied activities to the selected composite (or the selected activity's parent, or the root) through the host.</summary>
        private void Paste()
        {
            IDesignerHost host = Host;
            if (host == null || clipboard.Count == 0) return;
            CompositeActivity target = TargetForNewActivity();
            if (target == null) return;
            List<Activity> pasted = new List<Activity>();
            foreach (string markup in clipboard)
            {
                Activity a;
                using (XmlReader r = XmlReader.Create(new StringReader(markup)))
                    a = new WorkflowMarkupSerializer().Deserialize(r) as Activity;
                if (a == null) continue;
                MakeNamesUnique(host, a);
                target.Activities.Add(a);
                try { AddTree(host, a); }
                catch (CheckoutException) { target.Activities.Remove(a); return; }
                pasted.Add(a);
            }
            NotifyChanged(target);
            PerformLayoutOfActivities();
            ISelectionService s = Selection;
            if (s != null) s.SetSelectedComponents(pasted.ToArray(), SelectionTypes.Replace);
            Invalidate();
        }

        private static void AddTree(IDesignerHost host, Activity a)
        {
            host.Container.Add(a, a.Name);
            CompositeActivity c = a as CompositeActivity;
            if (c != null) foreach (Activity child in c.Activities) AddTree(host, child);
        }

        private static void MakeNamesUnique(IDesignerHost host, Activity a)
        {
            INameCreationService names = host.GetService(typeof(INameCreationService)) as INameCreationService;
            string name = a.Name;
            if (string.IsNullOrEmpty(name) || host.Container.Components[name] != null)
            {
                string baseName = names != null ? names.CreateName(host.Container, a.GetType()) : a.GetType().Name + "1";
                name = baseName;
                for (int i = 1; host.Container.Components[name] != null; i++) name = baseName + "_" + i;
                a.Name = name;
            }
            CompositeActivity c = a as CompositeActivity;
            if (c != null) foreach (Activity child in c.Activities) MakeNamesUnique(host, child);
        }

        private CompositeActivity TargetForNewActivity()
        {
            if (dropTarget != null) return dropTarget;
            List<Activity> sel = SelectedActivities();
            if (sel.Count > 0)
            {
                CompositeActivity c = sel[0] as CompositeActivity;
                if (c != null) return c;
                if (sel[0].Parent != null) return sel[0].Parent;
            }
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
            if (host == null || host.Loading || a == null || a.Parent != null || a == host.RootComponent) return;
            CompositeActivity target = TargetForNewActivity();
            if (target == null || target == a) return;
            target.Activities.Add(a);
            NotifyChanged(target);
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

        private void OnComponentChanged(object sender, ComponentChangedEventArgs e) { PerformLayoutOfActivities(); Invalidate(); }
        private void OnComponentRename(object sender, ComponentRenameEventArgs e) { PerformLayoutOfActivities(); Invalidate(); }
        private void OnSelectionChanged(object sender, EventArgs e) { Invalidate(); }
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

        private Rectangle Scale(Rectangle r)
        {
            return new Rectangle(r.X * zoom / 100, r.Y * zoom / 100, r.Width * zoom / 100, r.Height * zoom / 100);
        }

        private Font TextFont { get { return WorkflowTheme.CurrentTheme.AmbientTheme.Font; } }

        /// <summary>Lays the tree out at 100%: leaves as boxes, composites as boxes with a title band holding their children.</summary>
        internal void PerformLayoutOfActivities()
        {
            bounds.Clear();
            Activity root = RootActivity;
            if (root == null) { extent = Size.Empty; UpdateScrollBars(); return; }
            using (Bitmap b = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(b))
            {
                Size s = Measure(g, root);
                Place(root, new Point(Margin0, Margin0), s);
                extent = new Size(s.Width + 2 * Margin0, s.Height + 2 * Margin0);
            }
            UpdateScrollBars();
        }

        private readonly Dictionary<Activity, Size> sizes = new Dictionary<Activity, Size>();

        private static bool Horizontal(Activity a) { return a is ParallelActivity || a is IfElseActivity; }

        private Size Measure(Graphics g, Activity a)
        {
            int textWidth = (int)g.MeasureString(a.Name ?? string.Empty, TextFont).Width + 24;
            CompositeActivity c = a as CompositeActivity;
            Size s;
            if (c == null) s = new Size(Math.Max(MinWidth, textWidth), LeafHeight);
            else if (collapsed.Contains(a) || c.Activities.Count == 0) s = new Size(Math.Max(MinWidth, textWidth), Header + (collapsed.Contains(a) ? 0 : 2 * Pad));
            else
            {
                int w = 0, h = 0;
                foreach (Activity child in c.Activities)
                {
                    Size cs = Measure(g, child);
                    if (Horizontal(a)) { w += cs.Width + Gap; h = Math.Max(h, cs.Height); }
                    else { h += cs.Height + Gap; w = Math.Max(w, cs.Width); }
                }
                if (Horizontal(a)) w -= Gap; else h -= Gap;
                s = new Size(Math.Max(Math.Max(MinWidth, textWidth), w + 2 * Pad), Header + h + 2 * Pad);
            }
            sizes[a] = s;
            return s;
        }

        private void Place(Activity a, Point at, Size s)
        {
            bounds[a] = new Rectangle(at, s);
            CompositeActivity c = a as CompositeActivity;
            if (c == null || collapsed.Contains(a)) return;
            int x = at.X + Pad, y = at.Y + Header + Pad;
            foreach (Activity child in c.Activities)
            {
                Size cs = sizes[child];
                if (Horizontal(a)) { Place(child, new Point(x, y), cs); x += cs.Width + Gap; }
                else { Place(child, new Point(at.X + (s.Width - cs.Width) / 2, y), cs); y += cs.Height + Gap; }
            }
        }

        private void UpdateScrollBars()
        {
            if (hScrollBar == null || vScrollBar == null) return;
            Size scaled = new Size(extent.Width * zoom / 100, extent.Height * zoom / 100);
            Rectangle view = ViewRectangle;
            Configure(hScrollBar, scaled.Width, view.Width);
            Configure(vScrollBar, scaled.Height, view.Height);
        }

        private static void Configure(ScrollBar bar, int total, int visible)
        {
            bar.Minimum = 0;
            bar.Maximum = Math.Max(0, total);
            bar.LargeChange = Math.Max(1, visible);
            bar.SmallChange = 20;
            bar.Enabled = total > visible;
            SetScroll(bar, bar.Value);
        }

        private static void SetScroll(ScrollBar bar, int value)
        {
            int max = Math.Max(0, bar.Maximum - bar.LargeChange + 1);
            bar.Value = Math.Max(0, Math.Min(max, value));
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
                // Pages, at 100 units per inch, as white sheets behind the diagram.
                Size page = printDocument.PageSizeInHundredths;
                for (int y = 0; y < Math.Max(extent.Height, 1); y += page.Height + Gap)
                    for (int x = 0; x < Math.Max(extent.Width, 1); x += page.Width + Gap)
                        g.FillRectangle(Brushes.White, x, y, page.Width, page.Height);
            }
            DrawActivities(g, true);
        }

        internal Size Extent { get { return extent; } }

        internal void DrawActivities(Graphics g, bool showSelection)
        {
            Activity root = RootActivity;
            if (root == null) return;
            if (bounds.Count == 0) PerformLayoutOfActivities();
            List<Activity> sel = showSelection ? SelectedActivities() : new List<Activity>();
            Draw(g, root, sel);
        }

        private void Draw(Graphics g, Activity a, List<Activity> sel)
        {
            Rectangle r;
            if (!bounds.TryGetValue(a, out r)) return;
            CompositeActivity c = a as CompositeActivity;
            using (StringFormat f = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter })
            {
                if (c == null)
                {
                    g.FillRectangle(Brushes.AliceBlue, r);
                    g.DrawString(a.Name, TextFont, Brushes.Black, r, f);
                }
                else
                {
                    Rectangle head = new Rectangle(r.X, r.Y, r.Width, Header);
                    g.FillRectangle(Brushes.White, r);
                    g.FillRectangle(Brushes.LightSteelBlue, head);
                    g.DrawString((collapsed.Contains(a) ? "+ " : string.Empty) + a.Name, TextFont, Brushes.Black, head, f);
                    if (!collapsed.Contains(a)) foreach (Activity child in c.Activities) Draw(g, child, sel);
                }
            }
            if (sel.Contains(a)) using (Pen p = new Pen(Color.Blue, 2f)) g.DrawRectangle(p, r);
            else g.DrawRectangle(Pens.Gray, r);
        }

        /// <summary>The deepest activity whose box holds the point (control coordinates).</summary>
        private Activity HitTest(Point client)
        {
            Point p = new Point((client.X + hScrollBar.Value) * 100 / zoom, (client.Y + vScrollBar.Value) * 100 / zoom);
            Activity root = RootActivity;
            return root != null ? HitTest(root, p) : null;
        }

        private Activity HitTest(Activity a, Point p)
        {
            Rectangle r;
            if (!bounds.TryGetValue(a, out r) || !r.Contains(p)) return null;
            CompositeActivity c = a as CompositeActivity;
            if (c != null && !collapsed.Contains(a))
                foreach (Activity child in c.Activities) { Activity hit = HitTest(child, p); if (hit != null) return hit; }
            return a;
        }
        #endregion

        #region Mouse, keyboard, drag and drop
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
            ISelectionService s = Selection;
            if (e.Button == MouseButtons.Left)
            {
                if (s != null && hit != null) s.SetSelectedComponents(new object[] { hit }, (ModifierKeys & Keys.Control) != 0 ? SelectionTypes.Toggle : SelectionTypes.Replace);
            }
            else if (e.Button == MouseButtons.Right)
            {
                if (s != null && hit != null && !s.GetComponentSelected(hit)) s.SetSelectedComponents(new object[] { hit }, SelectionTypes.Replace);
                IMenuCommandService mcs = GetService(typeof(IMenuCommandService)) as IMenuCommandService;
                Point screen = PointToScreen(e.Location);
                if (mcs != null) mcs.ShowContextMenu(WorkflowMenuCommands.SelectionMenu, screen.X, screen.Y);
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

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            SetScroll(vScrollBar, vScrollBar.Value - e.Delta);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode != Keys.Delete) return;
            IMenuCommandService mcs = GetService(typeof(IMenuCommandService)) as IMenuCommandService;
            if (mcs != null) mcs.GlobalInvoke(StandardCommands.Delete);
        }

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
            e.Effect = Host != null && ToolboxItemOf(e.Data) != null ? DragDropEffects.Copy : DragDropEffects.None;
        }

        /// <summary>A toolbox item dropped on the view is created through the host into the composite under the point.</summary>
        protected override void OnDragDrop(DragEventArgs e)
        {
            base.OnDragDrop(e);
            IDesignerHost host = Host;
            ToolboxItem item = ToolboxItemOf(e.Data);
            if (host == null || item == null) return;
            Activity hit = HitTest(PointToClient(new Point(e.X, e.Y)));
            dropTarget = hit as CompositeActivity ?? (hit != null ? hit.Parent : null) ?? RootActivity as CompositeActivity;
            try { item.CreateComponents(host); }
            finally { dropTarget = null; }
            IToolboxService toolbox = GetService(typeof(IToolboxService)) as IToolboxService;
            if (toolbox != null) toolbox.SelectedToolboxItemUsed();
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try { Unhook(); } catch (ObjectDisposedException) { }
                printDocument.Dispose();
            }
            base.Dispose(disposing);
        }

        private void Unhook()
        {
            {
                IMenuCommandService mcs = GetService(typeof(IMenuCommandService)) as IMenuCommandService;
                if (mcs != null) foreach (MenuCommand cmd in commands) if (mcs.FindCommand(cmd.CommandID) == cmd) mcs.RemoveCommand(cmd);
                commands.Clear();
                IComponentChangeService change = GetService(typeof(IComponentChangeService)) as IComponentChangeService;
                if (change != null)
                {
                    change.ComponentAdded -= new ComponentEventHandler(OnComponentAdded);
                    change.ComponentRemoved -= new ComponentEventHandler(OnComponentRemoved);
                    change.ComponentChanged -= new ComponentChangedEventHandler(OnComponentChanged);
                    change.ComponentRename -= new ComponentRenameEventHandler(OnComponentRename);
                }
                ISelectionService selection = Selection;
                if (selection != null) selection.SelectionChanged -= new EventHandler(OnSelectionChanged);
                IServiceContainer container = GetService(typeof(IServiceContainer)) as IServiceContainer;
                if (container != null && serviceProvider != null && serviceProvider.GetService(typeof(WorkflowView)) == this) container.RemoveService(typeof(WorkflowView));
            }
        }
    }

    /// <summary>Prints the diagram on one page per copy, scaled down to the margins when it is larger.</summary>
    internal sealed class WorkflowPrintDocument : PrintDocument
    {
        private readonly WorkflowView view;
        public WorkflowPrintDocument(WorkflowView view) { this.view = view; Margins = new Margins(50, 50, 50, 50); }

        public bool Landscape { get; set; }
        public Margins Margins { get; set; }

        /// <summary>Printable size of an A4 page in hundredths of an inch, for the preview.</summary>
        internal Size PageSizeInHundredths
        {
            get
            {
                Size s = Landscape ? new Size(1169, 827) : new Size(827, 1169);
                return new Size(Math.Max(1, s.Width - Margins.Left - Margins.Right), Math.Max(1, s.Height - Margins.Top - Margins.Bottom));
            }
        }

        protected override void OnQueryPageSettings(QueryPageSettingsEventArgs e)
        {
            base.OnQueryPageSettings(e);
            e.PageSettings.Landscape = Landscape;
            e.PageSettings.Margins = (Margins)Margins.Clone();
        }

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);
            view.PerformLayoutOfActivities();
            Size ext = view.Extent;
            Rectangle m = e.MarginBounds;
            float scale = ext.Width > 0 && ext.Height > 0 ? Math.Min(1f, Math.Min((float)m.Width / ext.Width, (float)m.Height / ext.Height)) : 1f;
            e.Graphics.TranslateTransform(m.Left, m.Top);
            e.Graphics.ScaleTransform(scale, scale);
            view.DrawActivities(e.Graphics, false);
            e.HasMorePages = false;
        }
    }
}
