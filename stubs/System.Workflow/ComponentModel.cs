// Stand-in for the object model of Windows Workflow Foundation 3 (System.Workflow.ComponentModel):
// dependency properties with attached values, Activity, CompositeActivity, TerminateActivity, ActivityCondition.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Workflow.ComponentModel.Design;

namespace System.Workflow.ComponentModel
{
    public class PropertyMetadata
    {
        public PropertyMetadata() { }
        public PropertyMetadata(object defaultValue) { DefaultValue = defaultValue; }
        public object DefaultValue { get; set; }
    }

    public sealed class DependencyProperty
    {
        private DependencyProperty(string name, Type propertyType, Type ownerType, PropertyMetadata metadata, bool attached)
        {
            Name = name; PropertyType = propertyType; OwnerType = ownerType; IsAttached = attached;
            DefaultMetadata = metadata ?? new PropertyMetadata(propertyType.IsValueType ? Activator.CreateInstance(propertyType) : null);
        }
        public string Name { get; }
        public Type PropertyType { get; }
        public Type OwnerType { get; }
        public bool IsAttached { get; }
        public PropertyMetadata DefaultMetadata { get; }

        public static DependencyProperty Register(string name, Type propertyType, Type ownerType) { return new DependencyProperty(name, propertyType, ownerType, null, false); }
        public static DependencyProperty Register(string name, Type propertyType, Type ownerType, PropertyMetadata defaultMetadata) { return new DependencyProperty(name, propertyType, ownerType, defaultMetadata, false); }
        public static DependencyProperty RegisterAttached(string name, Type propertyType, Type ownerType) { return new DependencyProperty(name, propertyType, ownerType, null, true); }
        public static DependencyProperty RegisterAttached(string name, Type propertyType, Type ownerType, PropertyMetadata defaultMetadata) { return new DependencyProperty(name, propertyType, ownerType, defaultMetadata, true); }
        public override string ToString() { return Name; }
    }

    /// <summary>A component that holds values of dependency properties, its own and attached ones.</summary>
    public abstract class DependencyObject : Component
    {
        private readonly Dictionary<DependencyProperty, object> values = new Dictionary<DependencyProperty, object>();

        public object GetValue(DependencyProperty dependencyProperty)
        {
            if (dependencyProperty == null) throw new ArgumentNullException("dependencyProperty");
            object value;
            return values.TryGetValue(dependencyProperty, out value) ? value : dependencyProperty.DefaultMetadata.DefaultValue;
        }

        public void SetValue(DependencyProperty dependencyProperty, object value)
        {
            if (dependencyProperty == null) throw new ArgumentNullException("dependencyProperty");
            values[dependencyProperty] = value;
        }

    }

    [Designer(typeof(ActivityDesigner), typeof(IDesigner))]
    [Designer(typeof(ActivityDesigner), typeof(IRootDesigner))]
    [ToolboxItem(false)]
    public class Activity : DependencyObject
    {
        private string name = string.Empty;
        private string description = string.Empty;

        public Activity() { }
        public Activity(string name) { this.name = name ?? string.Empty; }

        /// <summary>The name; while sited in a designer host it is the site's name, and setting it renames the site.</summary>
        [ParenthesizePropertyName(true)]
        public string Name
        {
            get { ISite s = base.Site; return s != null && !string.IsNullOrEmpty(s.Name) ? s.Name : name; }
            set
            {
                ISite s = base.Site;
                if (s != null && s.Name != value) s.Name = value;
                name = value ?? string.Empty;
            }
        }

        public string Description { get { return description; } set { description = value ?? string.Empty; } }

        [DefaultValue(true)]
        public bool Enabled { get; set; } = true;

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CompositeActivity Parent { get; internal set; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override ISite Site
        {
            get { return base.Site; }
            set
            {
                // Keep the site's name when the component leaves its container.
                if (value == null && base.Site != null && !string.IsNullOrEmpty(base.Site.Name)) name = base.Site.Name;
                base.Site = value;
            }
        }

        public override string ToString() { return Name + " [" + GetType().FullName + "]"; }
    }

    /// <summary>The children of a composite activity; keeps each child's Parent.</summary>
    public sealed class ActivityCollection : Collection<Activity>
    {
        private readonly CompositeActivity owner;
        public ActivityCollection(CompositeActivity owner) { this.owner = owner; }

        public Activity this[string key]
        {
            get { foreach (Activity a in this) if (a.Name == key) return a; return null; }
        }

        protected override void InsertItem(int index, Activity item)
        {
            if (item == null) throw new ArgumentNullException("item");
            if (item.Parent != null && item.Parent != owner) throw new InvalidOperationException("活动“" + item.Name + "”已属于其他复合活动。");
            base.InsertItem(index, item);
            item.Parent = owner;
        }

        protected override void SetItem(int index, Activity item)
        {
            this[index].Parent = null;
            base.SetItem(index, item);
            item.Parent = owner;
        }

        protected override void RemoveItem(int index)
        {
            this[index].Parent = null;
            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            foreach (Activity a in this) a.Parent = null;
            base.ClearItems();
        }
    }

    public class CompositeActivity : Activity
    {
        private readonly ActivityCollection activities;
        public CompositeActivity() { activities = new ActivityCollection(this); }
        public CompositeActivity(string name) : base(name) { activities = new ActivityCollection(this); }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ActivityCollection Activities { get { return activities; } }
    }

    public sealed class TerminateActivity : Activity
    {
        public TerminateActivity() { }
        public TerminateActivity(string name) : base(name) { }
        public string Error { get; set; }
    }

    /// <summary>Base of the conditions that IfElse branches and While loops hold.</summary>
    public abstract class ActivityCondition : DependencyObject
    {
    }
}
