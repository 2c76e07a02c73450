// Stand-in for the object model of Windows Workflow Foundation 3 (System.Workflow.ComponentModel):
// dependency properties with attached values, Activity, CompositeActivity, TerminateActivity, ActivityCondition.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Workflow.ComponentModel.Design;

namespace System.Workflow.ComponentModel
{
    /// <summary>A key for values attached to dependency objects.</summary>
    public sealed class DependencyProperty
    {
        private DependencyProperty(string name) { Name = name; }
        public string Name { get; }
        public static DependencyProperty RegisterAttached(string name, Type propertyType, Type ownerType) { return new DependencyProperty(name); }
        public override string ToString() { return Name; }
    }

    /// <summary>A component that holds values of dependency properties (null when unset).</summary>
    public abstract class DependencyObject : Component
    {
        private readonly Dictionary<DependencyProperty, object> values = new Dictionary<DependencyProperty, object>();

        public object GetValue(DependencyProperty dependencyProperty)
        {
            object value;
            return values.TryGetValue(dependencyProperty, out value) ? value : null;
        }

        public void SetValue(DependencyProperty dependencyProperty, object value) { values[dependencyProperty] = value; }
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

        /// <summary>The activity and all its descendants, each parent before its children.</summary>
        internal static List<Activity> Tree(Activity root)
        {
            List<Activity> all = new List<Activity> { root };
            CompositeActivity c = root as CompositeActivity;
            if (c != null) foreach (Activity child in c.Activities) all.AddRange(Tree(child));
            return all;
        }
    }

    /// <summary>The children of a composite activity; keeps each child's Parent.</summary>
    public sealed class ActivityCollection : Collection<Activity>
    {
        private readonly CompositeActivity owner;
        public ActivityCollection(CompositeActivity owner) { this.owner = owner; }

        protected override void InsertItem(int index, Activity item)
        {
            if (item.Parent != null && item.Parent != owner) throw new InvalidOperationException("活动“" + item.Name + "”已属于其他复合活动。");
            base.InsertItem(index, item);
            item.Parent = owner;
        }

        protected override void RemoveItem(int index)
        {
            this[index].Parent = null;
            base.RemoveItem(index);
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
