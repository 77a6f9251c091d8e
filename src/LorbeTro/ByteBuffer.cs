/*
 * Holds one received message body; ToBytes returns the very array given to the constructor, so
 * changes made through either one are shared.
 */
namespace LorbeTro
{
    /// <summary>
    /// 网络消息的数据体：包装一条接收到的完整消息（不含长度前缀）
    /// </summary>
    public class ByteBuffer
    {
        public ByteBuffer(byte[] data)
        {
            m_data = data;
        }

        /// <summary>
        /// 消息的原始字节
        /// </summary>
        public byte[] ToBytes()
        {
            return m_data;
        }

        private byte[] m_data;
    }
}
