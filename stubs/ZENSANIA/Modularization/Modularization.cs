// Stands in for the platform's modularization API: module and add-in markers, the add-in
// interface, the application's session side and the add-in closing event.
using System;
using ZENSANIA.Sessions;

namespace ZENSANIA.Modularization
{
    /// <summary>Marks a class as a module the shell can show (nothing here reads its values).</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class ModuleAttribute : Attribute
    {
        public ModuleAttribute(string guid, string name, string description)
        {
        }
    }

    /// <summary>Marks the parameterless method that starts a module.</summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public sealed class ModuleStartAttribute : Attribute
    {
    }

    /// <summary>Marks the parameterless method that starts an add-in.</summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public sealed class AddInStartAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class AddInAttribute : Attribute
    {
        public string Description { get; set; }
    }

    public interface IAddIn
    {
        /// <summary>Starts the add-in; the host passes the shell form, the client and the session.</summary>
        void Start(object[] args);

        string Description { get; }
    }

    /// <summary>The application as modules see it.</summary>
    public interface IApplication
    {
        ISession Session { get; }
    }

    public delegate void AddInEventHandler(object sender, AddInEventArgs e);

    public class AddInEventArgs : EventArgs
    {
        public AddInEventArgs(object addIn)
        {
            AddIn = addIn;
        }

        public object AddIn { get; private set; }
    }
}
