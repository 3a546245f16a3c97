/*
 * Reads the MCC_REGION table, whose rows carry a REGION_NAME, POSTCODE, PARENT_ID and LEVEL, and
 * turns them into RegionModel objects. GetModel fetches one region by REGION_ID and GetListArray
 * fetches a filtered set, both through ReaderBind; nothing here writes to the table.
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
    /// RegionService
    /// </summary>
    public class RegionDAL
    {
        private SQLiteProvider m_SqlProvider;
        public RegionDAL(String path)
        {
            m_SqlProvider = new SQLiteProvider("Data Source=" + path + ";FailIfMissing=false; ");
        }


        /// <summary>
        /// 得到实体模型
        /// </summary>
        public Solredex.CC.MainModel.RegionModel GetModel(int WM_ID)
        {
            string sql = "select REGION_ID,REGION_NAME,POSTCODE,PARENT_ID,LEVEL  FROM  MCC_REGION where REGION_ID=" + WM_ID + " ";
            Solredex.CC.MainModel.RegionModel model = null;
            IDataReader dataReader = m_SqlProvider.ExecuteReader(sql);
            try
            {
                // Null is returned when no region has that ID.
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
        /// 获得地区列表
        /// </summary>
        public List<Solredex.CC.MainModel.RegionModel> GetListArray(string strWhere)
        {

            string sql = " select REGION_ID,REGION_NAME,POSTCODE,PARENT_ID,LEVEL  FROM  MCC_REGION ";
            // strWhere is raw SQL after WHERE, e.g. "PARENT_ID=0" lists the rows with that parent;
            // an empty string lists every region, in no set order.
            if (strWhere.Trim() != "")
            {
                sql = sql + " where " + strWhere;
            }
            List<Solredex.CC.MainModel.RegionModel> List = new List<Solredex.CC.MainModel.RegionModel>();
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
        public Solredex.CC.MainModel.RegionModel ReaderBind(IDataReader dataReader)
        {
            Solredex.CC.MainModel.RegionModel model = new Solredex.CC.MainModel.RegionModel();
            // REGION_ID is the table's INTEGER PRIMARY KEY, so SQLite never stores it as NULL; the
            // check only guards the parse.
            object ogid = dataReader["REGION_ID"];
            if (ogid != null && ogid != DBNull.Value)
            {
                model.REGION_ID = int.Parse(ogid.ToString());
            }
            model.REGION_NAME = dataReader["REGION_NAME"].ToString();
            model.POSTCODE = dataReader["POSTCODE"].ToString();
            // PARENT_ID and LEVEL go through DigitalConvert.ToInt with 0 as its second argument
            // rather than int.Parse, so empty text from a NULL column reaches that helper instead
            // of throwing here.
            model.PARENT_ID = DigitalConvert.ToInt(dataReader["PARENT_ID"].ToString(), 0);
            model.LEVEL = DigitalConvert.ToInt(dataReader["LEVEL"].ToString(), 0);
            return model;
        }


    }
}
