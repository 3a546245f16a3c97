namespace Solredex.CC.MainModel
{
    /// <summary>
    /// 本地账户
    /// </summary>
    public class LocalAccountInfoModel
    {
        /// <summary>
        /// 编号
        /// </summary>
        public int ID { get; set; }
        /// <summary>
        /// 账户编号
        /// </summary>
        public int Account_ID { get; set; }
        /// <summary>
        /// 账户信息
        /// </summary>
        public byte[] AccountInfo { get; set; }
    }
}
