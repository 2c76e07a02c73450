/*
 * Tests the workflow properties dialog opened on the root of EditorDesigner's loaded workflow.
 * Each test works one tab of the dialog: basic data, variables or conditions. It answers the
 * nested selector and editor dialogs, then checks the definition, the editor's variables and
 * rights, or the site's resource file. EditorAddIn and EditorOrder give the module picker and the
 * data-entity picker something to list.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZENSANIA.BPM.Entities;
using ZENSANIA.Explorer.Entities;
using ZENSANIA.Workflow;
using static ZENSANIA.BPM.WinUI.Tests.WinUI.ModuleHost;

namespace ZENSANIA.BPM.WinUI.Tests.WinUI
{
    /// <summary>
    /// Picking a module of this type copies the attribute's name and GUID into the definition, as
    /// the first test asserts.
    /// </summary>
    [WorkflowAddIn("6f0c8d4e-2b1a-4c5d-9e7f-0a1b2c3d4e5f", "请假流程", TDataEntity = typeof(EditorOrder))]
    public class EditorAddIn { }

    public class EditorOrder
    {
        public string Code { get; set; }
        /// <summary>
        /// The variable list shows this display name for a variable mapped to the column.
        /// </summary>
        [DisplayName("金额")]
        public decimal? Amount { get; set; }
    }

    /// <summary>The workflow properties dialog, opened from the root activity's context menu.</summary>
    public class EditorDefineFormTests : EditorDesigner
    {
        /// <summary>
        /// The type's full name, a comma, then the assembly's simple name; the definition's
        /// DataType holds this same form.
        /// </summary>
        private static readonly string Entity = typeof(EditorOrder).FullName + "," + typeof(EditorOrder).Assembly.GetName().Name;

        private static void Pick(Form selector)
        {
            // Takes the first entry of whichever selector opened.
            Get<ListView>(selector, "list").Items[0].Selected = true;
            Ok(selector);
        }

        [Fact]
        public void BasicDataModulesAndRights()
        {
            // Saved so that the module selector has the add-in's module to list.
            new Module { Guid = "m1", Name = "请假模块", Type = typeof(EditorAddIn).FullName, Assembly = typeof(EditorAddIn).Assembly.GetName().Name }.Save();
            Editor.Definition.Desctiption = "请假说明";
            Edit("Flow", f =>
            {
                Put(f, "txtName", "请假");
                // Preview is refused while only a name is set, and again once the name is cleared.
                Refused(() => Click(f, "btnPreview"));
                Put(f, "txtName", "");
                Refused(() => Click(f, "btnPreview"));
                Dialog(() => Click(f, "btnSelectDataEntity"), Pick);
                Dialog(() => Click(f, "btnWinModuleSelect"), Pick);
                Get<TabControl>(f, "tabControl1").SelectedIndex = 1;
                // The rights tab's add button takes the first listed privileger, which the assert
                // below expects to be mgr.
                Dialog(() => Click(Get<object>(f, "wfDefine"), "addPrivilegerBt"), Pick);
                // With the entity, module and right picked, preview is accepted and the dialog
                // ends.
                Click(f, "btnPreview");
            });
            WFDefine define = Editor.Definition;
            // Unpublished: no publisher; the new definition's creator is the login.
            Assert.Equal(new[] { "请假流程", "请假模块", Entity, "请假模块", "alice", "" }, new[] { define.Name, define.Module, define.DataType, define.SilverModule, define.Creator, define.Publisher });
            Assert.Equal("6f0c8d4e-2b1a-4c5d-9e7f-0a1b2c3d4e5f", define.FlowID);
            Assert.Contains(Editor.GetPermissions(), a => a.PObject == define.FlowID && a.Privileger == "mgr");
            // The definition's description reaches the root activity.
            Assert.Equal("请假说明", Find("Flow").Description);
        }

        [Fact]
        public void VariablesAreAddedMappedAndDeleted()
        {
            Editor.Definition.DataType = Entity;
            Edit("Flow", f =>
            {
                Get<TabControl>(f, "tabControl1").SelectedIndex = 2;
                object list = Get<object>(f, "variableListControl");
                Dialog(() => Click(list, "btnAdd"), v =>
                {
                    Dialog(() => Click(v, "mapperButton"), b =>
                    {
                        // Maps the new variable to EditorOrder's Amount column.
                        Get<ListView>(b, "lvColumns").Items.Cast<ListViewItem>().Single(i => i.Text == "Amount").Selected = true;
                        Click(b, "okButton");
                    });
                    Click(v, "okButton");
                });
                ListView rows = Get<ListView>(list, "lvVariables");
                // The columns are the display name, the type, an empty column and the mapped
                // property; decimal? shows as System.Decimal.
                Assert.Equal(new[] { "金额", "System.Decimal", "", "Amount" }, rows.Items[0].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text));
                Dialog(() => Click(list, "btnAdd"), v =>
                {
                    Put(v, "nameTextBox", "金额");
                    // A second variable with the same name is refused.
                    Refused(() => Click(v, "okButton"));
                    Cancel(v);
                });
                Assert.Single(rows.Items);
                rows.Items[0].Selected = true;
                Click(list, "btnDelete");
                Assert.Empty(rows.Items);
                Cancel(f);
            });
            // After the delete and the cancel, the editor holds no variables.
            Assert.Empty(Editor.GetVariableDefine().Variables);
        }

        [Fact]
        public void ConditionsAreAddedRenamedModifiedAndDeleted()
        {
            Edit("Flow", f =>
            {
                Get<TabControl>(f, "tabControl1").SelectedIndex = 3;
                object panel = Get<object>(f, "designerShell");
                ListView list = Get<ListView>(panel, "lvConditions");
                // Cond1 comes from the resource file that EditorDesigner loads.
                Assert.Equal("Cond1", list.Items[0].SubItems[1].Text);
                Dialog(() => Click(panel, "newCondition"), c =>
                {
                    Put(c, "textBox", "this.Amount > 1000");
                    Click(c, "okButton");
                });
                ListViewItem added = list.Items[1];
                Assert.True(added.Selected);
                // A new condition is selected and receives a default name.
                Assert.Equal("条件1", added.SubItems[1].Text);
                Dialog(() => Click(panel, "btnRename"), n =>
                {
                    Put(n, "textBox", "Cond1");
                    // Renaming to an existing condition's name is refused.
                    Refused(() => Click(n, "okButton"));
                    Put(n, "textBox", "大额");
                    Click(n, "okButton");
                });
                // The rename already shows in the site's resource file while the dialog is still
                // open.
                Assert.Contains("大额", Site.GetResourceFile());
                Dialog(() => Click(panel, "btnModify"), c =>
                {
                    Put(c, "textBox", "this.Amount > 5000");
                    Click(c, "okButton");
                });
                // After the modify, the first column is empty and the name stays.
                Assert.Equal(new[] { "", "大额" }, added.SubItems.Cast<ListViewItem.ListViewSubItem>().Take(2).Select(s => s.Text));
                Assert.Contains("5000", Site.GetResourceFile());
                Click(panel, "btnDelete");
                Assert.Single(list.Items);
                Cancel(f);
            });
            // After the delete and the cancel, only Cond1 is left in the resource file.
            Assert.DoesNotContain("大额", Site.GetResourceFile());
            Assert.Contains("Cond1", Site.GetResourceFile());
        }
    }
}
