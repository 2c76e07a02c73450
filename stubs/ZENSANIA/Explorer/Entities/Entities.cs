// Stands in for the platform's explorer entities (accounts, roles, access rights, modules, reports),
// kept in the XML row store.
using System.Xml.Serialization;
using ZENSANIA.Data.ORM;

namespace ZENSANIA.Explorer.Entities
{
    public class Account : DataEntity<Account>, IAccount
    {
        [Key]
        public string LoginID { get; set; }
        public string Name { get; set; }
        /// <summary>Comma-separated role names.</summary>
        public string Roles { get; set; }
    }

    public class Role : DataEntity<Role>
    {
        [Key]
        public string Name { get; set; }
        public string Caption { get; set; }
    }

    /// <summary>One access right: Privileger (a role Name when PType is 1, an account LoginID when 2) on PObject.</summary>
    public class ACL : DataEntity<ACL>
    {
        [Key]
        public string PObject { get; set; }
        [Key]
        public string Privileger { get; set; }
        public int PType { get; set; }
        public int PValue { get; set; }
    }

    public class Module : DataEntity<Module>
    {
        [Key]
        public string Guid { get; set; }
        public string Name { get; set; }
        /// <summary>The type's full name.</summary>
        public string Type { get; set; }
        /// <summary>The assembly's name.</summary>
        public string Assembly { get; set; }
    }

    public class Report : DataEntity<Report>
    {
        [Key]
        public string Name { get; set; }
        public string Caption { get; set; }
    }
}
