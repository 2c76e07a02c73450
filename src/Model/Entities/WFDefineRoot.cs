/*
 * Adds a definition's states and permissions; both lists start empty and are left out of XML
 * serialization.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using ZENSANIA.Explorer.Entities;

namespace ZENSANIA.BPM.Entities
{
    /// <summary>
    /// 流程定义及其状态和权限；保存时只存 WFDefine 的列（变量定义是其中一列），其余由服务分别保存。
    /// </summary>
    public class WFDefineRoot : WFDefine
    {
        [XmlIgnore]
        public List<WFState> States { get; set; } = new List<WFState>();

        [XmlIgnore]
        public List<ACL> Permissions { get; set; } = new List<ACL>();
    }
}
