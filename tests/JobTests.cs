/*
 * Tests each DAL's add, update, list and delete against a real SQLite file. xUnit builds a new
 * instance for every test, so the constructor gives each test its own empty folder and database
 * path, and Dispose removes them afterwards. Each test first creates only the tables it needs,
 * then works through the DAL classes. Region and cached-image rows are inserted with raw SQL
 * through Execute instead.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using Solredex.CC.MainModel;
using Solredex.CC.MainService;
using Solredex.CC.SQLite;
using Xunit;

namespace Solredex.CC.MainService.Tests
{
    /// <summary>
    /// 每项工作一个测试,以及它们所依赖的规则;每个测试用临时文件夹中的新数据库文件
    /// </summary>
    public class JobTests : IDisposable
    {
        private string m_Folder;
        private string m_Path;

        public JobTests()
        {
            // The "N" format gives 32 hex digits without hyphens, so no two instances share a
            // folder or database file.
            m_Folder = Path.Combine(Path.GetTempPath(), "MainServiceTests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(m_Folder);
            m_Path = Path.Combine(m_Folder, "local.db");
        }

        public void Dispose()
        {
            // The recursive delete removes the database file along with the folder. Connections
            // opened through SQLiteProvider are closed when each call returns.
            Directory.Delete(m_Folder, true);
        }

        private void CreateTables(params string[] sqls)
        {
            CreateSqliteDataTable tables = new CreateSqliteDataTable(m_Path);
            foreach (string sql in sqls)
            {
                tables.CreateTable(sql);
            }
        }

        private void Execute(string sql, params SQLiteParameter[] parameters)
        {
            // FailIfMissing=false lets SQLite create the file when no table has been made yet.
            // Each call builds its own provider and connection.
            new SQLiteProvider("Data Source=" + m_Path + ";FailIfMissing=false;").ExecuteNonQuery(sql, parameters);
        }

        private static RemindModel Remind(string title, int type, int week, string remindTime)
        {
            // CreateTime is fixed and IsOpen is 1, so test reminders differ only in the values
            // passed in.
            return new RemindModel { Title = title, Type = type, Week = week, RemindTime = DateTime.Parse(remindTime), CreateTime = new DateTime(2026, 12, 1), IsOpen = 1 };
        }

        [Fact]
        public void CreateTableMakesEveryTable()
        {
            CreateTables(CreateSqliteDataTable.CreateChatMessagesable, CreateSqliteDataTable.CreateReminTable, CreateSqliteDataTable.CreateUserInfo,
                CreateSqliteDataTable.CreateIndividualTask, CreateSqliteDataTable.CreateRegionTable, CreateSqliteDataTable.CreateProjectCacheGifTable);
            new LocalAccountInfoDAL(m_Path).CreateTable();

            List<string> names = new List<string>();
            // sqlite_sequence is excluded because SQLite adds it by itself for AUTOINCREMENT
            // tables. Sorting by name matches the order of the expected list.
            using (IDataReader reader = new SQLiteProvider("Data Source=" + m_Path).ExecuteReader("select name from sqlite_master where type='table' and name<>'sqlite_sequence' order by name"))
            {
                while (reader.Read())
                {
                    names.Add(reader.GetString(0));
                }
            }
            // The table names differ from the constant names; for example, the region constant is
            // expected to create MCC_REGION.
            Assert.Equal(new[] { "ChatMessages", "IndividualTask", "LocalAccountInfo", "MCC_REGION", "ProjectCacheGif", "Remind", "UserInfo" }, names);
        }

        [Fact]
        public void IndividualTasksAreAddedUpdatedListedAndDeleted()
        {
            CreateTables(CreateSqliteDataTable.CreateIndividualTask);
            IndividualTaskDAL dal = new IndividualTaskDAL(m_Path);
            // In an empty table the first Add is expected to return 1.
            Assert.Equal(1, dal.Add(new IndividualTaskModel { Title = "milk", IndividualTaskTime = new DateTime(2026, 12, 11, 8, 30, 0), Remarks = "shop" }));
            dal.Add(new IndividualTaskModel { Title = "bank", IndividualTaskTime = new DateTime(2026, 12, 12, 9, 0, 0), Remarks = "card" });

            // The first row added is expected to get ID 1.
            IndividualTaskModel task = dal.GetModel(1);
            task.Title = "bread";
            task.IndividualTaskTime = new DateTime(2026, 12, 13, 10, 0, 0);
            dal.Update(task);

            // The expected order is not by ID: "bank" (ID 2, earlier time) comes before "bread"
            // (ID 1, later time after the update).
            Assert.Equal(new[] { "bank", "bread" }, dal.GetListArray("").Select(t => t.Title));
            // The condition is a SQL filter on column values, here Title.
            IndividualTaskModel read = dal.GetListArray("Title='bread'").Single();
            // The updated time is expected to come back unchanged, including hours and minutes.
            Assert.Equal(new DateTime(2026, 12, 13, 10, 0, 0), read.IndividualTaskTime);
            // Remarks survives the update because the model read by GetModel still carried it.
            Assert.Equal("shop", read.Remarks);

            dal.Delete(2);
            Assert.Equal(new[] { 1 }, dal.GetListArray("").Select(t => t.ID));
        }

        [Fact]
        public void GetListMonthDistinctGivesEachDateOnceOldestFirst()
        {
            CreateTables(CreateSqliteDataTable.CreateIndividualTask);
            IndividualTaskDAL dal = new IndividualTaskDAL(m_Path);
            dal.Add(new IndividualTaskModel { Title = "a", IndividualTaskTime = new DateTime(2026, 12, 20, 9, 0, 0) });
            dal.Add(new IndividualTaskModel { Title = "b", IndividualTaskTime = new DateTime(2026, 12, 5, 9, 0, 0) });
            dal.Add(new IndividualTaskModel { Title = "c", IndividualTaskTime = new DateTime(2026, 12, 20, 18, 0, 0) });

            // The two tasks on the same day are expected to collapse into one entry holding only
            // the date. The earlier date is expected first.
            Assert.Equal(new[] { new DateTime(2026, 12, 5), new DateTime(2026, 12, 20) }, dal.GetListMonthDistinct("").Select(t => t.IndividualTaskTime));
        }

        [Fact]
        public void RemindsAreAddedUpdatedListedAndDeleted()
        {
            CreateTables(CreateSqliteDataTable.CreateReminTable);
            RemindDAL dal = new RemindDAL(m_Path);
            Assert.Equal(1, dal.Add(Remind("meeting", 1, 0, "2026-12-11 09:30:00")));
            dal.Add(Remind("report", 3, 16, "2026-12-11 17:00:00"));

            RemindModel remind = dal.GetModel(1);
            remind.Title = "stand-up";
            remind.SoundFileUrl = "ding.wav";
            remind.IsOpen = 0;
            dal.Update(remind);

            // The renamed reminder "stand-up" is expected to sort after "report".
            Assert.Equal(new[] { "report", "stand-up" }, dal.GetListArray("").Select(r => r.Title));
            RemindModel read = dal.GetListArray("Type=1").Single();
            Assert.Equal(new DateTime(2026, 12, 11, 9, 30, 0), read.RemindTime);
            Assert.Equal("ding.wav", read.SoundFileUrl);
            Assert.Equal(0, read.IsOpen);
            // The update of ID 1 is expected to leave the other reminder's Week value as it was.
            Assert.Equal(16, dal.GetModel(2).Week);

            dal.Delete(1);
            Assert.Equal(new[] { 2 }, dal.GetListArray("").Select(r => r.ID));
        }

        [Fact]
        public void DueRemindsFollowTheirTypeTimeAndWeekday()
        {
            CreateTables(CreateSqliteDataTable.CreateReminTable);
            RemindDAL dal = new RemindDAL(m_Path);
            // The due check below is made at 10:10:00. This one-time reminder, 20 seconds later on
            // the same day, is expected to be due.
            dal.Add(Remind("once", 2, 0, "2026-12-11 10:10:20"));
            // A daily reminder from an earlier year is expected to match on time of day alone.
            dal.Add(Remind("daily", 1, 0, "2025-03-02 10:10:30"));
            // Weekly reminders are expected to match only when the queried day's bit is set. The
            // first query's day is expected to match bit 16 but not bit 8.
            dal.Add(Remind("friday", 3, 16, "2026-11-01 10:10:00"));
            dal.Add(Remind("thursday", 3, 8, "2026-11-01 10:10:00"));
            // Five minutes after the query time is expected to be too late to count as due.
            dal.Add(Remind("later", 2, 0, "2026-12-11 10:15:00"));
            // At 51 seconds after the query time, this reminder is expected to fall outside the
            // due window.
            dal.Add(Remind("past the window", 2, 0, "2026-12-11 10:10:51"));

            // The titles are sorted because the order of due reminders is not asserted.
            Assert.Equal(new[] { "daily", "friday", "once" }, dal.GetListArray(new DateTime(2026, 12, 11, 10, 10, 0)).Select(r => r.Title).OrderBy(t => t));
            // On a day three days later, neither one-time reminder nor either weekly bit is
            // expected to match, leaving only the daily reminder.
            Assert.Equal(new[] { "daily" }, dal.GetListArray(new DateTime(2026, 12, 14, 10, 10, 0)).Select(r => r.Title));
        }

        [Fact]
        public void LocalAccountsAreAddedUpdatedListedAndDeleted()
        {
            // This table is made by the DAL's own CreateTable rather than by
            // CreateSqliteDataTable.
            LocalAccountInfoDAL dal = new LocalAccountInfoDAL(m_Path);
            dal.CreateTable();
            // IDs are given explicitly here, and Add is still expected to return 1.
            Assert.Equal(1, dal.Add(new LocalAccountInfoModel { ID = 1, Account_ID = 1001, AccountInfo = new byte[] { 1, 2 } }));
            dal.Add(new LocalAccountInfoModel { ID = 2, Account_ID = 1002, AccountInfo = new byte[] { 3 } });

            // Update is expected to find the row by ID and replace both Account_ID and
            // AccountInfo.
            dal.Update(new LocalAccountInfoModel { ID = 1, Account_ID = 2001, AccountInfo = new byte[] { 9, 8, 7 } });

            LocalAccountInfoModel account = dal.GetModel(1);
            Assert.Equal(2001, account.Account_ID);
            Assert.Equal(new byte[] { 9, 8, 7 }, account.AccountInfo);
            Assert.Equal(new[] { 1002 }, dal.GetListArray("ID=2").Select(a => a.Account_ID));

            dal.Delete(1);
            Assert.Equal(new[] { 2 }, dal.GetListArray("").Select(a => a.ID));
        }

        [Fact]
        public void CardsAreAddedUpdatedListedAndDeleted()
        {
            CreateTables(CreateSqliteDataTable.CreateUserInfo);
            UserInfoDAL dal = new UserInfoDAL(m_Path);
            Assert.Equal(1, dal.Add(new CarteInfoModel { CarteID = 10, Carte = new byte[] { 1 } }));
            dal.Add(new CarteInfoModel { CarteID = 20, Carte = new byte[] { 2 } });
            dal.Add(new CarteInfoModel { CarteID = 30, Carte = new byte[] { 3 } });
            // 5000000000 is beyond int range, so this row checks that CarteID keeps its full
            // 64-bit value through storage and lookup.
            dal.Add(new CarteInfoModel { CarteID = 5000000000, Carte = new byte[] { 6 } });
            Assert.Equal(5000000000, dal.GetModel(5000000000).CarteID);

            dal.Update(new CarteInfoModel { CarteID = 20, Carte = new byte[] { 4, 5 } });
            Assert.Equal(new byte[] { 4, 5 }, dal.GetModel(20).Carte);
            // IsExcete is expected to report true for a stored CarteID.
            Assert.True(dal.IsExcete(10));

            dal.Delete(10);
            // The IDs are sorted because the list order is not asserted.
            Assert.Equal(new long[] { 20, 30, 5000000000 }, dal.GetListArray("").Select(c => c.CarteID).OrderBy(id => id));
            // DeleteAll is expected to remove every card row.
            dal.DeleteAll();
            Assert.Empty(dal.GetListArray(""));
        }

        [Fact]
        public void CreateUpdatesAKnownCardAndAddsANewOne()
        {
            CreateTables(CreateSqliteDataTable.CreateUserInfo);
            UserInfoDAL dal = new UserInfoDAL(m_Path);
            dal.Add(new CarteInfoModel { CarteID = 10, Carte = new byte[] { 1 } });
            Assert.False(dal.IsExcete(20));

            // Create is expected to update the known card 10 and to add card 20, which is not yet
            // stored.
            dal.Create(new CarteInfoModel { CarteID = 10, Carte = new byte[] { 7 } });
            dal.Create(new CarteInfoModel { CarteID = 20, Carte = new byte[] { 8 } });

            List<CarteInfoModel> cards = dal.GetListArray("").OrderBy(c => c.CarteID).ToList();
            Assert.Equal(new long[] { 10, 20 }, cards.Select(c => c.CarteID));
            Assert.Equal(new byte[] { 7 }, cards[0].Carte);
            Assert.Equal(new byte[] { 8 }, cards[1].Carte);
        }

        [Fact]
        public void GetModelOfAnUnknownIdGivesNull()
        {
            // All of these tables exist, so each null below must come from a missing row, not a
            // missing table.
            CreateTables(CreateSqliteDataTable.CreateReminTable, CreateSqliteDataTable.CreateIndividualTask, CreateSqliteDataTable.CreateUserInfo, CreateSqliteDataTable.CreateRegionTable);
            new LocalAccountInfoDAL(m_Path).CreateTable();

            Assert.Null(new RemindDAL(m_Path).GetModel(5));
            Assert.Null(new IndividualTaskDAL(m_Path).GetModel(5));
            Assert.Null(new LocalAccountInfoDAL(m_Path).GetModel(5));
            Assert.Null(new UserInfoDAL(m_Path).GetModel(5));
            Assert.Null(new RegionDAL(m_Path).GetModel(5));
        }

        [Fact]
        public void RegionsAreFoundByIdAndByParent()
        {
            CreateTables(CreateSqliteDataTable.CreateRegionTable);
            // Builds a small tree: row 1 has PARENT_ID 0 and LEVEL 1, rows 2 and 3 are its
            // children, and row 4 is a child of row 2.
            Execute("insert into MCC_REGION(REGION_ID,REGION_NAME,POSTCODE,PARENT_ID,LEVEL) values (1,'China','',0,1),(2,'Beijing','100000',1,2),(3,'Shanghai','200000',1,2),(4,'Haidian','100080',2,3)");
            RegionDAL dal = new RegionDAL(m_Path);

            RegionModel region = dal.GetModel(3);
            Assert.Equal("Shanghai", region.REGION_NAME);
            Assert.Equal("200000", region.POSTCODE);
            Assert.Equal(1, region.PARENT_ID);
            Assert.Equal(2, region.LEVEL);
            // Only direct children of region 1 are expected; row 4 has PARENT_ID 2 and is left
            // out.
            Assert.Equal(new[] { 2, 3 }, dal.GetListArray("PARENT_ID=1").Select(r => r.REGION_ID).OrderBy(id => id));
        }

        [Fact]
        public void CachedGifsAreListed()
        {
            CreateTables(CreateSqliteDataTable.CreateProjectCacheGifTable);
            // The byte arrays are bound as parameters so they are stored as blobs.
            Execute("insert into ProjectCacheGif(Name,Binarys) values ('wait.gif',@a),('done.gif',@b)",
                new SQLiteParameter("@a", new byte[] { 71, 73, 70 }), new SQLiteParameter("@b", new byte[] { 1 }));

            ProjectCacheGifModel gif = new ProjectCacheGifDAL(m_Path).GetListArray("Name='wait.gif'").Single();
            // The first row inserted is expected to get ID 1.
            Assert.Equal(1, gif.ID);
            Assert.Equal(new byte[] { 71, 73, 70 }, gif.Binarys);
            Assert.Equal(2, new ProjectCacheGifDAL(m_Path).GetListArray("").Count);
        }

        [Fact]
        public void CachedGifsAreEmptyWhereTheTableIsMissing()
        {
            // No table is created here, and the list is still expected to come back empty rather
            // than throw.
            Assert.Empty(new ProjectCacheGifDAL(m_Path).GetListArray(""));
        }
    }
}
