using System.Runtime;
using Microsoft.VisualBasic.CompilerServices;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace ZENSANIA.BPM.WinUI.Properties
{
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0"), DebuggerNonUserCode]
    internal class BpmResources
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal BpmResources()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new ResourceManager("ZENSANIA.BPM.WinUI.Properties.BpmResources", typeof(BpmResources).Assembly);
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static Bitmap btnAdd
        {
            get
            {
                object objectValue = ResourceManager.GetObject("btnAdd", resourceCulture);
                return (Bitmap)objectValue;
            }
        }
        
        internal static Bitmap btnClose
        {
            get
            {
                object objectValue = ResourceManager.GetObject("btnClose", resourceCulture);
                return (Bitmap)objectValue;
            }
        }
        
        internal static Bitmap btnDelete
        {
            get
            {
                object objectValue = ResourceManager.GetObject("btnDelete", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap btnModify
        {
            get
            {
                object objectValue = ResourceManager.GetObject("btnModify", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap btnPrint
        {
            get
            {
                object objectValue = ResourceManager.GetObject("btnPrint", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static Bitmap btnQuery
        {
            get
            {
                object objectValue = ResourceManager.GetObject("btnQuery", resourceCulture);
                return (Bitmap)objectValue;
            }
        }

        internal static string Components
        {
            get
            {
                return ResourceManager.GetString("Components", resourceCulture);
            }
        }

        internal static Bitmap cursor
        {
            get
            {
                object objectValue = ResourceManager.GetObject("cursor", resourceCulture);
                return (Bitmap)objectValue;
            }
        }
        internal static string defaultrules
        {
            get
            {
                return ResourceManager.GetString("defaultrules", resourceCulture);
            }
        }

        internal static Bitmap rename
        {
            get
            {
                object objectValue = ResourceManager.GetObject("rename", resourceCulture);
                return (Bitmap)objectValue;
            }
        }
        
        internal static string ToolboxItems
        {
            get
            {
                return ResourceManager.GetString("ToolboxItems", resourceCulture);
            }
        }
    }
}
