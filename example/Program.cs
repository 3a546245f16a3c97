/*
 * Runs a demo against a database file named on the command line. It creates the reminder and note
 * tables, adds two rows to each through their DAL classes, then prints every row back to the
 * console. The tables are created before any DAL adds a row, and every DAL is given the same file
 * path.
 */
using System;
using Solredex.CC.MainModel;
using Solredex.CC.MainService;

namespace Solredex.CC.Example
{
    /// <summary>
    /// 示例:在新数据库文件中建表,添加提醒和便签,再读出来
    /// </summary>
    public class Program
    {
        public static int Main(string[] args)
        {
            // Exactly one argument is required; anything else prints the usage line and exits with
            // code 1.
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: dotnet run --project example -- <new database file>");
                return 1;
            }
            string path = args[0];

            CreateSqliteDataTable tables = new CreateSqliteDataTable(path);
            tables.CreateTable(CreateSqliteDataTable.CreateReminTable);
            tables.CreateTable(CreateSqliteDataTable.CreateIndividualTask);

            RemindDAL remindDal = new RemindDAL(path);
            DateTime now = DateTime.Now;
            // AddHours(9.5) gives 09:30 today; Type 1 marks a daily reminder, per the values
            // listed on RemindModel.Type.
            remindDal.Add(new RemindModel { Title = "Stand-up meeting", Type = 1, RemindTime = now.Date.AddHours(9.5), CreateTime = now, IsOpen = 1 });
            // Type 3 with Week 16 is a weekly reminder on Fridays, using the day bits listed on
            // RemindModel.Week.
            remindDal.Add(new RemindModel { Title = "Send the report", Type = 3, Week = 16, RemindTime = now.Date.AddHours(17), CreateTime = now, IsOpen = 1 });

            IndividualTaskDAL taskDal = new IndividualTaskDAL(path);
            taskDal.Add(new IndividualTaskModel { Title = "Buy milk", IndividualTaskTime = now.Date, Remarks = "on the way home" });
            taskDal.Add(new IndividualTaskModel { Title = "Call the bank", IndividualTaskTime = now.Date.AddDays(1), Remarks = "about the card" });

            Console.WriteLine("Reminders:");
            // An empty condition string lists every row, which is what the tests expect from
            // GetListArray("").
            foreach (RemindModel remind in remindDal.GetListArray(""))
            {
                Console.WriteLine("  #{0} {1} type {2} week {3} at {4:yyyy-MM-dd HH:mm:ss}", remind.ID, remind.Title, remind.Type, remind.Week, remind.RemindTime);
            }
            Console.WriteLine("Notes:");
            foreach (IndividualTaskModel task in taskDal.GetListArray(""))
            {
                Console.WriteLine("  #{0} {1} on {2:yyyy-MM-dd}: {3}", task.ID, task.Title, task.IndividualTaskTime, task.Remarks);
            }
            return 0;
        }
    }
}
