/*
 * Holds the CREATE TABLE statements for the local SQLite tables that the data-access classes read
 * and write, and runs any such statement against one database file. A caller builds an instance
 * for a file path and passes each constant to CreateTable. None of the statements has IF NOT
 * EXISTS, so running one against a file that already has that table makes SQLite raise an error
 * through the provider.
 */
using System;
using Solredex.CC.SQLite;
using Solredex.CC.MainModel;
namespace Solredex.CC.MainService
{
    /// <summary>
    /// CreateSqliteDataTable
    /// </summary>
    public class CreateSqliteDataTable
    {
        /// <summary>
        /// ChatMessages
        /// </summary>
        public const string CreateChatMessagesable = "CREATE TABLE ChatMessages(ID INTEGER PRIMARY KEY AUTOINCREMENT,Account TEXT,Message BLOB,SendTime Datetime)";
        /// <summary>
        /// Remind
        /// </summary>
        public const string CreateReminTable = "CREATE TABLE Remind(ID INTEGER PRIMARY KEY AUTOINCREMENT,Title TEXT,Type INTEGER,Week INTEGER,RemindTime Datatime,Remarks TEXT,SoundFileUrl TEXT,CreateTime Datatime,IsOpen INTEGER)";
        /// <summary>
        /// UserInfo
        /// </summary>
        public const string CreateUserInfo = "CREATE TABLE UserInfo(CarteID INTEGER,Carte BLOB)";
        /// <summary>
        /// IndividualTask
        /// </summary>
        public const string CreateIndividualTask = "CREATE TABLE IndividualTask(ID INTEGER PRIMARY KEY AUTOINCREMENT,Title TEXT,IndividualTaskTime Datatime,Remarks TEXT)";
        /// <summary>
        /// MCC_REGION
        /// </summary>
        public const string CreateRegionTable = "CREATE TABLE MCC_REGION(REGION_ID INTEGER PRIMARY KEY,REGION_NAME TEXT,POSTCODE TEXT,PARENT_ID INTEGER,LEVEL INTEGER)";
        /// <summary>
        /// ProjectCacheGif
        /// </summary>
        public const string CreateProjectCacheGifTable = "CREATE TABLE ProjectCacheGif(ID INTEGER PRIMARY KEY AUTOINCREMENT,Name TEXT,Binarys BLOB)";


        /// <summary>
        /// Provider bound to the single database file named in the constructor; every CreateTable
        /// call runs through it.
        /// </summary>
        private SQLiteProvider m_SqlProvider;
        public CreateSqliteDataTable(String path)
        {
            // FailIfMissing=false lets System.Data.SQLite create the file when it does not exist
            // yet, so tables can be created in a brand-new database.
            m_SqlProvider = new SQLiteProvider("Data Source=" + path + ";FailIfMissing=false; ");
        }

        /// <summary>
        /// 创建数据表
        /// </summary>
        public void CreateTable(string sql)
        {
            m_SqlProvider.ExecuteNonQuery(sql);
        }
      
    }
}
