/*
 * Exposes a wrapped component for property inspection, but lists only the properties named in an
 * XML node list, each under a display name taken from that list. The constructor turns the nodes
 * into a map from property name to display name. GetProperties(Attribute[]) filters the
 * component's properties through that map and wraps each kept one in an XmlNodePropertyDescriptor.
 * Every other member forwards to TypeDescriptor for the same component.
 */
namespace XmlPropertyDescriptors
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Xml;
    using Localization;

    internal partial class XmlNodeTypeDescriptor : ICustomTypeDescriptor
    {
        private object component;
        /// <summary>
        /// Maps a component property name to the display name shown for it, and is filled once in
        /// the constructor.
        /// </summary>
        private Dictionary<string, string> displayNames;

        public XmlNodeTypeDescriptor(object component, XmlNodeList nodes)
        {
            displayNames = new Dictionary<string, string>();
            this.component = component;
            foreach (XmlNode node in nodes)
            {
                // Each node must carry both attributes whose names come from ResourceStrings. A
                // missing attribute throws NullReferenceException, and a repeated property name
                // throws ArgumentException from Add.
                displayNames.Add(node.Attributes[ResourceStrings.GetString(19862)].Value, node.Attributes[ResourceStrings.GetString(19874)].Value);
            }
        }

        public AttributeCollection GetAttributes()
        {
            return TypeDescriptor.GetAttributes(component);
        }

        public string GetClassName()
        {
            return TypeDescriptor.GetClassName(component);
        }

        public string GetComponentName()
        {
            return TypeDescriptor.GetComponentName(component);
        }

        public TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(component);
        }

        public EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(component);
        }

        public PropertyDescriptor GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(component);
        }

        public object GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(component, editorBaseType);
        }

        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(component, attributes);
        }

        public EventDescriptorCollection GetEvents()
        {
            return TypeDescriptor.GetEvents(component);
        }

        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            List<XmlNodePropertyDescriptor> descriptors = new List<XmlNodePropertyDescriptor>();
            PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(component, attributes);
            foreach (PropertyDescriptor property in properties)
            {
                // Properties without an entry in the map are dropped. For a component with
                // properties A, B and C and nodes naming only B, the result holds one descriptor,
                // B, under its mapped display name, with B's original category.
                if (displayNames.ContainsKey(property.Name))
                {
                    XmlNodePropertyDescriptor descriptor = new XmlNodePropertyDescriptor(component, property);
                    descriptor.SetDisplayName(displayNames[property.Name]);
                    descriptor.SetCategory(property.Category);
                    descriptors.Add(descriptor);
                }
            }
            return new PropertyDescriptorCollection(descriptors.ToArray());
        }

        public PropertyDescriptorCollection GetProperties()
        {
            // This overload is not filtered, so it returns every property with its original name.
            return TypeDescriptor.GetProperties(component);
        }

        public object GetPropertyOwner(PropertyDescriptor property)
        {
            // Returns the wrapped component whatever property is passed.
            return component;
        }
    }
}
