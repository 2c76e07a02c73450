/*
 * Holds CustomPropertyCollection objects in a CollectionBase and exposes typed add, index and
 * array-copy operations. Each operation goes through CollectionBase's List view, so its validation
 * and change hooks apply, while small static helpers perform the casts.
 */
using ZENSANIA.BPM.WinUI.Controls;
using System;
using System.Collections;
using System.Runtime.CompilerServices;

namespace ZENSANIA.BPM.WinUI.Controls
{
    public partial class CustomPropertyCollectionSet : CollectionBase
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int Add(CustomPropertyCollection value)
        {
            return List.Add(value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int Add()
        {
            CustomPropertyCollection value = new CustomPropertyCollection();
            // Appends a new, empty CustomPropertyCollection and returns the index it landed at,
            // for example 0 on an empty set.
            return AddToList(List, value);
        }

        public virtual CustomPropertyCollection this[int index]
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Casts the stored item back to CustomPropertyCollection. An index outside 0 to
                // Count-1 throws ArgumentOutOfRangeException.
                return (CustomPropertyCollection)((IList)GetList(this))[index];
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                List[index] = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual object ToArray()
        {
            ArrayList arrayList = new ArrayList();
            arrayList.AddRange(List);
            // Returns a CustomPropertyCollection[] typed as object, so callers must cast it. An
            // empty set yields a zero-length array.
            return ToTypedArray(arrayList, typeof(CustomPropertyCollection));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CustomPropertyCollectionSet()
        {
            l3k9hHRoDrDJ1VdfOLF(this);
        }

        // The protector's hook: nothing to do here.
        internal static void l3k9hHRoDrDJ1VdfOLF(object o)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int AddToList(object list, object value)
        {
            return ((IList)list).Add(value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetList(object set)
        {
            return ((CustomPropertyCollectionSet)set).List;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ToTypedArray(object list, Type type)
        {
            return ((ArrayList)list).ToArray(type);
        }
    }
}
