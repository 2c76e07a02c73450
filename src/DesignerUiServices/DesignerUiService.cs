/*
 * Answers every IExtendedUIService request inertly: each member either does nothing or returns
 * null, false or DialogResult.None, and none keeps state, so call order has no effect.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DesignerUiServices
{
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Resources;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    using System.Workflow.Activities;
    using System.Workflow.Activities.Rules;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Compiler;
    using System.Workflow.ComponentModel.Design;
    using System.Workflow.ComponentModel.Serialization;

    /// <summary>
    /// Members are explicit interface implementations, so callers must go through an
    /// IExtendedUIService reference to reach them.
    /// </summary>
    internal class DesignerUiService : IExtendedUIService
    {
        /// <summary>
        /// NoInlining, repeated on every member, stops the JIT from inlining these methods into
        /// their callers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IExtendedUIService.AddAssemblyReference(System.Reflection.AssemblyName c)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void IExtendedUIService.AddDesignerActions(DesignerAction[] c)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        System.Windows.Forms.DialogResult IExtendedUIService.AddWebReference(out Uri c, out Type e)
        {
            // C# requires both out parameters to be assigned before returning, so each is set to
            // null.
            c = null;
            e = null;
            // None tells the caller that no dialog ran, as opposed to OK or Cancel.
            return System.Windows.Forms.DialogResult.None;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        Type IExtendedUIService.GetProxyClassForUrl(Uri c)
        {
            // Null means no proxy type is reported for any URL, including a null one.
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        ITypeDescriptorContext IExtendedUIService.GetSelectedPropertyContext()
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        Uri IExtendedUIService.GetUrlForProxyClass(Type c)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        Dictionary<string, Type> IExtendedUIService.GetXsdProjectItemsInfo()
        {
            return null;
        }

        /// <summary>
        /// False reports the navigation as not done, whatever property name is passed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        bool IExtendedUIService.NavigateToProperty(string c)
        {
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void IExtendedUIService.RemoveDesignerActions()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void IExtendedUIService.ShowToolsOptions()
        {
        }
    }
}
