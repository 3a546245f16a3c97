/*
 * Stores reminders in the Remind table and finds the ones due at a given moment. Add, Update and
 * Delete write single rows with times as yyyy-MM-dd HH:mm:ss text. GetListArray(string) lists
 * reminders, and GetListArray(DateTime) picks those whose time matches the passed moment by a rule
 * chosen from each row's Type. ReaderBind turns each row into a RemindModel for every reader
 * method.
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
    /// 提醒
    /// </summary>
    public class RemindDAL
    {
        private SQLiteProvider m_SqlProvider;
        public RemindDAL(String path)
        {
            m_SqlProvider = new SQLiteProvider("Data Source=" + path + ";FailIfMissing=false;");
        }

        /// <summary>
        /// 增加一个提醒
        /// </summary>
        /// <param name="model">提醒实体</param>
        /// <returns>受影响的行数</returns>
        public int Add(Solredex.CC.MainModel.RemindModel model)
        {
            // ID is left to AUTOINCREMENT, and CreateTime is written only here, since Update never
            // touches it.
            string sql = " insert into Remind(Title,Type,Week,RemindTime,Remarks,SoundFileUrl,CreateTime,IsOpen) values (@Title,@Type,@Week,@RemindTime,@Remarks,@SoundFileUrl,@CreateTime,@IsOpen) ";
            SQLiteParameter[] parameters = {
                new SQLiteParameter("@Title", model.Title),
                new SQLiteParameter("@Type", model.Type),
                new SQLiteParameter("@Week", model.Week),
                new SQLiteParameter("@RemindTime", model.RemindTime.ToString("yyyy-MM-dd HH:mm:ss")),
                new SQLiteParameter("@Remarks", model.Remarks),
                new SQLiteParameter("@SoundFileUrl", model.SoundFileUrl),
                new SQLiteParameter("@CreateTime", model.CreateTime.ToString("yyyy-MM-dd HH:mm:ss")),
                new SQLiteParameter("@IsOpen", model.IsOpen)
            };

            object returnValue = m_SqlProvider.ExecuteNonQuery(sql, parameters);
            int rowsAffected = 0;
            // The provider's result is parsed through its text form; a value that does not parse
            // gives 0.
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
        /// 更新一个提醒
        /// </summary>
        /// <param name="model">提醒实体</param>
        public void Update(Solredex.CC.MainModel.RemindModel model)
        {
            // Every column but CreateTime is overwritten on the row whose ID matches model.ID.
            string sql = " update Remind set Title=@Title,Type=@Type,Week=@Week,RemindTime=@RemindTime,Remarks=@Remarks,SoundFileUrl=@SoundFileUrl,IsOpen=@IsOpen"
              + "  WHERE Id='" + model.ID + "' ";
            SQLiteParameter[] parameters = {
                new SQLiteParameter("@Title", model.Title),
                new SQLiteParameter("@Type", model.Type),
                new SQLiteParameter("@Week", model.Week),
                new SQLiteParameter("@RemindTime", model.RemindTime.ToString("yyyy-MM-dd HH:mm:ss")),
                new SQLiteParameter("@Remarks", model.Remarks),
                new SQLiteParameter("@SoundFileUrl", model.SoundFileUrl),
                new SQLiteParameter("@IsOpen", model.IsOpen)
            };

            m_SqlProvider.ExecuteNonQuery(sql, parameters);
        }

        /// <summary>
        /// 删除提醒
        /// </summary>
        /// <param name="WM_ID"></param>
        public void Delete(int WM_ID)
        {
            string sql = "  delete from Remind where ID='" + WM_ID + "' ";
            m_SqlProvider.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 得到实体模型
        /// </summary>
        public Solredex.CC.MainModel.RemindModel GetModel(int WM_ID)
        {
            string sql = "select ID,Title,Type,Week,RemindTime,Remarks,SoundFileUrl,CreateTime,IsOpen  FROM  Remind where ID=" + WM_ID + " ";
            Solredex.CC.MainModel.RemindModel model = null;
            IDataReader dataReader = m_SqlProvider.ExecuteReader(sql);
            try
            {
                // Returns null when no reminder has that ID.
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
        /// 获得提醒列表
        /// </summary>
        public List<Solredex.CC.MainModel.RemindModel> GetListArray(string strWhere)
        {
            string sql = " select ID,Title,Type,Week,RemindTime,Remarks,SoundFileUrl,CreateTime,IsOpen  FROM  Remind ";
            if (strWhere.Trim() != "")
            {
                // strWhere is raw SQL after WHERE; an empty string lists all reminders.
                sql = sql + " where " + strWhere;
            }
            // Highest ID first, so the most recently added reminders lead.
            sql = sql + " order by ID desc ";
            List<Solredex.CC.MainModel.RemindModel> List = new List<Solredex.CC.MainModel.RemindModel>();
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
        /// 获得当前提醒数据
        /// </summary>
        /// <returns></returns>
        public List<Solredex.CC.MainModel.RemindModel> GetListArray(DateTime dt)
        {
            // Type 2 rows are matched on full date and time: RemindTime text must lie between dt
            // and dt plus 50 seconds, e.g. with dt at 08:30:00 a reminder for 08:30:40 that day
            // matches and one for 08:30:55 does not.
            string sql = "  select ID,Title,Type,Week,RemindTime,Remarks,SoundFileUrl,CreateTime,IsOpen  FROM  Remind  where (Type='2') AND (RemindTime between @Now and @Later) ";
            // Type 1 rows compare only the time of day, so they match on any date when
            // RemindTime's clock time falls within the minute starting at dt.
            sql = sql + " UNION  select ID,Title,Type,Week,RemindTime,Remarks,SoundFileUrl,CreateTime,IsOpen  FROM  Remind  where (Type='1') AND (time(RemindTime) between time(@Now) and time(@Now,'+1 minute')) ";
            // Type 3 rows use the same one-minute time check and also need dt's weekday bit set in
            // their Week mask; UNION merges the three sets and drops duplicate rows.
            sql = sql + " UNION  select ID,Title,Type,Week,RemindTime,Remarks,SoundFileUrl,CreateTime,IsOpen  FROM  Remind  where (Type='3') AND (time(RemindTime) between time(@Now) and time(@Now,'+1 minute')) AND (Week & @Week)";
            // Week: 周一1,周二2,周三4,周四8,周五16,周六32,周日64
            int week = 1 << (((int)dt.DayOfWeek + 6) % 7);
            // DayOfWeek counts Sunday as 0, so the week value above shifts by 6 mod 7 to put
            // Monday at bit 0 and Sunday at bit 6: Wednesday gives (3+6)%7=2 and week=4, Sunday
            // gives (0+6)%7=6 and week=64.
            SQLiteParameter[] parameters = {
                new SQLiteParameter("@Now", dt.ToString("yyyy-MM-dd HH:mm:ss")),
                new SQLiteParameter("@Later", dt.AddSeconds(50).ToString("yyyy-MM-dd HH:mm:ss")),
                new SQLiteParameter("@Week", week)
            };

            List<Solredex.CC.MainModel.RemindModel> List = new List<Solredex.CC.MainModel.RemindModel>();
            // The using block disposes the reader even when binding a row throws.
            using (IDataReader dataReader = m_SqlProvider.ExecuteReader(sql, parameters))
            {
                while (dataReader.Read())
                {
                    List.Add(ReaderBind(dataReader));
                }
            }
            return List;
        }




        /// <summary>
        /// 将dataReader转化为实体模型
        /// </summary>
        public Solredex.CC.MainModel.RemindModel ReaderBind(IDataReader dataReader)
        {
            Solredex.CC.MainModel.RemindModel model = new Solredex.CC.MainModel.RemindModel();
            object ogid = dataReader["ID"];
            if (ogid != null && ogid != DBNull.Value)
            {
                model.ID = int.Parse(ogid.ToString());
            }
            model.Title = dataReader["Title"].ToString();
            // Type, Week and IsOpen pass the raw column values to DigitalConvert.ToInt with 0 as
            // its second argument, while the text and time fields go through ToString first.
            model.Type = DigitalConvert.ToInt(dataReader["Type"], 0);
            model.RemindTime = DigitalConvert.ToDateTime(dataReader["RemindTime"].ToString());
            model.Week = DigitalConvert.ToInt(dataReader["Week"], 0);
            model.Remarks = dataReader["Remarks"].ToString();
            model.SoundFileUrl = dataReader["SoundFileUrl"].ToString();
            model.CreateTime = DigitalConvert.ToDateTime(dataReader["CreateTime"].ToString());
            model.IsOpen = DigitalConvert.ToInt(dataReader["IsOpen"], 0);
            return model;
        }


    }
}
