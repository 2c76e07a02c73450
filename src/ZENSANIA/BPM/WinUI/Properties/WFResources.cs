/*
 * Supplies the designer's toolbar images as blank 16x16 bitmaps. Each property read builds a new
 * bitmap, so two reads of the same property give two distinct objects.
 */
using System.Drawing;

namespace ZENSANIA.BPM.WinUI.Properties
{
    /// <summary>
    /// The designer's toolbar images: blank 16x16 placeholders.
    /// </summary>
    internal class WFResources
    {
        internal static Bitmap New { get { return Blank(); } }
        internal static Bitmap open { get { return Blank(); } }
        internal static Bitmap save { get { return Blank(); } }
        internal static Bitmap print { get { return Blank(); } }
        internal static Bitmap cut { get { return Blank(); } }
        internal static Bitmap copy { get { return Blank(); } }
        internal static Bitmap paste { get { return Blank(); } }
        internal static Bitmap zoomIn { get { return Blank(); } }
        internal static Bitmap zoomOut { get { return Blank(); } }
        internal static Bitmap expand { get { return Blank(); } }
        internal static Bitmap collapse { get { return Blank(); } }

        /// <summary>
        /// Nothing is cached, so each caller owns the bitmap it gets, and disposing one does not
        /// affect later reads.
        /// </summary>
        private static Bitmap Blank()
        {
            return new Bitmap(16, 16);
        }
    }
}
