/*
 * importexcel reads daoru.xls from the startup folder. Sheet1 is expected in a table keyed
 * "[Sheet1$]", with the first row as column names and the following rows as data.
 */
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace wendan
{
    public class class3Tests
    {
        //J10 导入 excel: Sheet1 的第一行为列名
        [Fact]
        public void importexcel()
        {
            DataTable t = class3.importexcel(Path.Combine(Application.StartupPath, "daoru.xls")).Tables["[Sheet1$]"];

            Assert.Equal(new[] { "title", "data" }, t.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            Assert.Equal(new[] { "a|1", "文档|2" }, t.Rows.Cast<DataRow>().Select(r => string.Join("|", r.ItemArray)));
        }
    }
}
