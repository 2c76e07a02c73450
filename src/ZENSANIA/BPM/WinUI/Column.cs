/*
 * Describes a serializable data column by name, type string and caption, where the caption falls
 * back to the name while it is unset.
 */
using System;

namespace ZENSANIA.BPM.WinUI
{
    /// <summary>
    /// 标准列定义信息
    /// </summary>
    [Serializable()]
    public class Column
    {
        /// <summary>
        /// 构造一个默认的列
        /// </summary>
        public Column()
        {
            Name = "";
            VType = String.Empty;
            Caption = string.Empty;
        }
        /// <summary>
        /// 复制一个列
        /// </summary>
        /// <returns>返回一个复制的列实例对象</returns>
        public Column Copy()
        {
            Column col = new Column();
            col.Name = this.Name;
            col.VType = this.VType;
            // Copies the raw stored caption, not the fallback. With no caption and Name "Id", the
            // copy reads "Id", but it would follow its own Name if that changed later.
            col.Caption = this.mCaption;
            return col;
        }
        /// <summary>
        /// 获取或者设置数据列名称
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 获取或者设置数据列的类型
        /// </summary>
        public string VType { get; set; }
        /// <summary>
        /// 获取或者设置数据列的标题
        /// </summary>
        public string Caption
        {
            get
            {
                // Null, empty and whitespace-only captions all count as unset, so the caption set
                // by the constructor shows Name.
                if (mCaption == null || (mCaption.Trim() == string.Empty))
                    return Name;
                return mCaption;
            }
            set
            {
                mCaption = value;
            }
        }
        private string mCaption;
    }
}
