using System;
using System.Collections;

namespace ZENSANIA.BPM.WinUI.Controls
{
    /// <summary>
    /// One group of custom properties; CustomPropertyCollectionSet holds these groups.
    /// </summary>
    [Serializable]
    public class CustomPropertyCollection : CollectionBase
    {
    }
}
