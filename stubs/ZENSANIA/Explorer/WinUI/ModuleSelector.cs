// Stands in for the platform's module picker: a dialog listing the stored Module rows.
using System;
using System.Drawing;
using System.Linq;
using ZENSANIA.Data.Linq;
using ZENSANIA.Explorer.Entities;
using ZENSANIA.Objects;
using ZENSANIA.Workflow;

namespace ZENSANIA.Explorer.WinUI
{
    public class ModuleSelector : PickerDialog
    {
        public ModuleSelector()
        {
            list.Columns.Add("模块名称", 140);
            list.Columns.Add("类型", 200);
            list.Columns.Add("程序集", 120);
            ClientSize = new Size(484, 361);
            Text = "选择模块";
        }

        /// <summary>Whether several modules may be picked.</summary>
        public bool MultiSelect
        {
            get { return list.MultiSelect; }
            set { list.MultiSelect = value; }
        }

        /// <summary>The kinds of module the caller asks for (kept for the caller; the store holds no kind).</summary>
        public int SelectMask { get; set; }

        /// <summary>When true only modules whose type carries WorkflowAddInAttribute are listed.</summary>
        public bool WfAddIn { get; set; }

        /// <summary>The picked rows.</summary>
        public Module[] Modules
        {
            get { return Picked<Module>(); }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            list.Items.Clear();
            foreach (Module module in new DataEntityQuery<Module>().OrderBy(m => m.Name))
            {
                if (WfAddIn && !IsWorkflowAddIn(module))
                    continue;
                AddRow(module, module.Name, module.Type, module.Assembly);
            }
        }

        private static bool IsWorkflowAddIn(Module module)
        {
            Type type = ClassProvider.GetType(module.Assembly, module.Type);
            return type != null && Attribute.IsDefined(type, typeof(WorkflowAddInAttribute));
        }
    }
}
