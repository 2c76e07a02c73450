using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace ZENSANIA.BPM.WinUI.Controls
{
    /// <summary>
    /// A PropertyGrid that exposes its tool strip and the title, description and image of its
    /// help (doc comment) pane, so a designer can set them up like its own controls.
    /// </summary>
    public class PropertyGridEx : PropertyGrid
    {
        private Control docComment;
        private Label docCommentTitle;
        private Label docCommentDescription;
        private ToolStrip toolStrip;

        public PropertyGridEx()
        {
            // The help pane and its labels are private parts of PropertyGrid; the field names
            // differ between runtimes (Mono, then .NET Framework).
            docComment = (Control)(GetField(this, typeof(PropertyGrid), "help_panel") ?? GetField(this, typeof(PropertyGrid), "doccomment"));
            docCommentTitle = (Label)(GetField(this, typeof(PropertyGrid), "help_title_label") ?? GetField(docComment, null, "m_labelTitle"));
            docCommentDescription = (Label)(GetField(this, typeof(PropertyGrid), "help_description_label") ?? GetField(docComment, null, "m_labelDesc"));
            toolStrip = Controls.OfType<ToolStrip>().FirstOrDefault();
        }

        private static object GetField(object owner, Type type, string name)
        {
            if (owner == null)
                return null;
            FieldInfo field = (type ?? owner.GetType()).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
            return field == null ? null : field.GetValue(owner);
        }

        public Label DocCommentTitle
        {
            get { return docCommentTitle; }
        }

        public Label DocCommentDescription
        {
            get { return docCommentDescription; }
        }

        public Image DocCommentImage
        {
            get { return docComment.BackgroundImage; }
            set { docComment.BackgroundImage = value; }
        }

        public ToolStrip ToolStrip
        {
            get { return toolStrip; }
        }
    }
}
