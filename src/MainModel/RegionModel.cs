namespace Solredex.CC.MainModel
{
    /// <summary>
    /// 地区
    /// </summary>
    public class RegionModel
    {
        /// <summary>
        /// 地区编号
        /// </summary>
        public int REGION_ID { get; set; }
        /// <summary>
        /// 地区名称
        /// </summary>
        public string REGION_NAME { get; set; }
        /// <summary>
        /// 邮编
        /// </summary>
        public string POSTCODE { get; set; }
        /// <summary>
        /// 上级地区编号
        /// </summary>
        public int PARENT_ID { get; set; }
        /// <summary>
        /// 级别
        /// </summary>
        public int LEVEL { get; set; }
    }
}
