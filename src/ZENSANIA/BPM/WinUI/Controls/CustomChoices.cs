using System.Runtime;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.ComponentModel;


namespace ZENSANIA.BPM.WinUI.Controls
{
    [Serializable]
    public class CustomChoices : ArrayList
    {

        /// <summary>
        /// Constructor for providing a list of custom choices.
        /// </summary>
        /// <param name="array">Choices to provide.</param>
        public CustomChoices(ArrayList array, bool IsSorted)
        {
            // Sort uses the default comparer, so all items must be mutually comparable or Sort
            // throws; mixing strings and numbers fails.
            AddRange(array);
            if (IsSorted)
                Sort();
        }

        /// <summary>
        /// Constructor for providing an unsorted list of custom choices.
        /// </summary>
        /// <param name="array">Choices to provide.</param>
        public CustomChoices(ArrayList array)
        {
            AddRange(array);
        }

        /// <summary>
        /// Constructor for providing a list of custom choices.
        /// </summary>
        /// <param name="array">Choices to provide.</param>
        public CustomChoices(string[] array, bool IsSorted)
        {
            AddRange(array);
            if (IsSorted)
                Sort();
        }

        /// <summary>
        /// Constructor for providing an unsorted list of custom choices.
        /// </summary>
        /// <param name="array">Choices to provide.</param>
        public CustomChoices(string[] array)
        {
            AddRange(array);
        }

        /// <summary>
        /// Constructor for providing a list of custom choices.
        /// </summary>
        /// <param name="array">Choices to provide.</param>
        public CustomChoices(int[] array, bool IsSorted)
        {
            AddRange(array);
            if (IsSorted)
                Sort();
        }

        /// <summary>
        /// Returns the list itself, not a copy; changes through Items change this instance.
        /// </summary>
        public ArrayList Items
        {
            get
            {
                return this;
            }
        }

        #region "  TypeConverter  "

        /// <summary>
        /// List converter. Used to provide the choices at design time.
        /// </summary>
        public class CustomChoicesTypeConverter : TypeConverter
        {
            /// <summary>
            /// Cached from the first property that carries the attribute; later calls never re-read
            /// it, so one converter instance keeps serving that first list even for a property with
            /// other choices.
            /// </summary>
            CustomChoicesAttributeList configChoices;
            /// <summary>
            /// True only once an attribute has been found and cached; a property without the
            /// attribute gets no drop-down.
            /// </summary>
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                bool returnValue;
                CustomChoicesAttributeList attrchoices;
                // Get the custom attribute attached to the member that references this converter.
                attrchoices = (CustomChoicesAttributeList)context.PropertyDescriptor.Attributes[typeof(CustomChoicesAttributeList)];
                // If not already retrieved, keep it.
                if (configChoices == null)
                {
                    if (attrchoices != null)
                    {
                        configChoices = attrchoices;
                        returnValue = true;
                    }
                    else
                        returnValue = false;
                }
                else
                    returnValue = true;
                return returnValue;
            }

            /// <summary>
            /// Mirrors the support check, so the choices are exclusive exactly when they are
            /// supported: values outside the list are not offered as standard values.
            /// </summary>
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                bool returnValue;
                CustomChoicesAttributeList attrchoices;
                // Get the custom attribute attached to the member that references this converter.
                attrchoices = (CustomChoicesAttributeList)context.PropertyDescriptor.Attributes[typeof(CustomChoicesAttributeList)];
                // If not already retrieved, keep it.
                if (configChoices == null)
                {
                    if (attrchoices != null)
                    {
                        configChoices = attrchoices;
                        returnValue = true;
                    }
                    else
                        returnValue = false;
                }
                else
                    returnValue = true;
                return returnValue;
            }

            /// <summary>
            /// Reads the cache filled by the two checks above, not the freshly fetched attribute;
            /// if neither check ran first, the base converter answers instead.
            /// </summary>
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Get the custom list attribute attached to the member that references this converter.
                CustomChoicesAttributeList attrchoices = (CustomChoicesAttributeList)context.PropertyDescriptor.Attributes[typeof(CustomChoicesAttributeList)];
                if (configChoices != null)
                    // Return a collection containing the values from the custom declaration.
                    return configChoices.Values;
                else
                    // Base class may pull values by other means.
                    return base.GetStandardValues(context);
            }
        }

        #endregion

        #region "  Attribute  "

        /// <summary>
        /// Declares the fixed values offered by CustomChoicesTypeConverter for the property it
        /// decorates.
        /// </summary>
        public class CustomChoicesAttributeList : Attribute
        {
            ArrayList items;
            public ArrayList Item
            {
                get
                {
                    return items;
                }
            }

            public TypeConverter.StandardValuesCollection Values
            {
                get
                {
                    // A new collection is built on each read, but it wraps the same list, so edits
                    // to Item show up in it.
                    return new TypeConverter.StandardValuesCollection(items);
                }
            }

            /// <summary>
            /// The strings are copied into a fresh list, so later changes to the caller's array do
            /// not alter the choices.
            /// </summary>
            public CustomChoicesAttributeList(string[] List)
            {
                items = new ArrayList();
                items.AddRange(List);
            }
        }

        #endregion
    }

}
