// Stands in for the platform's privileger picker: a dialog listing the store's roles and accounts;
// several may be picked.
using System.Linq;
using ZENSANIA.Data.Linq;
using ZENSANIA.Explorer.Entities;

namespace ZENSANIA.Explorer.WinUI
{
    public enum PrivilegerType
    {
        Role = 1,
        Account = 2
    }

    /// <summary>A picked role (Name is the role's Name) or account (Name is its LoginID).</summary>
    public class SelectedPrivileger
    {
        public string Name { get; set; }
        public PrivilegerType Type { get; set; }
    }

    public class PrivilegersSelector : PickerDialog
    {
        public PrivilegersSelector()
        {
            list.Columns.Add("名称", 140);
            list.Columns.Add("说明", 160);
            list.Columns.Add("类型", 60);
            Text = "选择角色或账户";
            foreach (Role role in new DataEntityQuery<Role>().OrderBy(r => r.Name))
                AddRow(new SelectedPrivileger { Name = role.Name, Type = PrivilegerType.Role }, role.Name, role.Caption ?? string.Empty, "角色");
            foreach (Account account in new DataEntityQuery<Account>().OrderBy(a => a.LoginID))
                AddRow(new SelectedPrivileger { Name = account.LoginID, Type = PrivilegerType.Account }, account.LoginID, account.Name ?? string.Empty, "账户");
        }

        /// <summary>The rows selected in the list.</summary>
        public SelectedPrivileger[] SelectedPrivilegers
        {
            get { return Picked<SelectedPrivileger>(); }
        }
    }
}
