using System.Collections.Generic;
using System.Xml.Serialization;
using ZENSANIA.Explorer.Entities;

namespace ZENSANIA.BPM.Entities
{
    /// <summary>
    /// 流程定义及其状态、权限和变量；保存时只存 WFDefine 的列，其余由服务分别保存。
    /// </summary>
    public class WFDefineRoot : WFDefine
    {
        public WFDefineRoot()
        {
            States = new List<WFState>();
            Permissions = new List<ACL>();
        }

        [XmlIgnore]
        public List<WFState> States { get; set; }

        [XmlIgnore]
        public List<ACL> Permissions { get; set; }

        /// <summary>
        /// 变量定义（VariableDefine 的 XML）。
        /// </summary>
        [XmlIgnore]
        public string Variables { get; set; }
    }
}
