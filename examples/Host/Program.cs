using System;
using System.Drawing;
using System.Windows.Forms;
using ZENSANIA.BPM.BLL;
using ZENSANIA.BPM.WinUI;
using ZENSANIA.Explorer.Entities;
using ZENSANIA.Services;
using ZENSANIA.Workflow;

namespace BpmHost
{
    /// <summary>
    /// 宿主：BpmHost.exe [--user LOGIN] MODULE
    /// 以账户登录，注册工作流服务与运行时，在壳窗体中启动一个模块。
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            string login = "admin", name = null;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--user" && i + 1 < args.Length) login = args[++i];
                else name = args[i];
            }
            // The four modules live in the add-in, the example business form here.
            Type type = name == null ? null
                : typeof(WFToDoList).Assembly.GetType("ZENSANIA.BPM.WinUI." + name) ?? typeof(Program).Assembly.GetType("BpmHost." + name);
            if (type == null || !typeof(Control).IsAssignableFrom(type))
            {
                Console.Error.WriteLine("用法: BpmHost.exe [--user LOGIN] WFDefineList|WFToDoList|WFDoList|WFMyApplyList|ExpenseForm");
                return 1;
            }
            Account account = new Account { LoginID = login };
            account.Read();
            if (!account.Exists)
            {
                Console.Error.WriteLine("账户不存在: " + login);
                return 2;
            }

            System.Windows.Forms.Application.EnableVisualStyles();
            // An error in a module's handler (such as a WPF-only path under Mono) is shown, not fatal.
            System.Windows.Forms.Application.ThreadException += (s, e) => MessageBox.Show(e.Exception.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            Form shell = Start(type, account);
            System.Windows.Forms.Application.Run(shell);
            return 0;
        }

        /// <summary>
        /// Sets the application for the account, registers the services, docks the module in a new
        /// shell and starts it once the shell is shown; the shell closes when the module is closed.
        /// </summary>
        public static Form Start(Type moduleType, Account account)
        {
            Form shell = new Form();
            shell.Text = string.Format("BPM - {0} - {1}", moduleType.Name, account.Name);
            shell.ClientSize = new Size(1000, 640);
            shell.StartPosition = FormStartPosition.CenterScreen;
            ZENSANIA.Application.Instance = new ZENSANIA.Application(shell, new ZENSANIA.Sessions.Session(account));
            ServiceContainer.AddService<IWorkflowService>(new WorkflowService());
            // WorkflowRuntime's doc comment registers it with the application's parameters; here
            // the business forms find it in the service container.
            ServiceContainer.AddService<IWorkflowRuntime>(new WorkflowRuntime());

            Control module = (Control)Activator.CreateInstance(moduleType);
            module.Dock = DockStyle.Fill;
            shell.Controls.Add(module);
            ZENSANIA.Application.Instance.Module = module;
            shell.ControlRemoved += (s, e) => { if (e.Control == module) shell.BeginInvoke(new MethodInvoker(shell.Close)); };
            // The [ModuleStart] method (or IAddIn.Start) runs as the add-in start does it.
            shell.Shown += (s, e) => Windowing.WorkflowHelper.StartAddIn(module);
            return shell;
        }
    }
}
