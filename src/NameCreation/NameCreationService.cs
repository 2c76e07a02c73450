#define TRACE

namespace NameCreation
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.ComponentModel.Design.Serialization;
    using System.Diagnostics;

    /// <summary>
    /// Provides a custom INameCreationService that provides the services an IDesignerHost needs with no Visual
    /// Studio dependencies
    /// </summary>
    internal class NameCreationService : INameCreationService
    {
        DesignSurface designSurface;

        /// <summary>
        /// The constructor.
        /// </summary>
        public NameCreationService()
        {
        }

        /// <summary>
        /// This constructor keeps the design surface whose designer host is used to validate names.
        /// </summary>
        public NameCreationService(DesignSurface surface)
        {

            designSurface = surface;
        }

        #region INameCreationService implementation

        public string CreateName(IContainer container, Type dataType)
        {
            // Check to see if we have a container, and if not, fall back to the first name.
            if (container != null)
            {
                // We're going to walk all the components with the same base name  
                // and find the ones with the lowest and the highest number.
                //
                ComponentCollection components = container.Components;
                int count = 0;
                int lowest = int.MaxValue;
                int highest = int.MinValue;

                for (int i = 0; i < components.Count; i++)
                {
                    Component component = components[i] as Component;

                    // Only an exact type match counts, so instances of derived types never affect
                    // the numbering of their base type.
                    if (component != null && component.GetType() == dataType)
                    {
                        // Each component in the container is expected to be sited, because Site is
                        // dereferenced without a check.
                        string siteName = component.Site.Name;

                        if (siteName.StartsWith(dataType.Name))
                        {
                            try
                            {
                                // The part after the type name must parse as an int. Names such as
                                // "Button" (empty suffix) or "ButtonA" throw here, are traced, and
                                // take no part in count, lowest or highest.
                                int number = int.Parse(siteName.Substring(dataType.Name.Length));
                                count = count + 1;
                                if (number < lowest)
                                {
                                    lowest = number;
                                }
                                if (number > highest)
                                {
                                    highest = number;
                                }
                            }
                            catch (Exception ex)
                            {
                                Trace.WriteLine(ex.ToString());
                            }
                        }
                    }
                }

                // Now we've found all numbered components of the type.  If we found at least one,
                // the new name is the component's type name followed by one less than our lowest
                // number, or, when that is not above zero, one more than our highest number.
                if (count == 0)
                {
                    return dataType.Name + "1";
                }
                // Only the gap just below the lowest number is reused. For example, Button3 and
                // Button4 give Button2, while Button1 and Button3 give Button4, because gaps
                // between numbers are never searched.
                if (lowest > 1)
                {
                    int previous = lowest - 1;
                    return dataType.Name + previous;
                }
                else
                {
                    int next = highest + 1;
                    return dataType.Name + next;
                }
            }
            // Without a container, no existing names can be checked, so numbering starts at 1.
            return dataType.Name + "1";
        }

        public bool IsValidName(string name)
        {
            bool isValid = true;

            IDesignerHost host;

            // This needs the constructor that takes a surface. With the parameterless one,
            // designSurface stays null.
            host = (IDesignerHost)designSurface.GetService(typeof(IDesignerHost));
            if (host == null || host.Container == null)
            {
                throw new Exception("DesignTimeNameService::IsValidName called without an IDesignerHost.");
            }
            if (name == null)
            {
                return false;
            }
            if (name.Length == 0)
            {
                return false;
            }

            // With no components on the surface, any non-empty name is accepted.
            if (host.Container.Components == null || host.Container.Components.Count <= 0)
            {
                return true;
            }

            foreach (IComponent component in host.Container.Components)
            {
                // The comparison is case-sensitive, so "button1" does not clash with "Button1".
                if (string.Compare(name, component.Site.Name) == 0)
                {
                    return false;
                }
            }
            return isValid;
        }

        public void ValidateName(string name)
        {
            // IsValidName returns false for null, empty or duplicate names, and this turns that
            // into an ArgumentException. An unavailable designer host still surfaces as the
            // exception thrown by IsValidName.
            if (!IsValidName(name))
            {
                throw new ArgumentException("Name '" + name + "' is not valid");
            }
        }

        #endregion
    }
}
