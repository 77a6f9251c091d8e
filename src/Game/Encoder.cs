namespace Game
{
    /// <summary>
    /// 文字与Unicode码点之间的转换（供Lua调用）.
    /// </summary>
    public sealed class Encoder
    {
        public Encoder()
        {
            // do nothing.
        }

        /// <summary>
        /// 字符串第一个字符的码点（代理对按一个字符计）
        /// </summary>
        public int ConvertToInt32(string text)
        {
            return char.ConvertToUtf32(text, 0);
        }

        /// <summary>
        /// 码点对应的字符串
        /// </summary>
        public string ConvertFromUtf32(int utf32)
        {
            return char.ConvertFromUtf32(utf32);
        }
    }
}
