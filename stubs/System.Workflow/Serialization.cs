// Stand-in for the markup serializer of Windows Workflow Foundation 3
// (System.Workflow.ComponentModel.Serialization.WorkflowMarkupSerializer): writes activity trees and rule
// definitions as XML and reads them back.
// Form: an element per object; types of this assembly in the workflow namespace, other types under
// "clr-namespace:NS;Assembly=ASM"; x:Name / x:Class in the XAML namespace; simple properties (string,
// numbers, bool, enum, TimeSpan, Guid, DateTime) as attributes when they differ from a new instance;
// other values (conditions, CodeDom expressions) and lists as property elements <Type.Property>;
// a composite activity's children directly as child elements. Text between elements is ignored.
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Xml;

namespace System.Workflow.ComponentModel.Serialization
{
    public class WorkflowMarkupSerializationException : Exception
    {
        public WorkflowMarkupSerializationException(string message) : base(message) { }
        public WorkflowMarkupSerializationException(string message, Exception innerException) : base(message, innerException) { }
    }

    public class WorkflowMarkupSerializer
    {
        internal const string WorkflowNamespace = "http://schemas.microsoft.com/winfx/2006/xaml/workflow";
        internal const string XamlNamespace = "http://schemas.microsoft.com/winfx/2006/xaml";
        private const string XmlnsNamespace = "http://www.w3.org/2000/xmlns/";

        public static readonly DependencyProperty XClassProperty = DependencyProperty.RegisterAttached("Class", typeof(string), typeof(WorkflowMarkupSerializer));

        // The public types of this assembly, which the workflow namespace holds, by name.
        private static readonly Dictionary<string, Type> workflowTypes = new Dictionary<string, Type>();

        static WorkflowMarkupSerializer()
        {
            foreach (Type t in typeof(WorkflowMarkupSerializer).Assembly.GetExportedTypes()) workflowTypes[t.Name] = t;
        }

        #region Writing
        public void Serialize(XmlWriter writer, object obj)
        {
            Dictionary<string, string> prefixes = new Dictionary<string, string>();
            Collect(obj, prefixes);
            WriteObject(writer, obj, prefixes, true);
            writer.Flush();
        }

        private static string NamespaceOf(Type t)
        {
            if (t.Assembly == typeof(WorkflowMarkupSerializer).Assembly) return WorkflowNamespace;
            return "clr-namespace:" + t.Namespace + ";Assembly=" + t.Assembly.GetName().Name;
        }

        private static void Collect(object obj, Dictionary<string, string> prefixes)
        {
            string ns = NamespaceOf(obj.GetType());
            if (ns != WorkflowNamespace && !prefixes.ContainsKey(ns)) prefixes.Add(ns, "ns" + prefixes.Count);
            foreach (object child in ChildObjects(obj)) Collect(child, prefixes);
        }

        private static IEnumerable<object> ChildObjects(object obj)
        {
            foreach (PropertyInfo p in SerializableProperties(obj.GetType()))
            {
                if (IsSimple(p.PropertyType)) continue;
                object v = p.GetValue(obj, null);
                IList list = v as IList;
                if (list != null) { foreach (object item in list) if (item != null) yield return item; }
                else if (v != null) yield return v;
            }
            CompositeActivity c = obj as CompositeActivity;
            if (c != null) foreach (Activity a in c.Activities) yield return a;
        }

