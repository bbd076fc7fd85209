/*
 * Blanks the text boxes and combo boxes on a panel and detaches its data bindings, or reads its
 * text boxes' names and contents into two arrays that line up by index. Static fields hold strings
 * and a tree node that callers share.
 */
using System.Windows.Forms;
using System.Data.SqlClient;

namespace wendan
{
    class class2
    {
        public static string caigou;


        public static string wendangid;
        public static string nodetext;
        public static string nodetag;


        /// <summary>
        /// 清空控件文本
        /// </summary>
        /// <param name="groupbox1"></param>
        public static void qingkong(Panel groupbox1)
        {
            foreach (Control c in groupbox1.Controls)
            {
                // A control's ToString begins with its full type name, such as
                // System.Windows.Forms.TextBox, so a match past position zero picks text boxes and
                // any type whose name contains TextBox.
                if (c.ToString().IndexOf("TextBox") > 0)
                {
                    c.Text = "";
                }
                if (c.ToString().IndexOf("ComboBox") > 0)
                {
                    c.Text = "";
                }
                
                
                c.DataBindings.Clear();
                

            }
        }



        /// <summary>
        /// 主图节点
        /// </summary>
        public static TreeNode zhuti;


        public static string[] getzhiduan(Panel groupBox1)//获取所有文本相框控件的名称
        {

            // The array is sized for all controls, so when the panel holds other controls its
            // trailing entries stay null.
            string[] str = new string[groupBox1.Controls.Count];
            int a = 0;
            foreach (Control c in groupBox1.Controls)//获取文件库内所有文本框的名称
            {
                if (c.ToString().IndexOf("TextBox") > 0)
                {
                    str[a] = c.Name;
                    a++;
                }


            }
            return str;
        }

        public static string[] GETSHUJU(Panel groupBox1)//获取所有文本框的内容
        {

            string[] str = new string[groupBox1.Controls.Count];
            int a = 0;
            foreach (Control c in groupBox1.Controls)//获取文件库内所有文本框的数据
            {
                if (c.ToString().IndexOf("TextBox") > 0)
                {
                    // Each single quote becomes four slashes before the value is stored.
                    str[a] = c.Text.Replace("'", "////");
                    a++;
                }


            }
            return str;
        }



    }
}
