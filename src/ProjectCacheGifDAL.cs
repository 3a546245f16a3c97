/*
 * Loads cached GIF images from the ProjectCacheGif table as name and byte-array pairs. Only
 * reading is offered: GetListArray builds and runs the query, and ReaderBind turns each row into a
 * ProjectCacheGifModel.
 */
using System;
using System.Collections.Generic;
using Solredex.CC.SQLite;
using System.Data;

using Solredex.CC.MainModel;

namespace Solredex.CC.MainService
{
    /// <summary>
    /// 数据访问类:ProjectCacheGif
    /// </summary>
    public class ProjectCacheGifDAL
    {
        private SQLiteProvider m_SqlProvider;
        public ProjectCacheGifDAL(String path)
        {
            m_SqlProvider = new SQLiteProvider("Data Source=" + path + ";FailIfMissing=false; ");
        }
        /// <summary>
        /// 获得缓存图片列表
        /// </summary>
        public List<Solredex.CC.MainModel.ProjectCacheGifModel> GetListArray(string strWhere)
        {
            List<Solredex.CC.MainModel.ProjectCacheGifModel> List = new List<Solredex.CC.MainModel.ProjectCacheGifModel>();
            // Any exception here, from a bad filter, a missing table or a failed cast, is caught
            // and dropped, so the caller gets the rows bound before the failure, possibly an empty
            // list, instead of an error.
            try
            {
                string sql = " select ID,Name,Binarys  FROM  ProjectCacheGif ";
                if (strWhere.Trim() != "")
                {
                    // strWhere goes in as raw SQL after WHERE; an empty string means no filter.
                    sql = sql + " where " + strWhere;
                }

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
            }
            catch (Exception)
            {

            }
            return List;
        }




        /// <summary>
        /// 将dataReader转化为实体模型
        /// </summary>
        public Solredex.CC.MainModel.ProjectCacheGifModel ReaderBind(IDataReader dataReader)
        {
            Solredex.CC.MainModel.ProjectCacheGifModel model = new Solredex.CC.MainModel.ProjectCacheGifModel();
            object ogid = dataReader["ID"];
            if (ogid != null && ogid != DBNull.Value)
            {
                model.ID = int.Parse(ogid.ToString());
            }
            model.Name = dataReader["Name"].ToString();
            // A NULL Binarys value makes this cast throw, which GetListArray catches, ending the
            // read at that row.
            model.Binarys = (byte[])dataReader["Binarys"];
            return model;
        }


    }
}
