/*
 * Keeps account records in a LocalAccountInfo table, each a text Account_ID next to a binary blob
 * of account data. The class carries its own CREATE TABLE text for that table and a sqlite_master
 * query that reports whether it exists. Add, Update and Delete write single rows, and GetModel and
 * GetListArray read rows back through ReaderBind, closing the reader in finally blocks.
 */
using System;
using System.Collections.Generic;
using Solredex.CC.SQLite;
using System.Data.SQLite;
using System.Data;

using Solredex.CC.MainModel;
using Solredex.CC.DigitalHelper;
namespace Solredex.CC.MainService
{
    /// <summary>
    /// 数据访问类:LocalAccountInfo
    /// </summary>
    public class LocalAccountInfoDAL
    {
        private SQLiteProvider m_SqlProvider;
        /// <summary>
        /// DDL for this class's table, run by CreateTable; without IF NOT EXISTS it fails when the
        /// table is already there.
        /// </summary>
        public string CreateChatMessagesTable = "CREATE TABLE LocalAccountInfo(ID INTEGER PRIMARY KEY AUTOINCREMENT,Account_ID TEXT,AccountInfo BLOB)";
        /// <summary>
        /// Counts entries named LocalAccountInfo in sqlite_master, so its scalar result is 1 when
        /// the table exists and 0 when it does not.
        /// </summary>
        public string SelectChatMessagesTable = " SELECT count(*) from sqlite_master WHERE type='table'  AND  name='LocalAccountInfo' ";

        public LocalAccountInfoDAL(String path)
        {
            m_SqlProvider = new SQLiteProvider("Data Source=" + path + ";FailIfMissing=false; ");
        }
        /// <summary>
        /// 创建数据表
        /// </summary>
        public void CreateTable()
        {
            m_SqlProvider.ExecuteNonQuery(CreateChatMessagesTable);
        }

        /// <summary>
        /// 增加一个LocalAccountInfo
        /// </summary>
        /// <param name="model">LocalAccountInfo实体</param>
        /// <returns>受影响的行数</returns>
        public int Add(Solredex.CC.MainModel.LocalAccountInfoModel model)
        {
            // ID is written from the model, so the caller picks the key instead of AUTOINCREMENT;
            // an ID already in the table breaks the primary key and the insert fails.
            string sql = " insert into LocalAccountInfo(ID,Account_ID,AccountInfo) values (@ID,@Account_ID,@AccountInfo) ";
            // The blob parameter is typed as binary so the byte array is stored as a BLOB.
            SQLiteParameter p = new SQLiteParameter("@AccountInfo", DbType.Binary);
            p.Value = model.AccountInfo;
            SQLiteParameter[] parameters = {
                new SQLiteParameter("@ID", model.ID),
                new SQLiteParameter("@Account_ID", model.Account_ID),
                p
            };
            object returnValue = m_SqlProvider.ExecuteNonQuery(sql, parameters);
            int rowsAffected = 0;
            // A null result, or one that does not parse as an int, is reported as 0 rows.
            if (returnValue == null || !int.TryParse(returnValue.ToString(), out rowsAffected))
            {
                return 0;
            }
            else
            {
                return rowsAffected;
            }
        }
        /// <summary>
        /// 更新一个LocalAccountInfo
        /// </summary>
        /// <param name="model">LocalAccountInfo实体</param>
        public void Update(Solredex.CC.MainModel.LocalAccountInfoModel model)
        {
            // Both Account_ID and the blob are replaced on the row whose ID matches model.ID; no
            // row changes when that ID is absent.
            string sql = " update LocalAccountInfo set Account_ID=@Account_ID,AccountInfo=@AccountInfo"
              + "  WHERE Id='" + model.ID + "' ";
            SQLiteParameter p = new SQLiteParameter("@AccountInfo", DbType.Binary);
            p.Value = model.AccountInfo;
            SQLiteParameter[] parameters = {
                new SQLiteParameter("@Account_ID", model.Account_ID),
                p
            };
            m_SqlProvider.ExecuteNonQuery(sql, parameters);
        }
        /// <summary>
        /// 删除LocalAccountInfo
        /// </summary>
        /// <param name="WM_ID"></param>
        public void Delete(int WM_ID)
        {
            string sql = "  delete from LocalAccountInfo where ID='" + WM_ID + "' ";
            m_SqlProvider.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 得到实体模型
        /// </summary>
        public Solredex.CC.MainModel.LocalAccountInfoModel GetModel(int WM_ID)
        {
            string sql = "select ID,Account_ID,AccountInfo  FROM  LocalAccountInfo where ID=" + WM_ID + " ";
            Solredex.CC.MainModel.LocalAccountInfoModel model = null;
            IDataReader dataReader = m_SqlProvider.ExecuteReader(sql);
            try
            {
                // Returns null when no row has the ID.
                if (dataReader.Read())
                {
                    model = ReaderBind(dataReader);
                }
            }
            finally
            {
                dataReader.Close();
            }
            return model;
        }

        /// <summary>
        /// 获得本地账户列表
        /// </summary>
        public List<Solredex.CC.MainModel.LocalAccountInfoModel> GetListArray(string strWhere)
        {
            string sql = " select ID,Account_ID,AccountInfo  FROM  LocalAccountInfo ";
            // strWhere is raw SQL after WHERE; pass an empty string for no filter, since a null
            // makes Trim throw. There is no ORDER BY, so rows come back in whatever order SQLite
            // returns them.
            if (strWhere.Trim() != "")
            {
                sql = sql + " where " + strWhere;
            }
            List<Solredex.CC.MainModel.LocalAccountInfoModel> List = new List<Solredex.CC.MainModel.LocalAccountInfoModel>();
            IDataReader dataReader = m_SqlProvider.ExecuteReader(sql);
            try
            {
                while (dataReader.Read())
                {
                    List.Add(ReaderBind(dataReader));
                }
            }
            finally
            {
                dataReader.Close();
            }
            return List;
        }



        /// <summary>
        /// 将dataReader转化为实体模型
        /// </summary>
        public Solredex.CC.MainModel.LocalAccountInfoModel ReaderBind(IDataReader dataReader)
        {
            Solredex.CC.MainModel.LocalAccountInfoModel model = new Solredex.CC.MainModel.LocalAccountInfoModel();
            object ogid = dataReader["ID"];
            if (ogid != null && ogid != DBNull.Value)
            {
                model.ID = int.Parse(ogid.ToString());
            }
            // Account_ID is stored as TEXT but parsed with int.Parse, so a NULL or non-numeric
            // value throws FormatException and ends the whole read.
            model.Account_ID = int.Parse(dataReader["Account_ID"].ToString());
            // A NULL AccountInfo makes this cast throw, so each row needs a blob.
            model.AccountInfo = (byte[])dataReader["AccountInfo"];
            return model;
        }

    }
}
