/*
 * Lets the user view and edit the permission entries of one object. LoadAcls fills the list from
 * the shared permission collection, filtered by object id, and keeps each ACL in its item's Tag.
 * The add button only changes the list, and those entries reach the shared collection only when
 * MergeItemsIntoAcls runs. The remove button deletes from both the list and the collection at
 * once. New entries take the id stored by the last LoadAcls call, so LoadAcls should run before
 * any adding.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using ZENSANIA.Explorer.WinUI;
using ZENSANIA.Explorer.Entities;
using Session;

namespace AclPrivilegeEditor
{
	internal partial class AclEditorControl : UserControl
	{
	  #region Fields (2) 

	    private IContainer components; 
	    /// <summary>
	    /// Object id from LoadAcls, written into each ACL the add button creates; empty until
	    /// LoadAcls runs.
	    /// </summary>
	    private string _guid;

	  #endregion Fields 

	  #region Instance Constructors (1) 

	    /// <summary>
	    /// Конструктор по умолчанию 
	    /// </summary>
	    public AclEditorControl()
	    {
	        InitializeComponent();
	        _guid = string.Empty;
	    }

	  #endregion Instance Constructors 

	  #region Instance Methods (5) 

	    /// <summary>
	    /// Заполняет ACL-ы адаптера прав.
	    /// </summary>
	    /// <param name="guid">Идентификатор объекта для которого необходимо отобразить привилегии.</param>
	    internal void LoadAcls(string guid)
	    {
	        IList<ACL> ecs;
	        ListViewItem li = null;
	        _guid = guid;

	        //Получаем только те ACL, которые относятся к id-объекту
	        var aclsDL = WorkflowDefinitionEditor.GetInstance()
	                                       .GetPermissions().Where(p => p.PObject == guid);
	        ecs = aclsDL.ToList();

	        aclControl.Items.Clear();
	        foreach (var ece in ecs)
	        {
	            string[] q = {ece.Privileger, ece.PType.ToString()};
	            // Image index is PType minus one, so PType 1 maps to image 0.
	            li = new ListViewItem(q, ece.PType - 1)
	                {
	                    Tag = ece
	                };
	            aclControl.Items.Add(li);
	        }
	    }

	    /// <summary>
	    /// Adds each listed ACL to the shared collection unless an entry with the same object and
	    /// privileger is already there, so loaded rows and repeated merges add nothing twice.
	    /// </summary>
	    internal void MergeItemsIntoAcls()
	    {
	        foreach (ListViewItem item in aclControl.Items)
	        {
	            var x = item.Tag as ACL;
	            var count = WorkflowDefinitionEditor.GetInstance()
                                                      .GetPermissions()
                                                      .Where(p => p.PObject == x.PObject &&
                                                                  p.Privileger == x.Privileger)
                                                      .Count();
	            if (count < 1)
	                WorkflowDefinitionEditor.GetInstance().GetPermissions().Add(item.Tag as ACL);
	        }
	    }

	    private void addBt1_Click(object sender, EventArgs e)
	    {
	        var privilegerSelector = new PrivilegersSelector();
	        if (privilegerSelector.ShowDialog(this) == DialogResult.OK)
	        {
	            SelectedPrivileger[] result = privilegerSelector.SelectedPrivilegers;
	            for (int i = 0; i < result.Length; i++)
	            {
	                bool flag = false;
	                // A duplicate is found by item text, which is the privileger name in the first
	                // column, so a name already listed is skipped whatever its type.
	                foreach (ListViewItem item in aclControl.Items)
	                    if (item.Text == result[i].Name)
	                    {
	                        flag = true;
	                        break;
	                    }
	                if (!flag)
	                {
	                    var q = new string[2];
	                    q[0] = result[i].Name;
	                    // The second column holds the numeric type, as LoadAcls shows it.
	                    q[1] = ((int) result[i].Type).ToString();
	                    ListViewItem item = new ListViewItem(q, (int) result[i].Type - 1);
	                    var acl = new ACL();
	                    acl.PObject = _guid;
	                    acl.Privileger = result[i].Name;
	                    acl.PType = (int) result[i].Type;
	                    aclControl.Items.Add(item);
	                    // New entries always get PValue 1.
	                    acl.PValue = 1;
	                    item.Tag = acl;
	                }
	            }
	        }
	        privilegerSelector.Dispose();
	    }

	    private void removeBt_Click(object sender, EventArgs e)
	    {
	        foreach (ListViewItem item in aclControl.SelectedItems)
	        {
	            ACL acl = item.Tag as ACL;
	            // Entries only added locally and not yet merged are not in the collection, so just
	            // the list item is removed.
	            if (WorkflowDefinitionEditor.GetInstance().GetPermissions().Contains(acl))
	                WorkflowDefinitionEditor.GetInstance().GetPermissions().Remove(acl);
	            item.Remove();
	        }
	    }

	    private void aclControl_SelectedIndexChanged(object sender, EventArgs e)
	    {
	        // Enabled only while a row is selected; MultiSelect is off, so at most one row is
	        // removed per click.
	        removePrivilegerBt.Enabled = aclControl.SelectedItems.Count > 0;
	    }

	  #endregion Instance Methods 
	}

}
