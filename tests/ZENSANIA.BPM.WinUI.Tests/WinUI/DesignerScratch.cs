using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using Xunit.Abstractions;
namespace ZENSANIA.BPM.WinUI.Tests.WinUI
{
    public class DesignerScratch : ModuleHost
    {
        ITestOutputHelper o; public DesignerScratch(ITestOutputHelper o) { this.o = o; }
        void Dump(Control c, string ind) { o.WriteLine(ind + c.GetType().FullName + " '" + c.Text + "' " + c.Name); foreach (Control k in c.Controls) Dump(k, ind + "  "); }
        [Fact]
        public void Explore()
        {
            var seen = Answer(() => new SaveFileDialog().ShowDialog(), f => { Dump(f, ""); f.DialogResult = DialogResult.Cancel; });
            o.WriteLine(seen.Single().GetType().FullName);
            seen = Answer(() => new PrintDialog { Document = new System.Drawing.Printing.PrintDocument() }.ShowDialog(), f => { Dump(f, ""); f.DialogResult = DialogResult.Cancel; });
            seen = Answer(() => MessageBox.Show("hello", "cap"), f => { foreach (var fi in f.GetType().GetFields(System.Reflection.BindingFlags.Instance|System.Reflection.BindingFlags.NonPublic)) o.WriteLine(fi.Name + " " + fi.FieldType); f.DialogResult = DialogResult.Cancel; });
        }
    }
}
