namespace mokuai_out
{
    /// <summary>
    /// 程序级的设置
    /// </summary>
    public static class cx9程序
    {
        /// <summary>
        /// 调试模式：开启后 tstc调试弹窗 会弹窗提醒，默认关闭
        /// </summary>
        public static bool tsms调试模式_主弹窗提醒我 = false;
    }
}
