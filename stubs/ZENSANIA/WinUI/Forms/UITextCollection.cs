// Stands in for the platform's UI text table (plain Chinese texts for the condition editor).
namespace ZENSANIA.WinUI.Forms
{
    public static class UITextCollection
    {
        public static class SpecifyConditionControl
        {
            public static string RuleName { get { return "条件名称"; } }
            public static string Add { get { return "新建"; } }
            public static string Modify { get { return "编辑"; } }
            public static string Rename { get { return "重命名"; } }
            public static string Delete { get { return "删除"; } }
            public static string Definition { get { return "条件定义"; } }
        }
    }
}
