/*
 * Runs one demonstration pass: a panel of named text boxes supplies the column names and values
 * for a new wendang row, the largest id is read back, and the file in args[0] is uploaded under
 * that id and fetched again. All wendang rows are then listed, and if a second argument is given,
 * the Sheet1 rows of that workbook are printed.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;

namespace wendan
{
    static class Program
    {
        //用法: example.exe <附件> [<工作簿.xls>]
        static void Main(string[] args)
        {
            //表单的面板: 文本框的名称是 wendang 的列名
            Panel p = new Panel();
            p.Controls.Add(new TextBox { Name = "title", Text = "it's a note" });
            p.Controls.Add(new TextBox { Name = "WriteTime", Text = DateTime.Now.ToString("yyyy-MM-dd HH:mm") });
            p.Controls.Add(new TextBox { Name = "data", Text = "示例" });
            Console.WriteLine("inse: " + class1.inse("wendang", class2.getzhiduan(p), class2.GETSHUJU(p)));

            // Taking max(id) assumes that the row inserted just above holds the highest id.
            // Rows[0][0] is the single aggregate cell.
            string id = class1.chaxun("SELECT max(id) FROM wendang").Tables[0].Rows[0][0].ToString();
            class1.shangchuan(args[0], id, Path.GetExtension(args[0]));
            Console.WriteLine("shangchuan " + args[0] + ", down: " + class1.down(id).Length + " bytes");

            Console.WriteLine("chaxun:");
            foreach (DataRow r in class1.chaxun("wendang", "ORDER BY id").Tables[0].Rows)
                Console.WriteLine("  " + string.Join(" | ", r.ItemArray));

            if (args.Length > 1)
            {
                Console.WriteLine("importexcel " + args[1] + ":");
                foreach (DataRow r in class3.importexcel(args[1]).Tables["[Sheet1$]"].Rows)
                    Console.WriteLine("  " + string.Join(" | ", r.ItemArray));
            }
        }
    }
}
