using System;

namespace Solredex.CC.MainModel
{
    /// <summary>
    /// 提醒
    /// </summary>
    public class RemindModel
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
        /// 类型:1每天,2一次,3每周
        /// </summary>
        public int Type { get; set; }
        /// <summary>
        /// 每周提醒的日子:周一1,周二2,周三4,周四8,周五16,周六32,周日64
        /// </summary>
        public int Week { get; set; }
        /// <summary>
        /// 提醒时间
        /// </summary>
        public DateTime RemindTime { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string Remarks { get; set; }
        /// <summary>
        /// 提示音文件
        /// </summary>
        public string SoundFileUrl { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateTime { get; set; }
        /// <summary>
        /// 是否开启
        /// </summary>
        public int IsOpen { get; set; }
    }
}
