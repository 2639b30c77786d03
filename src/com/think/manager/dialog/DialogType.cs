namespace com.think.manager.dialog
{
    /// <summary>
    /// 消息类型
    /// </summary>
    public enum DialogType : byte
    {
        /// <summary>
        /// 空
        /// </summary>
        NULL = 255,
        /// <summary>
        /// 警告框
        /// </summary>
        Dialog = 3,
        /// <summary>
        /// 弹出消息
        /// </summary>
        Message = 2,
        /// <summary>
        /// 提示
        /// </summary>
        Tip = 4,
        /// <summary>
        /// 功能提示信息
        /// </summary>
        Notice = 1,
        /// <summary>
        /// 喇叭消息
        /// </summary>
        Trumpet = 0,
        /// <summary>
        /// 玩家升级
        /// </summary>
        PlayerLevelUp = 5,
        /// <summary>
        /// 屏幕震动
        /// </summary>
        SSS = 12
    }
}
