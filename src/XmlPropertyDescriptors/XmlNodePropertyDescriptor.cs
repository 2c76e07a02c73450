/*
 * Presents one property of a fixed component to a property grid under a caption and category that
 * can be replaced after construction. Type, read-only state and every value operation are passed
 * on to the wrapped descriptor, always against the stored component.
 */
namespace XmlPropertyDescriptors
{
    using System;
    using System.ComponentModel;

    /// <summary>
    /// Wraps a component's property under the caption and category the property configuration
    /// gives; values are read from and written to the component.
    /// </summary>
    internal class XmlNodePropertyDescriptor : PropertyDescriptor
    {
        private object component;
        private PropertyDescriptor property;
        private string displayName;
        private string category;

        /// <summary>
        /// Caption and category start as the wrapped property's own, so a descriptor that is never
        /// renamed looks exactly like the original property.
        /// </summary>
        public XmlNodePropertyDescriptor(object component, PropertyDescriptor property)
            : base(property)
        {
            this.component = component;
            this.property = property;
            displayName = property.DisplayName;
            category = property.Category;
        }

        /// <summary>
        /// Only the caption the grid shows changes; Name, which comes from the wrapped descriptor
        /// through the base constructor, stays as it was.
        /// </summary>
        internal void SetDisplayName(string value) { displayName = value; }

        internal void SetCategory(string value) { category = value; }

        public override string DisplayName { get { return displayName; } }
        public override string Category { get { return category; } }
        public override Type ComponentType { get { return property.ComponentType; } }
        public override bool IsReadOnly { get { return property.IsReadOnly; } }
        public override Type PropertyType { get { return property.PropertyType; } }
        /// <summary>
        /// These five methods ignore the argument c and use the component given to the constructor,
        /// so the grid can pass any object and still read or write the wrapped one.
        /// </summary>
        public override bool CanResetValue(object c) { return property.CanResetValue(component); }
        public override object GetValue(object c) { return property.GetValue(component); }
        public override void ResetValue(object c) { property.ResetValue(component); }
        public override void SetValue(object c, object value) { property.SetValue(component, value); }
        public override bool ShouldSerializeValue(object c) { return property.ShouldSerializeValue(component); }
    }
}
