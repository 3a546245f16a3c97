namespace Solredex.CC.MainModel
{
    /// <summary>
    /// 名片
    /// </summary>
    public class CarteInfoModel
    {
        /// <summary>
        /// 名片编号
        /// </summary>
        public long CarteID { get; set; }
        /// <summary>
        /// 名片数据
        /// </summary>
        public byte[] Carte { get; set; }
    }
}
