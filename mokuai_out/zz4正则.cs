namespace mokuai_out
{
    /// <summary>
    /// 正则匹配的实例版，匹配结果放在本对象内，不与 zz1正则 共用
    /// </summary>
    internal class zz4正则
    {
        private System.Text.RegularExpressions.MatchCollection _收集到的集合;

        /// <param name="源码">需要匹配处理的源文本</param>
        /// <param name="正则表达式公式">用来执行正则表达式的公式</param>
        public zz4正则(string 源码, string 正则表达式公式) { zz1正则.cj创建(源码, 正则表达式公式, out _收集到的集合); }

        public int ppsl匹配数量 { get { return _收集到的集合.Count; } }
    }
}
