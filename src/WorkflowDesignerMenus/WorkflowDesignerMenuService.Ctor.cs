/*
 * Builds the menu command service for a designer host, keeping the service provider it was given.
 */
using System;
using System.ComponentModel.Design;

namespace WorkflowDesignerMenus
{
    partial class WorkflowDesignerMenuService
    {
        private IServiceProvider serviceProvider;

        public WorkflowDesignerMenuService(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
            this.serviceProvider = serviceProvider;
        }
    }
}
