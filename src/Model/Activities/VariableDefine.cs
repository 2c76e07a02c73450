/*
 * Serializable process-variable holders. VariableDefine's list starts empty rather than null, so a
 * fresh definition serializes with no variables; each Variable holds a name, type, text, mapping
 * flag and expression.
 */
using System;
using System.Collections.Generic;

namespace ZENSANIA.BPM.Activities
{
    /// <summary>
    /// 流程变量定义，经 SerializeHelper 以 XML 保存。
    /// </summary>
    [Serializable]
    public class VariableDefine
    {
        public List<Variable> Variables { get; set; } = new List<Variable>();
    }

    /// <summary>
    /// 流程变量。
    /// </summary>
    [Serializable]
    public class Variable
    {
        public string Name { get; set; }
        public string VType { get; set; }
        public string Text { get; set; }
        public bool IsMapper { get; set; }
        public string Expression { get; set; }
    }
}
