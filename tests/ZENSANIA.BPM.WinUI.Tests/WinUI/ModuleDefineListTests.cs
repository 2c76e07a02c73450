/*
 * Drives the definitions list module in a shown shell against a fresh store. Each test first
 * stores flows through the host's Flow helper, then starts the module as a login. It works the
 * toolbar, filters and pager through the module's private fields and answers the dialogs they
 * open. It then checks both the names bound to the grid and the definitions read back from the
 * store. Flows are stored before Start, since the grid is already filled when Start returns.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZENSANIA.BPM.Entities;
using ZENSANIA.Windows.UI.Controls;

namespace ZENSANIA.BPM.WinUI.Tests.WinUI
{
    /// <summary>The definitions module.</summary>
    public class ModuleDefineListTests : ModuleHost
    {
        /// <summary>
        /// Reads the module's private grid field by name; if the field is renamed, GetField finds
        /// nothing and every test here fails.
        /// </summary>
        private static DataGridView Grid(WFDefineList list)
        {
            return Get<DataGridView>(list, "gridView");
        }

        /// <summary>
        /// Reads a fresh copy of the stored definition by FlowID, so assertions see what the module
        /// saved; after a delete its Exists is expected to be false.
        /// </summary>
        private static WFDefine Stored(string flowID)
        {
            WFDefine define = new WFDefine { FlowID = flowID };
            define.Read();
            return define;
        }

        [Fact]
        public void StartListsPublishedDefinitionsQueriesByNameAndStateAndPages()
        {
            Flow("请假");
            Flow("请款");
            Flow("报销", false);
            // Published first, then switched off with IsEnable 0, so the default list must leave
            // it out even though it is published.
            string disabled = Flow("作废");
            WFDefine off = Stored(disabled);
            off.IsEnable = 0;
            off.Save();

            WFDefineList list = Start<WFDefineList>("alice");
            // Only the published, enabled flows are listed; the unpublished one and the disabled
            // one are both missing. Both sides are sorted because the grid's order is not
            // asserted.
            Assert.Equal(new[] { "请假", "请款" }, Rows(Grid(list)).OrderBy(n => n));

            DataPager pager = Get<DataPager>(list, "dataPager");
            // With one row per page, page 1 and page 2 of the two listed flows must show different
            // names.
            pager.PageSize = 1;
            string first = Rows(Grid(list)).Single();
            pager.CurrentPage = 2;
            Assert.NotEqual(first, Rows(Grid(list)).Single());

            Get<TextBox>(list, "textName").Text = "请假";
            Click(list, "toolBtnQuery");
            Assert.Equal(new[] { "请假" }, Rows(Grid(list)));

            // The invalid filter with an empty name lists only the unpublished flow; the flow that
            // is published but disabled does not appear in it either.
            Get<RadioButton>(list, "rbInvalid").Checked = true;
            Get<TextBox>(list, "textName").Text = "";
            Click(list, "toolBtnQuery");
            Assert.Equal(new[] { "报销" }, Rows(Grid(list)));
        }

        [Fact]
        public void CreateAndEditOpenTheDesigner()
        {
            string flowID = Flow("请假");
            WFDefineList list = Start<WFDefineList>("alice");
            // The one row the start selects enables edit and delete.
            Assert.True(Get<ToolStripButton>(list, "toolBtnEdit").Enabled && Get<ToolStripButton>(list, "toolBtnDelete").Enabled);

            // Creating opens the designer, and cancelling it must leave the grid with its single
            // row.
            var create = Answer(() => Click(list, "toolBtnCreate"), Cancel);
            Assert.IsType<WorkflowDesigner.WorkflowDesignerForm>(create.Single());
            Assert.Single(Rows(Grid(list)));

            Select(Grid(list), 0);
            string edited = null;
            // The designer opened by edit must carry the selected definition's FlowID; answering
            // OK keeps the list unchanged.
            Answer(() => Click(list, "toolBtnEdit"), f =>
            {
                edited = ((WorkflowDesigner.WorkflowDesignerForm)f).GetDefinition().FlowID;
                Ok(f);
            });
            Assert.Equal(flowID, edited);
            Assert.Equal(new[] { "请假" }, Rows(Grid(list)));
        }

        [Fact]
        public void DeleteIsRefusedWhileInstancesExist()
        {
            string flowID = Flow("请假");
            string instanceID = Instance(flowID, 0);
            WFDefineList list = Start<WFDefineList>("alice");
            Select(Grid(list), 0);

            // While an instance of the flow exists, the delete opens two dialogs, both answered
            // OK, and the definition stays stored and listed.
            var refused = Answer(() => Click(list, "toolBtnDelete"), Ok, Ok);
            Assert.Equal(2, refused.Count);
            Assert.True(Stored(flowID).Exists);
            Assert.Single(Rows(Grid(list)));

            // Once the instance is removed, one dialog answered OK completes the delete.
            new WFInstance { ID = instanceID }.Delete();
            Answer(() => Click(list, "toolBtnDelete"), Ok);
            Assert.False(Stored(flowID).Exists);
            Assert.Empty(Rows(Grid(list)));
        }

        [Fact]
        public void PublishPublishesTheSelectedDefinition()
        {
            string flowID = Flow("报销", false);
            WFDefineList list = Start<WFDefineList>("alice");
            Get<RadioButton>(list, "rbInvalid").Checked = true;
            Click(list, "toolBtnQuery");
            Select(Grid(list), 0);
            Assert.True(Get<ToolStripButton>(list, "toolBtnPublish").Enabled);

            // The first dialog is answered Yes and the second OK; the stored publisher is the
            // logged-in login, not the admin name that Flow uses.
            var dialogs = Answer(() => Click(list, "toolBtnPublish"), f => f.DialogResult = DialogResult.Yes, Ok);
            Assert.Equal(2, dialogs.Count);
            Assert.Equal(1, Stored(flowID).IsPublish);
            Assert.Equal("alice", Stored(flowID).Publisher);
            // After publishing, the publish button is disabled for the selected row.
            Assert.False(Get<ToolStripButton>(list, "toolBtnPublish").Enabled);
        }

        [Fact]
        public void PrintWithoutReportShowsTheMessageAndCloseClosesTheModule()
        {
            Flow("请假");
            WFDefineList list = Start<WFDefineList>("alice");
            var dialogs = Answer(() => Click(list, "toolBtnPrint"), Ok);
            // No report is stored in this test, so print shows a message dialog rather than the
            // preview.
            Assert.IsNotType<ZENSANIA.Report.Controls.PrintViewDialog>(dialogs.Single());
            AssertCloses(list, "toolBtnClose");
        }
    }
}
