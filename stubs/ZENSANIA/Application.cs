// Stands in for the platform's application object: the shell, the session, the module shown in
// the shell and closing it.
using System;
using System.Windows.Forms;
using ZENSANIA.Modularization;
using ZENSANIA.Sessions;

namespace ZENSANIA
{
    public class Application : ZENSANIA.Windows.IApplication, ZENSANIA.Modularization.IApplication
    {
        public Application(Form shell, ISession session)
        {
            Shell = shell;
            Session = session;
        }

        /// <summary>The running application; the host sets it.</summary>
        public static Application Instance { get; set; }

        public Form Shell { get; private set; }

        public ISession Session { get; private set; }

        public ZENSANIA.Context.IContext Context { get; set; }

        /// <summary>The module shown in the shell; the host sets it.</summary>
        public object Module { get; set; }

        /// <summary>Raised for an add-in that is about to close.</summary>
        public event AddInEventHandler AddInClosing;

        /// <summary>Raises AddInClosing for Module, then removes it from the shell and disposes it if it is a control.</summary>
        public void CloseModule()
        {
            object module = Module;
            if (module == null)
                return;
            AddInEventHandler handler = AddInClosing;
            if (handler != null)
                handler(this, new AddInEventArgs(module));
            Control control = module as Control;
            if (control != null)
            {
                if (control.Parent != null)
                    control.Parent.Controls.Remove(control);
                control.Dispose();
            }
            Module = null;
        }
    }
}
