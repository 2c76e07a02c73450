// Stands in for the platform's Windows application interface and its named parameter.
using System.Windows.Forms;

namespace ZENSANIA.Windows
{
    /// <summary>The application as Windows Forms code sees it.</summary>
    public interface IApplication
    {
        /// <summary>The shell's main form.</summary>
        Form Shell { get; }
    }

    /// <summary>A named value handed to the application.</summary>
    public class Parameter
    {
        public Parameter(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }
        public object Value { get; set; }
    }
}