        private void WriteObject(XmlWriter writer, object obj, Dictionary<string, string> prefixes, bool root)
        {
            Type t = obj.GetType();
            string ns = NamespaceOf(t);
            writer.WriteStartElement(ns == WorkflowNamespace ? string.Empty : prefixes[ns], t.Name, ns);
            if (root)
            {
                if (ns != WorkflowNamespace) writer.WriteAttributeString("xmlns", WorkflowNamespace);
                writer.WriteAttributeString("xmlns", "x", XmlnsNamespace, XamlNamespace);
                foreach (KeyValuePair<string, string> pair in prefixes)
                    if (pair.Key != ns) writer.WriteAttributeString("xmlns", pair.Value, XmlnsNamespace, pair.Key);
            }
            Activity activity = obj as Activity;
            if (activity != null && !string.IsNullOrEmpty(activity.Name)) writer.WriteAttributeString("x", "Name", XamlNamespace, activity.Name);
            DependencyObject d = obj as DependencyObject;
            string xClass = d != null ? d.GetValue(XClassProperty) as string : null;
            if (root && !string.IsNullOrEmpty(xClass)) writer.WriteAttributeString("x", "Class", XamlNamespace, xClass);

            // Simple values are written only where they differ from a new instance's.
            object def = t.IsAbstract || t.GetConstructor(Type.EmptyTypes) == null ? null : Activator.CreateInstance(t);
            List<PropertyInfo> complex = new List<PropertyInfo>();
            foreach (PropertyInfo p in SerializableProperties(t))
            {
                if (!IsSimple(p.PropertyType)) { complex.Add(p); continue; }
                object v = p.GetValue(obj, null);
                if (v == null || (def != null && Equals(v, p.GetValue(def, null)))) continue;
                writer.WriteAttributeString(p.Name, TypeDescriptor.GetConverter(p.PropertyType).ConvertToInvariantString(v));
            }
            foreach (PropertyInfo p in complex)
            {
                object v = p.GetValue(obj, null);
                IList list = v as IList;
                if (v == null || (list != null && list.Count == 0)) continue;
                writer.WriteStartElement(ns == WorkflowNamespace ? string.Empty : prefixes[ns], t.Name + "." + p.Name, ns);
                if (list != null) { foreach (object item in list) if (item != null) WriteObject(writer, item, prefixes, false); }
                else WriteObject(writer, v, prefixes, false);
                writer.WriteEndElement();
            }
            CompositeActivity c = obj as CompositeActivity;
            if (c != null) foreach (Activity a in c.Activities) WriteObject(writer, a, prefixes, false);
            writer.WriteEndElement();
        }

        /// <summary>Public instance properties worth writing: writable ones and read-only lists, not the component plumbing.</summary>
        private static IEnumerable<PropertyInfo> SerializableProperties(Type t)
        {
            foreach (PropertyInfo p in t.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (p.GetIndexParameters().Length > 0 || !p.CanRead || p.GetGetMethod() == null) continue;
                Type decl = p.DeclaringType;
                if (decl == typeof(Component) || decl == typeof(MarshalByRefObject) || decl == typeof(object)) continue;
                if (p.Name == "Site" || p.Name == "Container") continue;
                if (typeof(Activity).IsAssignableFrom(t) && (p.Name == "Name" || p.Name == "Parent" || p.Name == "Activities")) continue;
                DesignerSerializationVisibilityAttribute vis = (DesignerSerializationVisibilityAttribute)Attribute.GetCustomAttribute(p, typeof(DesignerSerializationVisibilityAttribute));
                if (vis != null && vis.Visibility == DesignerSerializationVisibility.Hidden) continue;
                bool writable = p.CanWrite && p.GetSetMethod() != null;
                if (!writable && !(typeof(IList).IsAssignableFrom(p.PropertyType) && !p.PropertyType.IsArray)) continue;
                yield return p;
            }
        }

        private static bool IsSimple(Type t)
        {
            Type u = Nullable.GetUnderlyingType(t);
            if (u != null) t = u;
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(TimeSpan) || t == typeof(Guid) || t == typeof(DateTime) || t == typeof(decimal);
        }
        #endregion

        #region Reading
        public object Deserialize(XmlReader reader)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(reader);
            if (doc.DocumentElement == null) throw new WorkflowMarkupSerializationException("标记中没有根元素。");
            return ReadObject(doc.DocumentElement);
        }

        private object ReadObject(XmlElement el)
        {
            Type t = ResolveType(el.NamespaceURI, el.LocalName);
            if (t == null) throw new WorkflowMarkupSerializationException("无法解析类型“" + el.LocalName + "”（" + el.NamespaceURI + "）。");
            object obj;
            try { obj = Activator.CreateInstance(t); }
            catch (Exception ex) { throw new WorkflowMarkupSerializationException("无法创建类型“" + t.FullName + "”的实例。", ex); }

