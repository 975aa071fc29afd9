/*
 * A fixed-capacity byte queue. Enqueue appends at _index, FindIndex and GetBuffers read from the
 * front without removing anything, and Resize drops bytes from the front by shifting the rest down
 * to offset 0. _buffer also serves as the lock object, and _index counts the stored bytes, so
 * bytes 0 to _index-1 are the unread data. In SecsGemSerial the serial receive callback enqueues
 * into one instance, while the receive loop and the send wait loop peek at it and remove from it.
 */
using System;

namespace SecsGemSerial.Core
{
    /// <summary>
    /// 缓存管理
    /// </summary>
    public class BufferManager
    {
        /// <summary>
        /// 缓存数据
        /// </summary>
        private byte[] _buffer;
        /// <summary>
        /// 长度
        /// </summary>
        private int _index = 0;
        /// <summary>
        /// 最大容量
        /// </summary>
        private int _maxSize = 8192;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="maxSize">最大容量</param>
        public BufferManager(int maxSize = 8192)
        {
            // Capacity is fixed here; Enqueue throws rather than growing the array.
            _buffer = new byte[maxSize];
            _maxSize = maxSize;
        }

        /// <summary>
        /// 查找索引
        /// </summary>
        /// <param name="flag">要查找数据</param>
        /// <returns>找到时返回索引，否则返回-1</returns>
        public int FindIndex(byte flag)
        {
            if (_index == 0)
                return -1;

            // Only the stored bytes are scanned, so old bytes past _index that Resize leaves
            // behind are never matched.
            for (int i = 0; i < _index; i++)
            {
                if (_buffer[i] == flag)
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// 添加数据
        /// </summary>
        /// <param name="bytes">数据</param>
        public void Enqueue(byte[] bytes)
        {
            lock (_buffer)
            {
                // The check runs before copying, so a chunk that does not fit is rejected whole
                // and nothing is appended; e.g. with 8190 bytes stored and capacity 8192, a 3-byte
                // chunk throws.
                if (_index + bytes.Length > _maxSize)
                {
                    throw new Exception("buffer container is full, add error!");
                }

                Array.Copy(bytes, 0, _buffer, _index, bytes.Length);

                _index += bytes.Length;
            }
        }

        /// <summary>
        /// 获取前面指定长度的字符
        /// </summary>
        /// <param name="length">长度, 0时取所有</param>
        /// <returns>数据</returns>
        public byte[] GetBuffers(int length = 0)
        {
            // Asking for more bytes than are stored returns null instead of a short array, and
            // callers treat that as "not arrived yet"; length 0 on an empty queue yields an empty
            // array.
            if (_index < length)
                return null;

            if (length == 0)
                length = _index;

            lock (_buffer)
            {
                byte[] buf = new byte[length];
                Array.Copy(_buffer, 0, buf, 0, length);
                return buf;
            }
        }

        /// <summary>
        /// 移除前面指定的数据
        /// </summary>
        /// <param name="length">要移除的数据长度, 0时移除全部数据</param>
        public void Resize(int length)
        {
            lock (_buffer)
            {
                if (length == 0)
                {
                    _index = 0;
                    return;
                }

                // Removing at least everything stored simply empties the queue, so an oversized
                // length does no harm.
                if (length >= _index)
                {
                    _index = 0;
                    return;
                }

                // Example: with 5 bytes stored, Resize(2) copies bytes 2..4 down to 0..2 and
                // leaves _index at 3; slots past the new end keep their old values but lie outside
                // the queue.
                Array.Copy(_buffer, length, _buffer, 0, _index - length);

                _index -= length;
            }
        }

        /// <summary>
        /// 当前缓冲区存储数据长度
        /// </summary>
        /// <returns>当前缓冲区存储数据长度</returns>
        public int Count()
        {
            lock (_buffer)
            {
                return _index;
            }
        }

        /// <summary>
        /// 释放
        /// </summary>
        public void Dispose()
        {
            lock (_buffer)
            {
                _buffer = null;
                _index = 0;
            }
        }
    }
}
