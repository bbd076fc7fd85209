/*
 * Loads the worksheet Sheet1 of an Excel workbook at the given path into a new DataSet through the
 * Jet OLE DB provider.
 */
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data;
using System.Data.SqlClient;


namespace wendan
{
    class class3
    {
       
        public static string tupianid = "";
        public static string riqi;

        /// <summary>
        /// 导入excel表格
        /// </summary>
        /// <param name="filepath">excel表格的路径</param>
        /// <returns>返回一个表</returns>
        public static DataSet importexcel(string filepath)
        {

           // The path goes into the connection string unchanged, and Excel 8.0 selects the older
           // binary workbook format.
           string sConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;" +
               "Data Source=" + filepath +
               ";Extended Properties=Excel 8.0";//可以打开excel的任何连接语句
           string strCom = "SELECT * FROM [Sheet1$]";//这是所要选择的表
           OleDbConnection myConn = new OleDbConnection(sConnectionString);
           OleDbCommand myCommand = new OleDbCommand(strCom, myConn);
           OleDbDataAdapter myAdapter = new OleDbDataAdapter(myCommand);


           DataSet myDataSet = new DataSet();
           // Fill opens and closes the connection itself, and the rows land in a table named
           // [Sheet1$].
           myAdapter.Fill(myDataSet, "[Sheet1$]");

           return myDataSet;

           
    }


    }
}
