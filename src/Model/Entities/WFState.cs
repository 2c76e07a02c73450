using ZENSANIA.Data.ORM;

namespace ZENSANIA.BPM.Entities
{
    /// <summary>
    /// 流程状态；其处理权限是 PObject 为本 ID 的 ACL。
    /// </summary>
    public class WFState : DataEntity<WFState>
    {
        [Key]
        public string ID { get; set; }
        public string FlowID { get; set; }
        public string Name { get; set; }
        public int AddLimit { get; set; }
    }
}