            foreach (XmlAttribute a in el.Attributes)
            {
                if (a.NamespaceURI == XmlnsNamespace || a.Prefix == "xmlns" || a.Name == "xmlns") continue;
                if (a.NamespaceURI == XamlNamespace)
                {
                    if (a.LocalName == "Name" && obj is Activity) ((Activity)obj).Name = a.Value;
                    else if (a.LocalName == "Class" && obj is DependencyObject) ((DependencyObject)obj).SetValue(XClassProperty, a.Value);
                    continue;
                }
                if (a.NamespaceURI.Length > 0) continue;
                PropertyInfo p = t.GetProperty(a.LocalName, BindingFlags.Public | BindingFlags.Instance);
                if (p == null || !p.CanWrite || !IsSimple(p.PropertyType))
                    throw new WorkflowMarkupSerializationException("类型“" + t.Name + "”没有可写的属性“" + a.LocalName + "”。");
                // Attribute text goes through the property type's converter only. Markup
                // extensions that the WF3 serializer reads in attribute values, such as
                // {ActivityBind ...} or {x:Null}, are not handled here. On a string property they
                // stay as literal text, and on any other type the conversion fails with
                // WorkflowMarkupSerializationException.
                try { p.SetValue(obj, TypeDescriptor.GetConverter(p.PropertyType).ConvertFromInvariantString(a.Value), null); }
                catch (Exception ex) { throw new WorkflowMarkupSerializationException("属性“" + a.LocalName + "”的值“" + a.Value + "”无效。", ex); }
            }

            foreach (XmlNode node in el.ChildNodes)
            {
                XmlElement child = node as XmlElement;
                if (child == null) continue;
                int dot = child.LocalName.IndexOf('.');
                if (dot > 0)
                {
                    ReadPropertyElement(obj, t, child.LocalName.Substring(dot + 1), child);
                    continue;
                }
                object value = ReadObject(child);
                if (obj is CompositeActivity && value is Activity) ((CompositeActivity)obj).Activities.Add((Activity)value);
                else if (obj is IList) ((IList)obj).Add(value);
                else throw new WorkflowMarkupSerializationException("类型“" + t.Name + "”不能包含子元素“" + child.LocalName + "”。");
            }
            return obj;
        }

        private void ReadPropertyElement(object obj, Type t, string name, XmlElement el)
        {
            PropertyInfo p = t.GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
            if (p == null) throw new WorkflowMarkupSerializationException("类型“" + t.Name + "”没有属性“" + name + "”。");
            List<object> items = new List<object>();
            foreach (XmlNode n in el.ChildNodes) if (n is XmlElement) items.Add(ReadObject((XmlElement)n));
            if (typeof(IList).IsAssignableFrom(p.PropertyType) && !p.PropertyType.IsArray)
            {
                IList list = (IList)p.GetValue(obj, null);
                if (list == null && p.CanWrite)
                {
                    list = (IList)Activator.CreateInstance(p.PropertyType);
                    p.SetValue(obj, list, null);
                }
                if (list == null) throw new WorkflowMarkupSerializationException("属性“" + name + "”为空。");
                foreach (object item in items) list.Add(item);
            }
            else if (p.CanWrite)
                p.SetValue(obj, items.Count > 0 ? items[0] : null, null);
            else
                throw new WorkflowMarkupSerializationException("属性“" + name + "”是只读的。");
        }

        private static Type ResolveType(string ns, string name)
        {
            if (ns == WorkflowNamespace)
            {
                Type found;
                return workflowTypes.TryGetValue(name, out found) ? found : null;
            }
            if (!ns.StartsWith("clr-namespace:", StringComparison.Ordinal)) return null;
            string rest = ns.Substring("clr-namespace:".Length);
            string clrNs = rest, asmName = null;
            int semi = rest.IndexOf(';');
            if (semi >= 0)
            {
                clrNs = rest.Substring(0, semi);
                string a = rest.Substring(semi + 1).Trim();
                if (a.StartsWith("Assembly=", StringComparison.OrdinalIgnoreCase)) asmName = a.Substring("Assembly=".Length).Trim();
            }
            string fullName = clrNs.Length > 0 ? clrNs + "." + name : name;
            string simple = asmName == null ? null : asmName.Split(',')[0].Trim();
            foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (simple != null && !string.Equals(asm.GetName().Name, simple, StringComparison.OrdinalIgnoreCase)) continue;
                Type found = asm.GetType(fullName, false);
                if (found != null) return found;
            }
            if (asmName != null)
            {
                try { return Assembly.Load(asmName).GetType(fullName, false); }
                catch (Exception) { }
            }
            return null;
        }
        #endregion
    }
}
