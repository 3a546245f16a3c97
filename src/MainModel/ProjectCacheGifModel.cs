namespace Solredex.CC.MainModel
{
    /// <summary>
    /// 缓存图片
    /// </summary>
    public class ProjectCacheGifModel
    {
        /// <summary>
        /// 编号
        /// </summary>
        public int ID { get; set; }
        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 图片数据
        /// </summary>
        public byte[] Binarys { get; set; }
    }
}
