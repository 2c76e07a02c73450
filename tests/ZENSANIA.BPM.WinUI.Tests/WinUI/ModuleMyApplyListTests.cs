/*
 * Tests the my-applications module as alice. One test calls GetDataList and reads back the private
 * query it builds to check filtering by flow, date range and state. The other drives the grid, the
 * pager, the workflow pick, and the view, open, print and close buttons.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZENSANIA.BPM.Entities;
using ZENSANIA.Windows.UI.Controls;

namespace ZENSANIA.BPM.WinUI.Tests.WinUI
{
    /// <summary>The my-applications module (double-click opens a WPF window: not run under Mono).</summary>
    public class ModuleMyApplyListTests : ModuleHost
    {
        private static DataGridView Grid(WFMyApplyList list)
        {
            return Get<DataGridView>(list, "Browser");
        }

        [Fact]
        public void QueryTakesTheAccountsOwnInstancesByFlowDateAndState()
        {
            string leave = Flow("请假");
            string expense = Flow("报销");
            string running = Instance(leave, 1);
            string draft = Instance(expense, 0);
            string done = Instance(leave, 2);
            // A draft created ten days ago, outside the seven-day window used below.
            Instance(leave, 0, 10);
            // Bob's instance, which none of alice's queries may return.
            Guid bobs = Service.CreateWorkflow(new Guid(leave), null, "bob").InstanceId;

            WFMyApplyList list = Start<WFMyApplyList>("alice");
            // Runs the module's query from seven days ago to tomorrow, then reads the built query
            // back from its private field, sorted so that order does not matter.
            Func<string, int, string[]> query = (flowID, state) =>
            {
                list.GetDataList(flowID, DateTime.Today.AddDays(-7), DateTime.Today.AddDays(1), state);
                return Get<IQueryable<WFInstance>>(list, "_query").Select(i => i.ID).OrderBy(x => x).ToArray();
            };
            // State 0 gives the unfinished instances, both submitted and draft; an empty flow ID
            // means every flow.
            Assert.Equal(new[] { running, draft }.OrderBy(x => x), query("", 0));
            // State 1 gives only the completed instance.
            Assert.Equal(new[] { done }, query("", 1));
            Assert.Equal(new[] { draft }, query(expense, 0));
            Assert.Empty(query(expense, 1));
            Assert.DoesNotContain(bobs.ToString(), query(leave, 0));
        }

        [Fact]
        public void StartPagesViewsOpensPrintsPicksAndCloses()
        {
            string leave = Flow("请假");
            string a = Instance(leave, 1);
            string b = Instance(Flow("报销"), 1);
            WFMyApplyList list = Start<WFMyApplyList>("alice");
            Assert.Equal(new[] { a, b }.OrderBy(x => x), Rows(Grid(list)).OrderBy(x => x));

            DataPager pager = Get<DataPager>(list, "dataPager1");
            pager.PageSize = 1;
            string first = Rows(Grid(list)).Single();
            pager.CurrentPage = 2;
            Assert.NotEqual(first, Rows(Grid(list)).Single());

            // Picking the leave flow narrows the next find to its single submitted instance.
            Answer(() => Click(list, "btnFlowModel"), Pick("请假"));
            Click(list, "btnFind");
            Assert.Equal(new[] { a }, Rows(Grid(list)));
            Select(Grid(list), 0);

            var view = Answer(() => Click(list, "btnView"), Cancel);
            Assert.Equal(a, ((WorkflowDesigner.WorkflowEditorForm)view.Single()).InstanceID);
            var open = Answer(() => Click(list, "btnOpen"), Cancel);
            Assert.Equal(a, ((Dialogs.MainDialog)open.Single()).InstanceID);

            var print = Answer(() => Click(list, "btnPrint"), Ok);
            // No report is stored here, so print shows a message dialog instead of the preview.
            Assert.IsNotType<ZENSANIA.Report.Controls.PrintViewDialog>(print.Single());
            AssertCloses(list, "btnClose");
        }
    }
}
