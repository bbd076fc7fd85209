/*
 * These tests exercise class2's panel helpers on WinForms controls that are never shown. The
 * assembly attribute runs every test in the assembly one at a time, since they share database.mdb
 * and the static class3.riqi.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace wendan
{
    public class class2Tests
    {
        /// <summary>
        /// Gives the tests a bindable property to attach through DataBindings.
        /// </summary>
        class shuju { public string zhi { get; set; } }

        //J9 清空面板
        [Fact]
        public void qingkong()
        {
            Panel p = new Panel();
            TextBox t = new TextBox { Text = "a" };
            ComboBox c = new ComboBox { Text = "b" };
            Label l = new Label { Text = "c" };
            p.Controls.AddRange(new Control[] { t, c, l });
            t.DataBindings.Add("Tag", new shuju(), "zhi");
            l.DataBindings.Add("Tag", new shuju(), "zhi");

            // Text boxes and combo boxes are expected to be emptied while labels keep their text,
            // and bindings are removed from every control.
            class2.qingkong(p);

            Assert.Equal("", t.Text);
            Assert.Equal("", c.Text);
            Assert.Equal("c", l.Text);
            Assert.Empty(t.DataBindings);
            Assert.Empty(l.DataBindings);
        }

        //J3 所依的规则: 按面板顺序, 只取文本框, 其余为 null, ' 变 ////
        [Fact]
        public void zhiduan_shuju()
        {
            Panel p = new Panel();
            p.Controls.Add(new TextBox { Name = "title", Text = "it's" });
            p.Controls.Add(new Label { Name = "biaoqian", Text = "x" });
            p.Controls.Add(new TextBox { Name = "data", Text = "nr" });

            string[] zhiduan = class2.getzhiduan(p);
            string[] shuju = class2.GETSHUJU(p);

            // Labels take no slot. Positions beyond the last text box hold null, so both arrays
            // are longer than the number of text boxes.
            Assert.Equal(new[] { "title", "data", null }, zhiduan.Take(3));
            Assert.Equal(new[] { "it////s", "nr", null }, shuju.Take(3));
            while (p.Controls.Count < 17) p.Controls.Add(new TextBox { Name = "t" });
            // Once the panel is padded to 17 controls, slot 15 holds a text box name, and its
            // empty Text becomes "".
            Assert.Equal("t", class2.getzhiduan(p)[15]);
            Assert.Equal("", class2.GETSHUJU(p)[15]);
        }
    }
}
