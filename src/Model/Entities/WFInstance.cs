/*
 * Instance row moved through states by the workflow service. State is compared as plain text with
 * state names in the markup and in WFState rows. Handlers starts empty, so appending the first
 * handler yields just that login. DataType and Data together rebuild the business object. The
 * XmlIgnore fields are filled only by the done-list query.
 */
using System;
using System.Xml.Serialization;
using ZENSANIA.Data.ORM;

namespace ZENSANIA.BPM.Entities
{
    /// <summary>
    /// 流程实例。
    /// </summary>
    public class WFInstance : DataEntity<WFInstance>
    {
        [Key]
        public string ID { get; set; }
        public string FlowID { get; set; }
        public string FlowName { get; set; }
        public string InstanceName { get; set; }
        /// <summary>当前状态名（StateActivity 的名称）。</summary>
        public string State { get; set; }
        public string StateCaption { get; set; }
        /// <summary>在当前状态已处理过的登录名，逗号分隔。</summary>
        public string Handlers { get; set; } = string.Empty;
        public string Creator { get; set; }
        public DateTime CreateTime { get; set; }
        public DateTime TimeFrom { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime? ActEndTime { get; set; }
        public DateTime? LastDealTime { get; set; }
        public string UrgeLevelHtml { get; set; }
        /// <summary>
        /// Set when the instance reaches its definition's completed state, together with
        /// ActEndTime.
        /// </summary>
        public bool IsComplete { get; set; }
        /// <summary>业务数据的类型（程序集限定名）。</summary>
        public string DataType { get; set; }
        /// <summary>业务数据（XML）。</summary>
        public string Data { get; set; }
        /// <summary>查询已办时填入该登录名最后一次处理的时间、意见和处理记录编号，不保存。</summary>
        [XmlIgnore]
        public DateTime? ProcessTime { get; set; }
        [XmlIgnore]
        public string Instruction { get; set; }
        [XmlIgnore]
        public string ProcessID { get; set; }
    }
}
