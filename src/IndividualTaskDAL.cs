/*
 * Reads and writes the IndividualTask table of one SQLite file. Add, Update and Delete send single
 * statements, while GetModel, GetListArray and GetListMonthDistinct run queries and turn rows into
 * IndividualTaskModel objects. Times are written as yyyy-MM-dd HH:mm:ss text, so ordering and
 * SQLite's date() work on them, and ReaderBind parses them back with DigitalConvert.ToDateTime.
 * Each query closes or disposes its reader even when binding a row throws.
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
    /// 个人便签
    /// </summary>
    public class IndividualTaskDAL
    {
        private SQLiteProvider m_SqlProvider;
        public IndividualTaskDAL(String path)
        {
            m_SqlProvider = new SQLiteProvider("Data Source=" + path + ";FailIfMissing=false;");
        }

        /// <summary>
        /// 增加一个便签
        /// </summary>
        /// <param name="model">便签实体</param>
        /// <returns>受影响的行数</returns>
        public int Add(Solredex.CC.MainModel.IndividualTaskModel model)
        {
            // ID is left out so SQLite assigns the next AUTOINCREMENT value.
            string sql = " insert into IndividualTask(Title,IndividualTaskTime,Remarks) values (@Title,@IndividualTaskTime,@Remarks) ";
            SQLiteParameter[] parameters = {
                new SQLiteParameter("@Title", model.Title),
                new SQLiteParameter("@IndividualTaskTime", model.IndividualTaskTime.ToString("yyyy-MM-dd HH:mm:ss")),
                new SQLiteParameter("@Remarks", model.Remarks)
            };

            object returnValue = m_SqlProvider.ExecuteNonQuery(sql, parameters);
            int rowsAffected = 0;
            // The provider's result is read through its text form; a value that does not parse as
            // an int is reported as 0 rows.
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
        /// 更新一个便签
        /// </summary>
        /// <param name="model">便签实体</param>
        public void Update(Solredex.CC.MainModel.IndividualTaskModel model)
        {
            // The row is picked by model.ID, so the model must carry the ID it was read with; with
            // no matching ID nothing changes.
            string sql = " update IndividualTask set Title=@Title,IndividualTaskTime=@IndividualTaskTime,Remarks=@Remarks"
             + "  WHERE ID='" + model.ID + "' ";
            SQLiteParameter[] parameters = {
                new SQLiteParameter("@Title", model.Title),
                new SQLiteParameter("@IndividualTaskTime", model.IndividualTaskTime.ToString("yyyy-MM-dd HH:mm:ss")),
                new SQLiteParameter("@Remarks", model.Remarks)
            };

            m_SqlProvider.ExecuteNonQuery(sql, parameters);
        }

        /// <summary>
        /// 删除便签
        /// </summary>
        /// <param name="WM_ID"></param>
        public void Delete(int WM_ID)
        {
            string sql = "  delete from IndividualTask where ID='" + WM_ID + "' ";
            m_SqlProvider.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 得到实体模型
        /// </summary>
        public Solredex.CC.MainModel.IndividualTaskModel GetModel(int WM_ID)
        {
            string sql = "select ID,Title,IndividualTaskTime,Remarks  FROM  IndividualTask where ID=" + WM_ID + " ";
            Solredex.CC.MainModel.IndividualTaskModel model = null;
            IDataReader dataReader = m_SqlProvider.ExecuteReader(sql);
            try
            {
                // Only the first row is bound; when no row has the ID the method returns null.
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
        /// 获得便签列表
        /// </summary>
        public List<Solredex.CC.MainModel.IndividualTaskModel> GetListArray(string strWhere)
        {
            string sql = " select ID,Title,IndividualTaskTime,Remarks  FROM  IndividualTask ";
            // strWhere is appended as raw SQL after WHERE, so it must be a valid condition on the
            // table's columns; pass an empty string, not null, for no filter, since Trim is called
            // on it.
            if (strWhere.Trim() != "")
            {
                sql = sql + " where " + strWhere;
            }
            // Highest ID first, which with AUTOINCREMENT keys puts the most recently added task
            // first.
            sql = sql + " order by  ID desc ";
            List<Solredex.CC.MainModel.IndividualTaskModel> List = new List<Solredex.CC.MainModel.IndividualTaskModel>();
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
        /// 获得便签日期列表(去重)
        /// </summary>
        public List<Solredex.CC.MainModel.IndividualTaskModel> GetListMonthDistinct(string strWhere)
        {
            // date() cuts each stored time to its yyyy-MM-dd day and DISTINCT keeps one row per
            // day, e.g. tasks at 09:00 and 18:00 on the same day yield a single entry.
            string sql = " select DISTINCT date(IndividualTaskTime) as IndividualTaskTime    FROM  IndividualTask   ";
            if (strWhere.Trim() != "")
            {
                // The filter applies to the raw task rows before they are reduced to days.
                sql = sql + " where " + strWhere;
            }
            // Sorting yyyy-MM-dd text ascending gives the days in calendar order.
            sql = sql + " order by  IndividualTaskTime asc ";
            List<Solredex.CC.MainModel.IndividualTaskModel> List = new List<Solredex.CC.MainModel.IndividualTaskModel>();
            using (IDataReader dataReader = m_SqlProvider.ExecuteReader(sql))
            {
                while (dataReader.Read())
                {
                    // Each returned model carries only the day in IndividualTaskTime; its ID,
                    // Title and Remarks keep their default values.
                    Solredex.CC.MainModel.IndividualTaskModel model = new Solredex.CC.MainModel.IndividualTaskModel();
                    model.IndividualTaskTime = DigitalConvert.ToDateTime(dataReader["IndividualTaskTime"].ToString());
                    List.Add(model);
                }
            }
            return List;
        }


        /// <summary>
        /// 将dataReader转化为实体模型
        /// </summary>
        public Solredex.CC.MainModel.IndividualTaskModel ReaderBind(IDataReader dataReader)
        {
            Solredex.CC.MainModel.IndividualTaskModel model = new Solredex.CC.MainModel.IndividualTaskModel();
            // A NULL ID leaves model.ID at its default instead of reaching int.Parse.
            object ogid = dataReader["ID"];
            if (ogid != null && ogid != DBNull.Value)
            {
                model.ID = int.Parse(ogid.ToString());
            }
            // A NULL Title or Remarks becomes an empty string, because DBNull converts to empty
            // text.
            model.Title = dataReader["Title"].ToString();
            model.IndividualTaskTime = DigitalConvert.ToDateTime(dataReader["IndividualTaskTime"].ToString());
            model.Remarks = dataReader["Remarks"].ToString();
            return model;
        }


    }
}
