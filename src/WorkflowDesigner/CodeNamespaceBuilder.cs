using System;
using System.CodeDom;
using System.ComponentModel.Design;
using System.Xml;

namespace WorkflowDesigner
{
    /// <summary>
    /// Builds the code namespace that holds the partial class a workflow markup file declares
    /// with x:Class.
    /// </summary>
    internal static class CodeNamespaceBuilder
    {
        /// <summary>
        /// The x:Class full name on the markup file's root element; empty when there is none.
        /// </summary>
        internal static string ReadClassName(string fileName)
        {
            using (XmlReader reader = XmlReader.Create(fileName))
            {
                reader.MoveToContent();
                return reader.GetAttribute("Class", "http://schemas.microsoft.com/winfx/2006/xaml") ?? string.Empty;
            }
        }

        /// <summary>
        /// Splits fullName at its last dot into namespace and class name and returns the namespace
        /// holding the partial class, derived from the site's root activity type.
        /// </summary>
        internal static CodeNamespace Build(string fullName, DesignSite site, ref string className, ref string ns)
        {
            int dot = fullName.LastIndexOf('.');
            ns = dot < 0 ? string.Empty : fullName.Substring(0, dot);
            className = fullName.Substring(dot + 1);

            CodeTypeDeclaration type = new CodeTypeDeclaration(className);
            type.IsPartial = true;
            IDesignerHost host = site.GetService(typeof(IDesignerHost)) as IDesignerHost;
            if (host != null && host.RootComponent != null)
                type.BaseTypes.Add(new CodeTypeReference(host.RootComponent.GetType()));
            CodeNamespace codeNamespace = new CodeNamespace(ns);
            codeNamespace.Types.Add(type);
            return codeNamespace;
        }
    }
}
