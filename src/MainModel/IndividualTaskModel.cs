using System;

namespace Solredex.CC.MainModel
{
    /// <summary>
    /// 个人便签
    /// </summary>
    public class IndividualTaskModel
    {
        /// <summary>
        /// 编号
        /// </summary>
        public int ID { get; set; }
        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// 便签时间
        /// </summary>
        public DateTime IndividualTaskTime { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string Remarks { get; set; }
    }
}
