// Stands in for the platform's Windows application interface.
using System.Windows.Forms;

namespace ZENSANIA.Windows
{
    /// <summary>The application as Windows Forms code sees it.</summary>
    public interface IApplication
    {
        /// <summary>The shell's main form.</summary>
        Form Shell { get; }
    }
}
