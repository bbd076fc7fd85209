/*
 * Static helpers that run all reads and writes against the password-protected database file in the
 * application's start-up folder. Each method opens its own connection through conn(), builds SQL
 * text by joining caller-supplied table names, fields and clauses, and then fills a DataSet or
 * runs one command. Insert and update helpers add values as positional "?" parameters in the same
 * order their field lists are built. Writes run inside a transaction that is committed right after
 * the command. File content is stored in and read back from the FileOLE column of the File table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using System.IO;

namespace wendan
{
    class class1
    {
        //数据库连接
        public static OleDbConnection conn()
        {
            String connStr = @"Provider=Microsoft.Jet.OLEDB.4.0;Data Source = '" + Application.StartupPath + "\\database.mdb';Jet OLEDB:Database Password='<database-password>';User ID=Admin";
            OleDbConnection conn = new OleDbConnection(connStr);
            conn.Close();
            conn.Open();

            return conn;
        }
        public static DataSet notetree()//生成文档目录
        {
            // Reads every row of mulu into a table named "aaa"; callers that use Tables[0] do not
            // depend on that name.
            string sql = "SELECT * FROM mulu";
            DataSet ds = new DataSet();
            using OleDbConnection lianjie = conn();
            OleDbDataAdapter da = new OleDbDataAdapter(sql, lianjie);
            da.Fill(ds, "aaa");
            return ds;
        }
         //全局查询
        public static DataSet chaxun(string biao,string str)
        {
            // The columns id, title and WriteTime come back under the Chinese aliases, so callers
            // must read them by those names. The text in str is appended after the table name
            // unchanged and can hold any trailing clause, such as a WHERE or ORDER BY.
            string sql = "SELECT id as 序号,title as 主题,WriteTime as 加入时间,data,typeid1 FROM " + biao + " " + str;
            DataSet ds = new DataSet();
            using OleDbConnection lianjie = conn();
            OleDbDataAdapter da = new OleDbDataAdapter(sql, lianjie);
            da.Fill(ds, "aaa");
            return ds;
        }

        //自己写的sql查询
        public static DataSet chaxun(string str)
        {
            // Runs whatever SELECT text the caller passes and returns the result as table "aaa".
            string sql = str;
            DataSet ds = new DataSet();
            using OleDbConnection lianjie = conn();
            OleDbDataAdapter da = new OleDbDataAdapter(sql, lianjie);
            da.Fill(ds, "aaa");
            return ds;
        }

        public static int maxnote()//查询文档目录最大值
        {
            string sql = "SELECT max(zimu) FROM mulu";
            DataSet ds = new DataSet();
            using OleDbConnection lianjie = conn();
            OleDbDataAdapter da = new OleDbDataAdapter(sql, lianjie);
            da.Fill(ds, "aaa");
            // MAX over an empty mulu yields DBNull, whose ToString is "", so an empty table
            // returns 0 rather than failing in Convert.
            if (ds.Tables[0].Rows[0][0].ToString() == "") return 0;
            else return Convert.ToInt32(ds.Tables[0].Rows[0][0].ToString());
        }
        public static DataSet notetree(string note)//查询文档目录子目录
        {
            // note is spliced in without quotes, so it must be numeric text; "3" selects the
            // children whose zhumu equals 3.
            string sql = "SELECT * FROM mulu where zhumu = " + note;
            DataSet ds = new DataSet();
            using OleDbConnection lianjie = conn();
            OleDbDataAdapter da = new OleDbDataAdapter(sql, lianjie);
            da.Fill(ds, "aa");
            return ds;
        }

        public static DataSet notetrees()//查询全部文档目录
        {
            string sql = "SELECT * FROM mulu ";
            DataSet ds = new DataSet();
            using OleDbConnection lianjie = conn();
            OleDbDataAdapter da = new OleDbDataAdapter(sql, lianjie);
            da.Fill(ds, "aa");
            return ds;
        }
        public static DataSet item(string biao,string note)//查询关联文档
        {
            // The table name is concatenated, but the zixiangid value is bound through a
            // positional parameter.
            string sql = "SELECT * FROM " + biao + " where zixiangid = ? ";
            DataSet ds = new DataSet();
            using OleDbConnection lianjie = conn();
            OleDbDataAdapter da = new OleDbDataAdapter(sql, lianjie);
            da.SelectCommand.Parameters.AddWithValue("?", note);
            da.Fill(ds, "aa");
            return ds;
        }
        //t添加数据库接口
        public static bool inse(string TABLENAME, string[] ZHIDUAN, string[] SHUJU)
        {
            int i = 0;
            String shuju = "";
            String zhiduan = "";
            List<string> canshu = new List<string>();

            try
            {
                try
                {
                    // The loop ends at the first null field name. If there is none, it ends when
                    // indexing past the array throws and the empty catch swallows the exception,
                    // so the fields already collected are still used.
                    while (ZHIDUAN[i]!=null)
                    {
                        zhiduan = zhiduan + ZHIDUAN[i] + ",";
                        // Every apostrophe in a value is replaced with "////" before it is bound.
                        canshu.Add(SHUJU[i].Replace("'","////"));
                        shuju = shuju + "?,";
                        i++;
                    }
                }
                catch
                { 
                }

                // Trims the trailing comma, so { "a", "b" } gives "a,b" and "?,?". With no fields
                // both strings are empty, Substring throws, and the outer catch returns false.
                zhiduan = zhiduan.Substring(0, zhiduan.Length - 1);
                shuju = shuju.Substring(0, shuju.Length - 1);
                string sql = "INSERT INTO " + TABLENAME + " ("+ zhiduan +")values (" + shuju+ ")";

                using OleDbConnection lianjie = conn();
                OleDbCommand PreStat = new OleDbCommand(sql, lianjie);
                // OleDb binds parameters by position, so the values must be added in the same
                // order as the placeholders built above.
                foreach (string zhi in canshu) PreStat.Parameters.AddWithValue("?", zhi);

                OleDbTransaction OleDBTransaction = PreStat.Connection.BeginTransaction();
                
                // While a local transaction is open on the connection, a command must be enlisted
                // in it before executing, or OleDb throws.
                PreStat.Transaction = OleDBTransaction;
                PreStat.ExecuteNonQuery();
                
                OleDBTransaction.Commit();
                return true;
            }
            catch
            {
                return false;
            }
        }
        //t添加数据库接口
        public static bool inse(string TABLENAME,string ids, string[] ZHIDUAN, DataGridView dg)
        {
            string shuju = "";
            string zhiduan = "" ;
            List<string> canshu = new List<string>();
            if(ids != "")
            {
                shuju = "?,";
                zhiduan = "zixiangid," ;
                canshu.Add(ids);
            }else
            {
                shuju = "";
                zhiduan = "";
            }

            try
            {
                for (int j = 0; j < dg.Rows.Count; j++)
                {
                    // Adding "" turns a null cell value into "", so rows with a null or empty
                    // first cell are skipped.
                    if (dg.Rows[j].Cells[0].Value + "" != "")
                    {
                        for (int k = 0 ; k < ZHIDUAN.Length ;k++)
                        {
                            // A field named riqi takes class3.riqi instead of the grid cell at
                            // that index.
                            if(ZHIDUAN[k] == "riqi")
                            {
                                zhiduan = zhiduan + ZHIDUAN[k] + ",";
                                canshu.Add(class3.riqi + "");
                                shuju = shuju + "?,";
                            }else
                            {
                                zhiduan = zhiduan + ZHIDUAN[k] + ",";
                                canshu.Add(dg.Rows[j].Cells[k].Value + "");
                                shuju = shuju + "?,";
                            }
                            
                        }
                        
                        zhiduan = zhiduan.Substring(0, zhiduan.Length - 1);
                        shuju = shuju.Substring(0, shuju.Length - 1);
                        string sql = "INSERT INTO " + TABLENAME + " ("+ zhiduan +")values (" + shuju+ ")";

                        using OleDbConnection lianjie = conn();
                        OleDbCommand PreStat = new OleDbCommand(sql, lianjie);
                        foreach (string zhi in canshu) PreStat.Parameters.AddWithValue("?", zhi);

                        OleDbTransaction OleDBTransaction = PreStat.Connection.BeginTransaction();

                        PreStat.Transaction = OleDBTransaction;
                        PreStat.ExecuteNonQuery();

                        OleDBTransaction.Commit();
                        // Resets the field, placeholder and value lists to their starting state,
                        // so the next row does not carry over this row's columns.
                        canshu.Clear();
                        if(ids != "")
                        {
                            shuju = "?,";
                            zhiduan = "zixiangid," ;
                            canshu.Add(ids);
                        }else
                        {
                            shuju = "";
                            zhiduan = "";
                        }
                    }
                }
               
                return true;
               
            }
            catch
            {
                return false;
            }
        }
        //单行添加
        public static bool inse1(string TABLENAME, string ids, string[] ZHIDUAN, DataGridViewRow dg)
        {
            string shuju = "";
            string zhiduan = "" ;
            List<string> canshu = new List<string>();
            if(ids != "")
            {
                shuju = "?,";
                zhiduan = "zixiangid," ;
                canshu.Add(ids);
            }else
            {
                shuju = "";
                zhiduan = "";
            }
            try
            {
                        for (int k = 0 ; k < ZHIDUAN.Length ;k++)
                        {
                            if(ZHIDUAN[k] == "riqi")
                            {
                                zhiduan = zhiduan + ZHIDUAN[k] + ",";
                                canshu.Add(class3.riqi + "");
                                shuju = shuju + "?,";
                            }
                            else
                            {
                                zhiduan = zhiduan + ZHIDUAN[k] + ",";
                                canshu.Add(dg.Cells[k].Value.ToString());
                                shuju = shuju + "?,";
                            }
                            
                        }
                        
                        zhiduan = zhiduan.Substring(0, zhiduan.Length - 1);
                        shuju = shuju.Substring(0, shuju.Length - 1);
                        string sql = "INSERT INTO " + TABLENAME + " (" + zhiduan + ")values (" + shuju + ")";
                
                        using OleDbConnection lianjie = conn();
                        OleDbCommand PreStat = new OleDbCommand(sql, lianjie);
                        foreach (string zhi in canshu) PreStat.Parameters.AddWithValue("?", zhi);

                        OleDbTransaction OleDBTransaction = PreStat.Connection.BeginTransaction();

                        PreStat.Transaction = OleDBTransaction;
                        PreStat.ExecuteNonQuery();

                        OleDBTransaction.Commit();
                        // This reset happens after the only insert, just before returning.
                        canshu.Clear();
                        if (ids != "")
                        {
                            shuju = "?,";
                            zhiduan = "zixiangid,";
                            canshu.Add(ids);
                        }
                        else
                        {
                            shuju = "";
                            zhiduan = "";
                        }

                        return true;
               
            }
            catch
            {
                return false;
            }
        }
        //上传文件 （)
        public static void shangchuan(string filename, string RecordID, string type)
        {
            FileInfo file = new FileInfo(filename);
            if (file.Exists)//如果存在该文件
            {
                byte[] img = null;
                Int32 iRet = 0;
                using (FileStream str = file.OpenRead())
                {
                    // The buffer is sized to the whole file and filled by one Read call.
                    img = new byte[file.Length];
                    str.Read(img, 0, (Int32)file.Length);
                }
                // RecordID goes into the SQL as-is and FileSize as a quoted literal. OleDb ignores
                // the @ names and matches the three parameters by position, so they must stay in
                // FileName, FileType, FileData order.
                string sql = "INSERT INTO File  ( RecordID, FileName, FileType,FileSize,FileOLE )  VALUES ("+ RecordID + ",@FileName,@FileType,'" + file.Length + "',@FileData)";
                
                using OleDbConnection lianjie = conn();
                OleDbCommand cmd = new OleDbCommand(sql, lianjie);
                cmd.Parameters.AddWithValue("@FileName", file.Name);
                cmd.Parameters.AddWithValue("@FileType", type);
                cmd.Parameters.AddWithValue("@FileData", img);
                OleDbDataReader dr = cmd.ExecuteReader();
                if (dr.Read())
                {
                    iRet = int.Parse(dr.GetValue(0).ToString());
                }
                dr.Close();
                cmd.Dispose();
            }
        }

        //文件下载
        public static void downfile(string id)
        {
            // Looks up the row by its own id, not by RecordID.
            string sql = "SELECT * FROM File  WHERE id=" + id;
            using OleDbConnection lianjie = conn();
            OleDbDataAdapter da = new OleDbDataAdapter(sql, lianjie);
            DataSet ds = new DataSet();

            byte[] img = null;

            da.Fill(ds, "baobiao");
            // Reads the name from the first row, so an id with no match throws here.
            // Path.GetFileName drops any folder part, so the copy always lands in the start-up
            // folder.
            string filename = Application.StartupPath + "\\" + Path.GetFileName(ds.Tables[0].Rows[0]["filename"].ToString());

            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                // If several rows match, the last non-null FileOLE wins; a null column leaves img
                // as null and no file is written.
                if (dr["FileOLE"] != DBNull.Value)
                    img = (byte[])dr["FileOLE"];
            }

            ds.Dispose();
            da.Dispose();
            if (img != null)
            {
                FileInfo file = new FileInfo(filename);
                // FileInfo.Create overwrites any existing file of the same name.
                using (FileStream str = file.Create())
                {
                    str.Write(img, 0, img.Length);
                }
            }
        }
        //获取文件流,并转换成字节
        public static byte[] down(string id)
        {
            // Matches on RecordID and returns the last non-null FileOLE among the matches, or null
            // when none has content.
            string sql = "SELECT * FROM File  WHERE RecordID=" + id;
            using OleDbConnection lianjie = conn();
            OleDbDataAdapter da = new OleDbDataAdapter(sql, lianjie);
            DataSet ds = new DataSet();

            byte[] img = null;

            da.Fill(ds, "baobiao");
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                if (dr["FileOLE"] != DBNull.Value)
                    img = (byte[])dr["FileOLE"];
            }

            ds.Dispose();
            da.Dispose();

            return img;
        }
        /// <summary>
        /// The caller supplies everything after UPDATE: table, SET list and WHERE clause. Returns
        /// false if building or running the command throws.
        /// </summary>
        public static bool updata(string str)
        {
            try
            {
                string sql = " UPDATE " + str;

                using OleDbConnection lianjie = conn();
                OleDbCommand PreStat = new OleDbCommand(sql, lianjie);

                OleDbTransaction OleDBTransaction = PreStat.Connection.BeginTransaction();

                PreStat.Transaction = OleDBTransaction;
                PreStat.ExecuteNonQuery();

                OleDBTransaction.Commit();
                return true;

            }
            catch
            {
                return false;
            }
        }
        //删除
        public static bool del(string biao, string wendangid)
        {
            try
            {
                string sql = "DELETE FROM " + biao + " WHERE id= " + wendangid;
                // The File table is keyed by RecordID here, so every file attached to that record
                // is removed; other tables delete by id.
                if (biao == "File") sql = "DELETE FROM " + biao + " WHERE RecordID= " + wendangid;
                using OleDbConnection lianjie = conn();
                OleDbCommand PreStat = new OleDbCommand(sql, lianjie);

                OleDbTransaction OleDBTransaction = PreStat.Connection.BeginTransaction();

                PreStat.Transaction = OleDBTransaction;
                PreStat.ExecuteNonQuery();

                OleDBTransaction.Commit();
                return true;

            }
            catch
            {
                return false;
            }
        }
        //编辑笔记的文件修改
        public static bool updata1(string biaoming, string[] zhiduan, DataGridViewRow dg)
        {
            string zhi = "";
            List<string> canshu = new List<string>();
            for (int i = 0; i < zhiduan.Length; i++)
            {
                // Null field names are skipped, but the cell index still follows the field index;
                // { "title", null, "data" } gives "title=?,data=?" bound to cells 0 and 2.
                if (zhiduan[i] != null)
                {
                    canshu.Add(dg.Cells[i].Value.ToString());
                    zhi = zhi + zhiduan[i] + "=?,";
                }
            }
            zhi = zhi.Substring(0, zhi.Length- 1);
            // The id comes from cell 6 regardless of the field list, so the grid row must hold the
            // record id at that position.
            string sql = " UPDATE " + biaoming + " SET " + zhi + " where id=" +  dg.Cells[6].Value.ToString();
            using OleDbConnection lianjie = conn();
            OleDbCommand PreStat = new OleDbCommand(sql, lianjie);
            foreach (string zhi1 in canshu) PreStat.Parameters.AddWithValue("?", zhi1);
            OleDbTransaction OleDBTransaction = PreStat.Connection.BeginTransaction();
            PreStat.Transaction = OleDBTransaction;
            PreStat.ExecuteNonQuery();
            OleDBTransaction.Commit();
            zhi = "";
            return true;

        }
    }

}
