/*
 * Tests the to-do module as bob, whose mgr role holds the Check state. The module lists the
 * instances waiting on him, filters by a picked workflow, and opens the flow path and view
 * dialogs. Unset stores a definition with one column nulled, and the tests check that the module
 * still works with such data.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZENSANIA.Windows.UI.Controls;

namespace ZENSANIA.BPM.WinUI.Tests.WinUI
{
    /// <summary>The to-do module (handling opens a WPF window: not run under Mono).</summary>
    public class ModuleToDoListTests : ModuleHost
    {
        private static DataGridView Grid(WFToDoList list)
        {
            return Get<DataGridView>(list, "dgvList");
        }

        /// <summary>Stores the definition with a text column left unset, as the designer or the shipped data can.</summary>
        private static void Unset(string flowID, System.Action<ZENSANIA.BPM.Entities.WFDefine> unset)
        {
            // Reads the stored definition, applies the change and saves it back.
            ZENSANIA.BPM.Entities.WFDefine define = new ZENSANIA.BPM.Entities.WFDefine { FlowID = flowID };
            define.Read();
            unset(define);
            define.Save();
        }

        [Fact]
        public void StartListsTheLastSevenDaysPagesAndPicksAWorkflow()
        {
            string leave = Flow("请假");
            string expense = Flow("报销");
            // The leave flow's Module is null, yet its waiting instance must still be listed.
            Unset(leave, d => d.Module = null);
            string a = Instance(leave, 1);
            string b = Instance(expense, 1);
            // None of these three is listed: a draft, a waiting instance ten days old, and a
            // completed instance.
            Instance(leave, 0);
            Instance(leave, 1, 10);
            Instance(leave, 2);

            WFToDoList list = Start<WFToDoList>("bob");
            // Only instances that wait in Check and were created in the last seven days are
            // listed.
            Assert.Equal(new[] { a, b }.OrderBy(x => x), Rows(Grid(list)).OrderBy(x => x));

            DataPager pager = Get<DataPager>(list, "dataPager");
            pager.PageSize = 1;
            string first = Rows(Grid(list)).Single();
            pager.CurrentPage = 2;
            Assert.NotEqual(first, Rows(Grid(list)).Single());

            Answer(() => Click(list, "btnSelectFlow"), Pick("报销"));
            // Picking fills the flow name box, and the query then keeps only the expense instance.
            Assert.Equal("报销", Get<TextBox>(list, "txtWorkflowName").Text);
            Click(list, "btnQuery");
            Assert.Equal(new[] { b }, Rows(Grid(list)));
        }

        [Fact]
        public void FlowPathAndViewShowTheInstanceWithItsRecords()
        {
            string flowID = Flow("请假");
            string id = Instance(flowID, 1);
            // Rules are cleared after the instance exists; both dialogs must still open.
            Unset(flowID, d => d.Rules = null);
            WFToDoList list = Start<WFToDoList>("bob");
            Select(Grid(list), 0);

            var path = Answer(() => Click(list, "btnFlowPath"), f =>
            {
                Assert.Equal(id, ((Dialogs.MainDialog)f).InstanceID);
                Assert.Equal(new[] { "alice:提交" }, Rows(f.Controls.Find("dgvRecords", true).Cast<DataGridView>().Single()));
                Cancel(f);
            });
            Assert.IsType<Dialogs.MainDialog>(path.Single());

            var view = Answer(() => Click(list, "btnViewFlow"), f =>
            {
                // The view form's design site must hold a workflow view in addition to the records
                // grid.
                Assert.NotNull(Get<WorkflowDesigner.DesignSite>(f, "designSite").GetWorkflowView());
                Assert.Equal(new[] { "alice:提交" }, Rows(f.Controls.Find("dgvRecords", true).Cast<DataGridView>().Single()));
                Cancel(f);
            });
            Assert.IsType<WorkflowDesigner.WorkflowEditorForm>(view.Single());
            AssertCloses(list, "btnClose");
        }
    }
}
