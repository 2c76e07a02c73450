/*
 * Presents a fixed list of activity types as an owner-drawn list box and also serves as the
 * designer host's toolbox service. Each entry is kept as a ClassReference and becomes a
 * ToolboxItem only when needed, through ToToolboxItem. Selection, dragging, double-click and the
 * service's queries all go through that one conversion. The category, creator and add/remove
 * members do nothing, so the list stays as the constructor built it. Items are serialized into a
 * DataObject keyed by the ToolboxItem type's full name, and that is the only form
 * DeserializeToolboxItem accepts back.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using TypeReferences;

namespace WorkflowDesigner
{
    /// <summary>
    /// The designer's toolbox: lists the activities named in BpmResources.ToolboxItems (one
    /// "type, assembly" per line) with their names and toolbox images. An item dragged onto the
    /// workflow view is handed over as a serialized ToolboxItem; a double-clicked item is created
    /// through the designer host, and the view places it like a dropped one.
    /// </summary>
    internal class ToolboxPanel : ListBox, IToolboxService
    {
        /// <summary>
        /// Queried for IDesignerHost on each double-click; when no host is found there, nothing is
        /// created.
        /// </summary>
        private IServiceProvider provider;
        /// <summary>
        /// Where a left press landed on an item; Point.Empty means no drag is pending.
        /// </summary>
        private Point dragStart = Point.Empty;

        /// <summary>
        /// The site resolves the designer host of the workflow it shows at the time of use.
        /// </summary>
        public ToolboxPanel(DesignSite site)
        {
            provider = site;
            // Owner drawing with a fixed 22-pixel row leaves room for a 16-pixel icon plus
            // padding. IntegralHeight off lets the list fill its space without snapping to whole
            // rows.
            DrawMode = DrawMode.OwnerDrawFixed;
            ItemHeight = 22;
            IntegralHeight = false;
            // Splitting on '\n' alone still works for CRLF text because both parts are trimmed,
            // which removes a trailing '\r'.
            foreach (string line in ZENSANIA.BPM.WinUI.Properties.BpmResources.ToolboxItems.Split('\n'))
            {
                // Only the first comma splits the line, so an assembly full name with its own
                // commas (Version=..., Culture=...) stays whole. Blank lines and lines starting
                // with a comma give comma <= 0 and are skipped. The text after the comma is passed
                // first and the type part second.
                int comma = line.IndexOf(',');
                if (comma > 0)
                    Items.Add(new ClassReference(line.Substring(comma + 1).Trim(), line.Substring(0, comma).Trim()));
            }
        }

        /// <summary>
        /// Returns null for no selection or a type that does not resolve; every caller skips or
        /// passes on null.
        /// </summary>
        private ToolboxItem ToToolboxItem(ClassReference reference)
        {
            Type type = reference == null ? null : reference.ResolveType();
            if (type == null)
                return null;
            // The activity's own toolbox item, as IfElse's, creates it.
            ToolboxItemAttribute attribute = (ToolboxItemAttribute)TypeDescriptor.GetAttributes(type)[typeof(ToolboxItemAttribute)];
            // The item class is built with the activity type as its single constructor argument,
            // so any custom ToolboxItemType must offer such a constructor. DisplayName is then
            // replaced by the listed name.
            ToolboxItem item = (ToolboxItem)Activator.CreateInstance(attribute.ToolboxItemType ?? typeof(ToolboxItem), type);
            item.DisplayName = reference.Name;
            return item;
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            // Background and focus rectangle are drawn even for index -1, which an empty list
            // reports.
            e.DrawBackground();
            if (e.Index >= 0)
            {
                ClassReference reference = (ClassReference)Items[e.Index];
                Image image = reference.GetToolboxImage();
                // The icon is centred vertically. With the 22-pixel row, (22 - 16) / 2 = 3, so it
                // sits 3 pixels down, 2 in from the left. The text starts at X + 22, just past it.
                if (image != null)
                    e.Graphics.DrawImage(image, e.Bounds.X + 2, e.Bounds.Y + (e.Bounds.Height - 16) / 2, 16, 16);
                TextRenderer.DrawText(e.Graphics, reference.Name, e.Font, new Point(e.Bounds.X + 22, e.Bounds.Y + 3), e.ForeColor);
            }
            e.DrawFocusRectangle();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // IndexFromPoint gives -1 below the last row, so a press on empty space or with
            // another button arms no drag.
            dragStart = e.Button == MouseButtons.Left && IndexFromPoint(e.Location) >= 0 ? e.Location : Point.Empty;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // A drag starts once the pointer leaves the system drag rectangle on either axis. With
            // a 4x4 drag size, moving 3 right and 5 down starts it, because 5 >= 4.
            if (dragStart.IsEmpty || (Math.Abs(e.X - dragStart.X) < SystemInformation.DragSize.Width && Math.Abs(e.Y - dragStart.Y) < SystemInformation.DragSize.Height))
                return;
            // Cleared before DoDragDrop so one press starts at most one drag.
            dragStart = Point.Empty;
            // The press already selected the row in base.OnMouseDown, so the selected item is the
            // one under the pointer.
            ToolboxItem item = ((IToolboxService)this).GetSelectedToolboxItem();
            if (item != null)
                DoDragDrop(((IToolboxService)this).SerializeToolboxItem(item), DragDropEffects.Copy | DragDropEffects.Move);
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            // A null host or an unresolvable selection skips creation silently.
            IDesignerHost host = provider.GetService(typeof(IDesignerHost)) as IDesignerHost;
            ToolboxItem item = ((IToolboxService)this).GetSelectedToolboxItem(host);
            // The host adds the new activity; the view puts it into the selected composite.
            if (host != null && item != null)
                item.CreateComponents(host);
        }

        #region IToolboxService Members

        CategoryNameCollection IToolboxService.CategoryNames
        {
            // No categories exist; every GetToolboxItems overload ignores its category argument.
            get { return new CategoryNameCollection(new string[0]); }
        }

        string IToolboxService.SelectedCategory
        {
            get { return null; }
            set { }
        }

        /// <summary>
        /// These add and remove calls are accepted and ignored, so the designer cannot change the
        /// list.
        /// </summary>
        void IToolboxService.AddCreator(ToolboxItemCreatorCallback creator, string format, IDesignerHost host) { }
        void IToolboxService.AddCreator(ToolboxItemCreatorCallback creator, string format) { }
        void IToolboxService.AddLinkedToolboxItem(ToolboxItem toolboxItem, string category, IDesignerHost host) { }
        void IToolboxService.AddLinkedToolboxItem(ToolboxItem toolboxItem, IDesignerHost host) { }
        void IToolboxService.AddToolboxItem(ToolboxItem toolboxItem, string category) { }
        void IToolboxService.AddToolboxItem(ToolboxItem toolboxItem) { }
        void IToolboxService.RemoveCreator(string format, IDesignerHost host) { }
        void IToolboxService.RemoveCreator(string format) { }
        void IToolboxService.RemoveToolboxItem(ToolboxItem toolboxItem, string category) { }
        void IToolboxService.RemoveToolboxItem(ToolboxItem toolboxItem) { }
        /// <summary>
        /// Refresh only repaints; the list itself is never rebuilt.
        /// </summary>
        void IToolboxService.Refresh() { Invalidate(); }

        ToolboxItem IToolboxService.DeserializeToolboxItem(object serializedObject, IDesignerHost host)
        {
            return ((IToolboxService)this).DeserializeToolboxItem(serializedObject);
        }

        ToolboxItem IToolboxService.DeserializeToolboxItem(object serializedObject)
        {
            // Anything other than an IDataObject holding a ToolboxItem under that format yields
            // null. The IsToolboxItem and IsSupported overloads read null as false.
            IDataObject data = serializedObject as IDataObject;
            return data == null ? null : data.GetData(typeof(ToolboxItem).FullName) as ToolboxItem;
        }

        object IToolboxService.SerializeToolboxItem(ToolboxItem toolboxItem)
        {
            // The format key matches the one DeserializeToolboxItem reads, so items dragged from
            // this list round-trip.
            return new DataObject(typeof(ToolboxItem).FullName, toolboxItem);
        }

        bool IToolboxService.IsToolboxItem(object serializedObject, IDesignerHost host)
        {
            return ((IToolboxService)this).DeserializeToolboxItem(serializedObject) != null;
        }

        bool IToolboxService.IsToolboxItem(object serializedObject)
        {
            return ((IToolboxService)this).DeserializeToolboxItem(serializedObject) != null;
        }

        /// <summary>
        /// Filter attributes and host are not consulted; any item this service can deserialize
        /// counts as supported.
        /// </summary>
        bool IToolboxService.IsSupported(object serializedObject, ICollection filterAttributes)
        {
            return ((IToolboxService)this).DeserializeToolboxItem(serializedObject) != null;
        }

        bool IToolboxService.IsSupported(object serializedObject, IDesignerHost host)
        {
            return ((IToolboxService)this).DeserializeToolboxItem(serializedObject) != null;
        }

        ToolboxItem IToolboxService.GetSelectedToolboxItem(IDesignerHost host)
        {
            return ((IToolboxService)this).GetSelectedToolboxItem();
        }

        ToolboxItem IToolboxService.GetSelectedToolboxItem()
        {
            // A null or non-ClassReference selection passes null through and gives null.
            return ToToolboxItem(SelectedItem as ClassReference);
        }

        ToolboxItemCollection IToolboxService.GetToolboxItems(string category, IDesignerHost host)
        {
            return ((IToolboxService)this).GetToolboxItems();
        }

        ToolboxItemCollection IToolboxService.GetToolboxItems(string category)
        {
            return ((IToolboxService)this).GetToolboxItems();
        }

        ToolboxItemCollection IToolboxService.GetToolboxItems(IDesignerHost host)
        {
            return ((IToolboxService)this).GetToolboxItems();
        }

        ToolboxItemCollection IToolboxService.GetToolboxItems()
        {
            // A fresh ToolboxItem is built for every listed type on each call. Types that fail to
            // resolve are left out, so the result can be shorter than the list.
            ArrayList items = new ArrayList();
            foreach (ClassReference reference in Items)
            {
                ToolboxItem item = ToToolboxItem(reference);
                if (item != null)
                    items.Add(item);
            }
            return new ToolboxItemCollection((ToolboxItem[])items.ToArray(typeof(ToolboxItem)));
        }

        void IToolboxService.SelectedToolboxItemUsed()
        {
            // After the designer uses the item, GetSelectedToolboxItem returns null until the user
            // picks again.
            ClearSelected();
        }

        bool IToolboxService.SetCursor()
        {
            // False tells the designer that this service did not set the cursor.
            return false;
        }

        void IToolboxService.SetSelectedToolboxItem(ToolboxItem toolboxItem)
        {
            // Only a null item is honoured, by clearing the selection; a non-null item leaves the
            // selection as it is.
            if (toolboxItem == null)
                ClearSelected();
        }

        #endregion
    }
}
