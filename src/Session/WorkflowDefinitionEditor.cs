namespace Session
{
    using SessionAccess;
    using WorkflowDesigner;
    using ZENSANIA.BPM.Activities;
    using ZENSANIA.BPM.BLL;
    using ZENSANIA.BPM.Entities;
    using ZENSANIA.BPM.WinUI.Controls;
    using ZENSANIA.Explorer.Entities;
    using ZENSANIA.Serialization;
    using ZENSANIA.Services;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Workflow.ComponentModel;

    internal class WorkflowDefinitionEditor
    {
        private static WorkflowDefinitionEditor _instance;

        // Methods
        public ISite GetSite()
        {
            return GetDesignSite();
        }

        private static readonly object lockHelper = new object();
        private WFDefine Define { get; set; }

        private VariableDefine vds;
        private List<WFState> states;
        private List<ACL> permissions;

        public static WorkflowDefinitionEditor GetInstance()
        {
            // Double-checked lock, so only one instance is created even when first called from
            // several threads.
            if (_instance == null)
            {
                lock (lockHelper)
                {
                    if (_instance == null)
                        _instance = new WorkflowDefinitionEditor();
                }
            }

            return _instance;
        }

        private DesignSite designSite;
        private Activity _activity;
        private PropertyGridEx grid;

        public DesignSite GetDesignSite()
        {
            return designSite;
        }

        public void SetDesignSite(DesignSite value)
        {
            designSite = value;
            // The grid returned by the site is cast, so it must be a PropertyGridEx or the cast
            // throws.
            if (value != null)
                SetPropertyGrid(designSite.GetPropertyGrid());
        }

        public Activity GetActivity()
        {
            return _activity;
        }

        public void SetActivity(Activity value)
        {
            _activity = value;
        }

        public PropertyGridEx GetPropertyGrid()
        {
            return grid;
        }

        public void SetPropertyGrid(PropertyGridEx value)
        {
            grid = value;
        }

        public WFDefine Definition
        {
            get
            {
                return Define;
            }

            // Setting a non-null definition reloads states, permissions and variables from the
            // workflow service. Setting null leaves the loaded lists as they were.
            set
            {
                Define = value;
                if (value != null)
                    RetriveWFDefine();
            }
        }

        public VariableDefine GetVariableDefine()
        {
            return vds;
        }

        public List<WFState> GetStates()
        {
            return states;
        }

        public List<ACL> GetPermissions()
        {
            return permissions;
        }

        private void RetriveWFDefine()
        {
            var service = ServiceContainer.GetService<IWorkflowService>();

            // FlowID must be a GUID string, or the Guid constructor throws. When the service
            // returns null, the definition starts with no states, permissions or variables.
            var root = service.GetWFDefineRoot(new Guid(Definition.FlowID));
            if (root != null)
            {
                states = root.States;
                permissions = root.Permissions;
                vds = SerializeHelper.DeserializeXml<VariableDefine>(root.Variables);
            }
            else
            {
                states = new List<WFState>();
                permissions = new List<ACL>();
                vds = new VariableDefine();
            }
        }

        /// <summary>
        /// Matches by activity name only. When there is no match, a state with a fresh ID, the
        /// activity's name and the definition's FlowID is added, so a second call finds it.
        /// </summary>
        internal WFState FindStateForActivity(Activity ac)
        {
            var activity = ac;

            WFState state = GetStates().Where(a => a.Name == activity.Name).FirstOrDefault();

            if (state == null)
            {
                state = new WFState { FlowID = Definition.FlowID, ID = Guid.NewGuid().ToString(), Name = activity.Name };
                GetStates().Add(state);
            }

            return state;
        }

        /// <summary>
        /// Removes states whose names are no longer state activity names, and each later state whose
        /// name an earlier one already has, together with the ACL entries whose PObject matches the
        /// removed state's ID, then adds a state for each name that has none. Removal runs first so
        /// the ACL lookup still sees the IDs of the states being dropped.
        /// </summary>
        internal void SyncStatesAndPermissions()
        {
            var keepIDs = Validation.AdvUtil.GetStateActivityNames();

            // ToList takes a snapshot so states can be removed inside the loop without changing
            // the sequence being enumerated.
            var removed = states.Where((a, i) => !keepIDs.Contains(a.Name) || states.Take(i).Any(b => b.Name == a.Name)).ToList();

            foreach (var item in removed)
            {
                states.Remove(item);

                var acls = permissions.Where(a => a.PObject == item.ID).ToList();
                foreach (var acl in acls)
                    permissions.Remove(acl);
            }

            foreach (var name in keepIDs)
            {
                if (states.Where(a => a.Name == name).Count() <= 0)
                {
                    var state = new WFState { FlowID = Definition.FlowID, ID = Guid.NewGuid().ToString(), Name = name };

                    states.Add(state);
                }
            }
        }

        /// <summary>
        /// A new workflow works on a fresh definition: new FlowID, created by the current login,
        /// enabled, unpublished, with no states, permissions or variables.
        /// </summary>
        internal void NewDefinition()
        {
            Define = new WFDefine { FlowID = Guid.NewGuid().ToString(), Creator = SessionAccessor.Account.LoginID, FCTime = DateTime.Now, LMTime = DateTime.Now, PublishTime = DateTime.Now, StartTime = DateTime.Today, EndTime = DateTime.Today.AddYears(1) };
            states = new List<WFState>();
            permissions = new List<ACL>();
            vds = new VariableDefine();
        }

        /// <summary>
        /// The definition to save: the designer is flushed, the states and permissions are synced
        /// with the canvas, and its markup, rules and layout, the root's initial and completed
        /// states, and the states, permissions and variables are copied into a WFDefineRoot. Null
        /// without a definition or a design site.
        /// </summary>
        public WFDefineRoot GetDefinitionRoot()
        {
            if (Define == null || designSite == null)
                return null;
            designSite.ReloadFromLoader();
            SyncStatesAndPermissions();
            Define.Xoml = designSite.GetSourceText();
            Define.Rules = designSite.GetResourceFile();
            Define.Layout = designSite.GetResourceName();
            var machine = _activity as System.Workflow.Activities.StateMachineWorkflowActivity;
            if (machine != null)
            {
                Define.InitialState = machine.InitialStateName;
                Define.CompletedState = machine.CompletedStateName;
            }
            var root = new WFDefineRoot();
            foreach (var p in typeof(WFDefine).GetProperties())
                if (p.CanRead && p.GetSetMethod() != null && p.GetIndexParameters().Length == 0)
                    p.SetValue(root, p.GetValue(Define, null), null);
            root.States = states;
            root.Permissions = permissions;
            root.Variables = SerializeHelper.SerializeXml<VariableDefine>(vds);
            return root;
        }
    }
}
