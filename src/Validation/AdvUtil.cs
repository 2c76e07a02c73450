/*
 * Provides helpers over the workflow activity tree open in the editor and over its designer host.
 * The name lookups and name lists start from the root activity returned by
 * WorkflowDefinitionEditor.GetInstance().GetActivity(), cast to CompositeActivity, and recurse
 * depth-first through nested composites. GetActivityDesigner reaches a designer through the
 * activity's site. InvokeActivityDesignerMethods uses it for each activity component to call a
 * non-public ActivityDesigner method by reflection. The uniqueness check rebuilds the whole name
 * list on every call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.Design;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel;
using System.Reflection;
using Session;
using System.Workflow.Activities;

namespace Validation
{
    internal class AdvUtil
    {
        /// <summary>
        /// A null provider or a missing host does nothing; components that are not activities, or
        /// that have no designer, are skipped.
        /// </summary>
        internal static void InvokeActivityDesignerMethods(IServiceProvider serviceProvider)
        {
            IDesignerHost designerHost = null;
            if (serviceProvider != null)
                designerHost = serviceProvider.GetService(typeof(IDesignerHost)) as IDesignerHost;
            if (designerHost != null)
            {
                foreach (object obj in designerHost.Container.Components)
                {
                    Activity comp = obj as Activity;
                    if (comp != null)
                    {
                        var designer = GetActivityDesigner(comp);
                        if (designer != null)
                        {
                            var tp = typeof(ActivityDesigner);
                            // The parameterless non-public instance method is looked up on the
                            // base ActivityDesigner type, so it applies to derived designers too;
                            // if the lookup returns null, nothing is invoked.
                            var mi = tp.GetMethod("UpdateHeaderStringFormat",
                                BindingFlags.Instance | BindingFlags.NonPublic, null, new Type[] { }, null);
                            if (mi != null)
                                mi.Invoke(designer, new object[] { });
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns null when the activity is null, has no site, or its host has no ActivityDesigner
        /// for it.
        /// </summary>
        internal static ActivityDesigner GetActivityDesigner(Activity atvt)
        {
            IDesignerHost designerHost = null;
            if (atvt != null && atvt.Site != null)
                designerHost = atvt.Site.GetService(typeof(IDesignerHost)) as IDesignerHost;
            if (designerHost != null && atvt.Site != null)
                return designerHost.GetDesigner(atvt) as ActivityDesigner;

            return null;
        }

        internal static Activity FindActivityByName(string name)
        {
            return Check((WorkflowDefinitionEditor.GetInstance().GetActivity() as CompositeActivity), name);
        }

        /// <summary>
        /// Searches depth-first in pre-order, testing each child's own name before its descendants,
        /// so the first match in tree order wins and the root itself is never compared; returns
        /// null when nothing matches.
        /// </summary>
        private static Activity Check(CompositeActivity comp, string name)
        {
            foreach (Activity atvt in comp.Activities)
            {
                if (atvt.Name == name)
                    return atvt;
                if (atvt is CompositeActivity)
                {
                    var at = Check(atvt as CompositeActivity, name);
                    if (at != null)
                        return at;
                }
            }
            return null;
        }

        internal static List<string> GetStateActivityNames()
        {
            List<string> names = new List<string>();

            FillStateNames(names, WorkflowDefinitionEditor.GetInstance().GetActivity() as CompositeActivity);
            return names;
        }

        /// <summary>
        /// Recurses into every composite, so states nested at any depth are collected in tree
        /// order.
        /// </summary>
        private static void FillStateNames(List<string> names, CompositeActivity comp)
        {
            foreach (Activity atvt in comp.Activities)
            {
                if (atvt is StateActivity)
                    names.Add(atvt.Name);
                if (atvt is CompositeActivity)
                    FillStateNames(names, atvt as CompositeActivity);
            }
        }

        internal static List<string> GetAllActivityNames()
        {
            List<string> names = new List<string>();

            FillActivityNames(names, WorkflowDefinitionEditor.GetInstance().GetActivity() as CompositeActivity);
            return names;
        }

        /// <summary>
        /// Adds the name of every descendant but not the root's own name.
        /// </summary>
        private static void FillActivityNames(List<string> names, CompositeActivity comp)
        {
            foreach (Activity atvt in comp.Activities)
            {
                names.Add(atvt.Name);
                if (atvt is CompositeActivity)
                    FillActivityNames(names, atvt as CompositeActivity);
            }
        }

        /// <summary>
        /// Uses List.Contains with default string equality, so the check is case-sensitive:
        /// "state1" is unique even if "State1" exists.
        /// </summary>
        internal static bool IsActivityNameUnique(string name)
        {
            List<string> names = GetAllActivityNames();
            return !names.Contains(name);
        }
    }
}
