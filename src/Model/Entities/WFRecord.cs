/*
 * One row per handling of an instance, written before the instance moves. The done list takes each
 * login's latest row per instance by DealTime.
 */
using System;
using ZENSANIA.Data.ORM;

namespace ZENSANIA.BPM.Entities
{
    /// <summary>
    /// 流程实例的一次处理记录。
    /// </summary>
    public class WFRecord : DataEntity<WFRecord>
    {
        [Key]
        public string ID { get; set; }
        public string InstanceID { get; set; }
        public string LoginID { get; set; }
        public DateTime DealTime { get; set; }
        /// <summary>处理时实例所在的状态。</summary>
        public string State { get; set; }
        public string Action { get; set; }
        public string Comment { get; set; }
    }
}
