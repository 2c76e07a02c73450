using System;
using System.ComponentModel.Design;

namespace WorkflowDesignerMenus
{
    partial class WorkflowDesignerMenuService
    {
        private IServiceProvider aNyafs3QwT;

        public WorkflowDesignerMenuService(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
            aNyafs3QwT = serviceProvider;
        }
    }
}
