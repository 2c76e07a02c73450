/*
 * Exercises the completed-work list module. Instances are seeded at different steps of the host's
 * three-state flow, and the module is started as a login. The tests check which instance IDs the
 * grid binds under the default filter, under the completed check box, after a workflow is picked,
 * and across pages. They then open the process, form and print views for a selected row. Dialogs
 * are answered through the host's Answer helper, and the module must close through the
 * application.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZENSANIA.BPM.Entities;
using ZENSANIA.Report.Controls;
using ZENSANIA.Windows.UI.Controls;

namespace ZENSANIA.BPM.WinUI.Tests.WinUI
{
    /// <summary>The done module (double-click opens a WPF window: not run under Mono).</summary>
    public class ModuleDoListTests : ModuleHost
    {
        private static DataGridView Grid(WFDoList list)
        {
            return Get<DataGridView>(list, "dataGridList");
        }

        [Fact]
        public void StartQueriesWithTheCompletedFilterPagesAndPicksAWorkflow()
        {
            string leave = Flow("请假");
            string expense = Flow("报销");
            string running = Instance(leave, 1);
            string other = Instance(expense, 1);
            // Besides the two submitted instances, one instance is approved through to completion
            // and one draft is never submitted; neither belongs in the default list.
            string done = Instance(leave, 2);
            Instance(leave, 0);

            WFDoList list = Start<WFDoList>("alice");
            // The default list holds the submitted but unfinished instances of both flows.
            Assert.Equal(new[] { running, other }.OrderBy(x => x), Rows(Grid(list)).OrderBy(x => x));
            DataGridViewRow row = Grid(list).Rows.Cast<DataGridViewRow>().Single(r => ((WFInstance)r.DataBoundItem).ID == running);
            // The running instance waits in Check, and its opinion column shows the comment given
            // at submit.
            Assert.Equal(new object[] { "Check", "alice", "请审批" }, new[] { "chState", "chDrafter", "chOpinion" }.Select(c => row.Cells[c].Value));

            DataPager pager = Get<DataPager>(list, "dataPager");
            pager.PageSize = 1;
            string first = Rows(Grid(list)).Single();
            pager.CurrentPage = 2;
            Assert.NotEqual(first, Rows(Grid(list)).Single());

            // The completed filter replaces the list with the finished instance only.
            Get<CheckBox>(list, "chkComplate").Checked = true;
            Click(list, "buttonQuery");
            Assert.Equal(new[] { done }, Rows(Grid(list)));

            Get<CheckBox>(list, "chkComplate").Checked = false;
            // Picking a workflow narrows the next query to that flow's running instance.
            Answer(() => Click(list, "btnWorkflow"), Pick("报销"));
            Click(list, "buttonQuery");
            Assert.Equal(new[] { other }, Rows(Grid(list)));
        }

        [Fact]
        public void ProcessAndFormViewsPrintPreviewAndClose()
        {
            string id = Instance(Flow("请假"), 2);
            // A report record with this name is stored so that the print button opens the preview
            // dialog.
            new ZENSANIA.Explorer.Entities.Report { Name = "rptWFTotal", Caption = "流程汇总" }.Save();
            WFDoList list = Start<WFDoList>("bob");
            Get<CheckBox>(list, "chkComplate").Checked = true;
            Click(list, "buttonQuery");
            Select(Grid(list), 0);

            var process = Answer(() => Click(list, "buttonProcess"), f =>
            {
                // The records grid shows one login:action row per step, in order: alice's submit
                // and then bob's approval.
                Assert.Equal(new[] { "alice:提交", "bob:同意" }, Rows(f.Controls.Find("dgvRecords", true).Cast<DataGridView>().Single()));
                Cancel(f);
            });
            Assert.Equal(id, ((Dialogs.MainDialog)process.Single()).InstanceID);

            var form = Answer(() => Click(list, "buttonForm"), Cancel);
            Assert.Equal(id, ((WorkflowDesigner.WorkflowEditorForm)form.Single()).InstanceID);

            int printed = -1;
            var preview = Answer(() => Click(list, "buttonPrint"), f =>
            {
                printed = f.Controls.Find("gridRows", true).Cast<DataGridView>().Single().Rows.Count;
                Cancel(f);
            });
            Assert.IsType<PrintViewDialog>(preview.Single());
            // The preview's grid holds the single listed instance.
            Assert.Equal(1, printed);
            AssertCloses(list, "buttonClose");
        }
    }
}
