/*
 * These xUnit tests call class1 against database.mdb in the startup folder, and each test begins
 * with the file removed. The helpers wrap the raw-SQL chaxun overload, build a grid from string
 * arrays and insert minimal wendang rows. Because every test starts from an empty database, the
 * tests can rely on ids starting at 1 and on maxnote returning 0.
 */
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace wendan
{
    public class class1Tests
    {
        public class1Tests()//每个测试用新的 database.mdb
        {
            File.Delete(Path.Combine(Application.StartupPath, "database.mdb"));
        }

        /// <summary>
        /// Returns the rows of the first table from the raw-SQL chaxun overload.
        /// </summary>
        static DataRowCollection hang(string sql)
        {
            return class1.chaxun(sql).Tables[0].Rows;
        }

        /// <summary>
        /// Each cell of the first array becomes one column, named c0, c1 and so on, so no later
        /// array may be longer than the first. For example, three arrays of three cells give
        /// columns c0 to c2 and three rows.
        /// </summary>
        static DataGridView biaoge(params string[][] hangs)
        {
            DataGridView dg = new DataGridView();
            for (int i = 0; i < hangs[0].Length; i++) dg.Columns.Add("c" + i, "c" + i);
            foreach (string[] h in hangs) dg.Rows.Add(h);
            return dg;
        }

        /// <summary>
        /// Inserts a row that sets only title and zixiangid, and fails the test if inse returns
        /// false.
        /// </summary>
        static void wendang(string title, string zixiangid)
        {
            Assert.True(class1.inse("wendang", new[] { "title", "zixiangid" }, new[] { title, zixiangid }));
        }

        //J1 文档目录
        [Fact]
        public void mulu()
        {
            Assert.Equal(0, class1.maxnote());
            string[] zhiduan = { "title", "zimu", "zhumu" };
            // Rows a and b both carry zhumu 1, and they are the rows notetree("1") is expected to
            // return, in insertion order.
            class1.inse("mulu", zhiduan, new[] { "gen", "1", "0" });
            class1.inse("mulu", zhiduan, new[] { "a", "2", "1" });
            class1.inse("mulu", zhiduan, new[] { "b", "3", "1" });

            Assert.Equal(3, class1.notetree().Tables[0].Rows.Count);
            Assert.Equal(3, class1.notetrees().Tables[0].Rows.Count);
            Assert.Equal(new[] { "a", "b" }, class1.notetree("1").Tables[0].Rows.Cast<DataRow>().Select(r => r["title"].ToString()));
            Assert.Equal(3, class1.maxnote());
        }

        //J2 查询
        [Fact]
        public void chaxun()
        {
            wendang("a", "7");
            wendang("b", "8");

            // The two-argument chaxun appends the clause to a query on the table. The assert below
            // shows that it returns exactly five columns: the first three under display headings,
            // then data and typeid1, with zixiangid absent.
            DataTable t = class1.chaxun("wendang", "where title = 'b'").Tables[0];
            Assert.Equal(new[] { "序号", "主题", "加入时间", "data", "typeid1" }, t.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            Assert.Equal("b", t.Rows.Cast<DataRow>().Single()["主题"]);
            Assert.Equal("2", hang("SELECT count(*) FROM wendang")[0][0].ToString());
            // The ids are 1 and 2, yet item("wendang", "7") returns row a, whose zixiangid is 7.
            // So item matches its second argument against zixiangid.
            Assert.Equal("a", class1.item("wendang", "7").Tables[0].Rows.Cast<DataRow>().Single()["title"]);
        }

        //J3 从面板添加文档
        [Fact]
        public void inse_mianban()
        {
            Panel p = new Panel();
            p.Controls.Add(new TextBox { Name = "title", Text = "it's" });
            p.Controls.Add(new TextBox { Name = "data", Text = "nr" });

            Assert.True(class1.inse("wendang", class2.getzhiduan(p), class2.GETSHUJU(p)));
            // A table that does not exist makes inse return false rather than throw.
            Assert.False(class1.inse("meiyou", class2.getzhiduan(p), class2.GETSHUJU(p)));

            DataRow r = hang("SELECT * FROM wendang").Cast<DataRow>().Single();
            // The apostrophe is stored as four slashes, which is the form GETSHUJU produces.
            Assert.Equal("it////s", r["title"]);
            Assert.Equal("nr", r["data"]);
        }

        //J4 从表格添加, 第一格为空的行跳过
        [Fact]
        public void inse_biaoge()
        {
            // riqi is static on class3, and every grid insert writes it into the riqi column,
            // replacing the empty cells.
            class3.riqi = "2026-12-15";
            string[] zhiduan = { "title", "data", "riqi" };
            DataGridView dg = biaoge(new[] { "a", "x", "" }, new[] { "", "y", "" }, new[] { "c", null, "" });

            // The grid overload applies zixiangid 5 to each row and skips the row whose first cell
            // is empty. The null data cell in row c is stored as empty.
            Assert.True(class1.inse("wendang", "5", zhiduan, dg));
            // inse1 writes the single row given, even when its first cell is empty. The empty
            // zixiangid argument leaves that column empty.
            Assert.True(class1.inse1("wendang", "", zhiduan, dg.Rows[1]));

            DataRowCollection rs = hang("SELECT title, data, riqi, zixiangid FROM wendang ORDER BY id");
            Assert.Equal(new[] { "a|x|2026-12-15|5", "c||2026-12-15|5", "|y|2026-12-15|" },
                rs.Cast<DataRow>().Select(r => string.Join("|", r.ItemArray)));
        }

        //J5 修改
        [Fact]
        public void updata()
        {
            wendang("a", "1");
            wendang("b", "1");

            Assert.True(class1.updata("wendang SET title = 'c' WHERE id = 1"));
            // Setting id to 2, which the second row already holds, is expected to make updata
            // return false.
            Assert.False(class1.updata("wendang SET id = 2 WHERE id = 1"));
            // The only cell that matches an existing id is the last one, "2". The expected result
            // shows row 2 rewritten to d and nr, while row 1 keeps c and an empty data value.
            DataGridView dg = biaoge(new[] { "d", "nr", "", "", "", "", "2" });
            Assert.True(class1.updata1("wendang", new[] { "title", "data" }, dg.Rows[0]));

            DataRowCollection rs = hang("SELECT title, data FROM wendang ORDER BY id");
            Assert.Equal(new[] { "c|", "d|nr" }, rs.Cast<DataRow>().Select(r => string.Join("|", r.ItemArray)));
        }

        //J6 删除; File 按 RecordID 删
        [Fact]
        public void del()
        {
            wendang("a", "1");
            wendang("b", "1");
            string fujian = Path.Combine(Path.GetTempPath(), "fujian.txt");
            File.WriteAllText(fujian, "nr");
            class1.shangchuan(fujian, "1", "txt");
            class1.shangchuan(fujian, "2", "txt");

            Assert.True(class1.del("wendang", "1"));
            Assert.True(class1.del("File", "1"));
            // An unknown table makes del return false.
            Assert.False(class1.del("meiyou", "1"));

            Assert.Equal("b", hang("SELECT title FROM wendang").Cast<DataRow>().Single()[0]);
            Assert.Equal("2", hang("SELECT RecordID FROM File").Cast<DataRow>().Single()[0].ToString());
        }

        //J7 上传附件, J8 取回
        [Fact]
        public void fujian()
        {
            byte[] nr = { 1, 0, 2, 255 };
            string fujian = Path.Combine(Path.GetTempPath(), "fujian.bin");
            string xiazai = Path.Combine(Application.StartupPath, "fujian.bin");
            File.WriteAllBytes(fujian, nr);
            // The target is filled in advance with nine zero bytes, so the final assert proves
            // that downfile replaced the whole file.
            File.WriteAllBytes(xiazai, new byte[9]);

            class1.shangchuan(fujian, "3", "bin");

            DataRow r = hang("SELECT * FROM File").Cast<DataRow>().Single();
            // The File row keeps the record id, the bare file name without its folder, the type
            // exactly as passed, and the size in bytes (4 here).
            Assert.Equal("3|fujian.bin|bin|4", string.Join("|", r["RecordID"], r["FileName"], r["FileType"], r["FileSize"]));
            Assert.Equal(nr, class1.down("3"));
            // down returns null for a record id that has no attachment.
            Assert.Null(class1.down("4"));
            // downfile takes the id of the File row, not its RecordID, and writes the content
            // under the stored FileName in the startup folder.
            class1.downfile(r["id"].ToString());
            Assert.Equal(nr, File.ReadAllBytes(xiazai));
        }
    }
}
