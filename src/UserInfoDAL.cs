/*
 * Keeps contact cards in the UserInfo table, keyed by a long CarteID with the card stored as a
 * binary blob. Create is the combined write path: it asks IsExcete whether the key is present and
 * then calls Update or Add. Delete removes one card, DeleteAll empties the table, and GetModel and
 * GetListArray read cards back through ReaderBind.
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
    /// 服务客户端本地数据存储
    /// </summary>
    public class UserInfoDAL
    {
        private SQLiteProvider m_SqlProvider;
        public UserInfoDAL(String path)
        {
            m_SqlProvider=new SQLiteProvider ("Data Source=" + path + ";FailIfMissing=false; ");
        }

        #region  ExecuteSql

        /// <summary>
        /// 增加一个UserInfo
        /// </summary>
        /// <param name="model">UserInfo实体</param>
        /// <returns>受影响的行数</returns>
        public int Add(Solredex.CC.MainModel.CarteInfoModel model)
        {
            // CarteID is written into the SQL text while the card bytes go through the binary
            // @data parameter; the table has no primary key, so two Add calls for one CarteID
            // store two rows.
            string sql = " insert into UserInfo(CarteID,Carte) values ('" + model.CarteID + "',@data)";
            SQLiteParameter p = new SQLiteParameter("@data", DbType.Binary);
            p.Value = model.Carte;

            object returnValue = m_SqlProvider.ExecuteNonQuery(sql, p);
            int rowsAffected = 0;
            // A result that does not parse as an int is reported as 0 rows.
            if (!int.TryParse(returnValue.ToString(), out rowsAffected))
            {
                return 0;
            }
            else
            {
                return rowsAffected;
            }
        }
        /// <summary>
        /// 有则更新，没有则创建
        /// </summary>
        /// <param name="model"></param>
        public void Create(Solredex.CC.MainModel.CarteInfoModel model)
        {
            // An existing CarteID has its card replaced in place; an unknown one is inserted.
            if (IsExcete(model.CarteID))
            {
                Update(model);
            }
            else
            {
                Add(model);
            }
        }

        /// <summary>
        /// 更新一个UserInfo
        /// </summary>
        /// <param name="model">UserInfo实体</param>
        public void Update(Solredex.CC.MainModel.CarteInfoModel model)
        {
            // Only the blob changes, on every row with this CarteID.
            string sql = " update UserInfo set Carte=@data where  CarteID='" + model.CarteID + "' ";
            SQLiteParameter p = new SQLiteParameter("@data", DbType.Binary);
            p.Value = model.Carte;
            m_SqlProvider.ExecuteNonQuery(sql, p);
        }

        /// <summary>
        /// 删除UserInfo
        /// </summary>
        /// <param name="WM_ID"></param>
        public void Delete(long WM_ID)
        {
            // Removes every row with this CarteID; an unknown ID changes nothing.
            string sql = "  delete from UserInfo where CarteID='" + WM_ID + "' ";
            m_SqlProvider.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 删除所有数据
        /// </summary>
        public void DeleteAll()
        {
            // WHERE 1=1 matches all rows, so this empties the table but keeps it.
            string sql = " delete from UserInfo where 1=1 ";
            m_SqlProvider.ExecuteNonQuery(sql);
        }
        #endregion

        #region 

        /// <summary>
        /// 得到实体模型
        /// </summary>
        public Solredex.CC.MainModel.CarteInfoModel GetModel(long WM_ID)
        {
            string sql = "select CarteID,Carte  FROM  UserInfo where CarteID=" + WM_ID + " ";
            Solredex.CC.MainModel.CarteInfoModel model = null;
            IDataReader dataReader = m_SqlProvider.ExecuteReader(sql);
            try
            {
                // Returns null when no card has that ID; with several rows for one ID, the first
                // row read is used.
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
        /// 是否存在
        /// </summary>
        /// <param name="WM_ID"></param>
        /// <returns></returns>
        public bool IsExcete(long WM_ID)
        {
            string sql = "select CarteID,Carte  FROM  UserInfo where CarteID=" + WM_ID + " ";

            // The scalar is the first column of the first row, so the card counts as present
            // whenever a matching row comes back.
            object obj = m_SqlProvider.ExecuteScalar(sql);
            if (obj != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 获得名片列表
        /// </summary>
        public List<Solredex.CC.MainModel.CarteInfoModel> GetListArray(string strWhere)
        {
            string sql = " select CarteID,Carte  FROM  UserInfo ";
            // strWhere is raw SQL after WHERE; an empty string lists all cards.
            if (strWhere.Trim() != "")
            {
                sql = sql + " where " + strWhere;
            }
            List<Solredex.CC.MainModel.CarteInfoModel> List = new List<Solredex.CC.MainModel.CarteInfoModel>();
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
        public Solredex.CC.MainModel.CarteInfoModel ReaderBind(IDataReader dataReader)
        {
            Solredex.CC.MainModel.CarteInfoModel model = new Solredex.CC.MainModel.CarteInfoModel();
            object ogid = dataReader["CarteID"];
            if (ogid != null && ogid != DBNull.Value)
            {
                // CarteID is parsed as long, matching the long keys taken by Delete, GetModel and
                // IsExcete.
                model.CarteID = long.Parse(ogid.ToString());
            }
            // A NULL Carte makes this cast throw, so each stored card needs bytes.
            model.Carte = (byte[])dataReader["Carte"];
            return model;
        }
        #endregion

    }
}
