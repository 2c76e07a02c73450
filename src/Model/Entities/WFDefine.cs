using System;
using ZENSANIA.Data.ORM;

namespace ZENSANIA.BPM.Entities
{
    /// <summary>
    /// 流程定义。
    /// </summary>
    public class WFDefine : DataEntity<WFDefine>
    {
        // Text columns start empty, not null: queries and the views read them as text
        // (Name/Module prefix matches, the rules handed to the designer view).
        [Key]
        public string FlowID { get; set; } = "";
        public string Name { get; set; } = "";
        public string Version { get; set; } = "";
        public string Module { get; set; } = "";
        public string MType { get; set; } = "";
        public string SilverModule { get; set; } = "";
        public string SilverMType { get; set; } = "";
        public string Desctiption { get; set; } = "";
        public string Creator { get; set; } = "";
        public DateTime FCTime { get; set; }
        public string Modifier { get; set; } = "";
        public DateTime LMTime { get; set; }
        public string Publisher { get; set; } = "";
        public DateTime PublishTime { get; set; }
        public int IsPublish { get; set; }
        /// <summary>A new definition is enabled; the definition list shows only enabled ones.</summary>
        public int IsEnable { get; set; } = 1;
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public string InitialState { get; set; } = "";
        public string CompletedState { get; set; } = "";
        public string DataType { get; set; } = "";
        public string Xoml { get; set; } = "";
        public string Rules { get; set; } = "";
        public string Layout { get; set; } = "";
        public byte[] Photo { get; set; }
        public string State { get; set; } = "";
        public string StartingClass { get; set; } = "";
        public string IsOmissible { get; set; } = "";
        public string ModuleType { get; set; } = "";
        /// <summary>变量定义（VariableDefine 的 XML）。</summary>
        public string Variables { get; set; } = "";
    }
}
