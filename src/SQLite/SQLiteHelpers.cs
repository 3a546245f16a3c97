namespace Solredex.CC.SQLite
{
    /// <summary>
    /// SQLite辅助类(UserInfoDAL声明了它的字段,但不调用任何成员)
    /// </summary>
    public class SQLiteHelpers
    {
    }
}
