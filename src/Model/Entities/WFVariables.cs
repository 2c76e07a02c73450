using ZENSANIA.Data.ORM;

namespace ZENSANIA.BPM.Entities
{
    /// <summary>
    /// 流程的变量定义（VariableDefine 的 XML），每个流程一行。
    /// </summary>
    public class WFVariables : DataEntity<WFVariables>
    {
        [Key]
        public string FlowID { get; set; }
        public string Variables { get; set; }
    }
}
