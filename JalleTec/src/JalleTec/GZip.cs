/*
 * Compresses and decompresses whole byte arrays in memory with GZipStream.
 */
using System;
using System.IO;
using System.IO.Compression;

namespace JalleTec
{
    /// <summary>
    /// GZip压缩、解压缩（图形数据存入数据库前压缩，读出后解压缩）
    /// </summary>
    public static class GZip
    {
        /// <summary>
        /// 压缩
        /// </summary>
        /// <param name="src">源数据</param>
        /// <returns>压缩后的数据</returns>
        public static byte[] Compress(byte[] src)
        {
            MemoryStream ms = new MemoryStream();
            // leaveOpen is true so the MemoryStream survives disposing zip. Disposing writes the
            // gzip trailer, which is why ToArray comes after the using block.
            using (GZipStream zip = new GZipStream(ms, CompressionMode.Compress, true))
            {
                zip.Write(src, 0, src.Length);
            }
            return ms.ToArray();
        }

        /// <summary>
        /// 解压缩到调用者给出的缓冲区，超出缓冲区的部分不读
        /// </summary>
        /// <param name="src">压缩数据</param>
        /// <param name="dst">解压缓冲区</param>
        /// <returns>解压后的数据长度</returns>
        public static int DeCompress(byte[] src, byte[] dst)
        {
            int len = 0;
            using (GZipStream zip = new GZipStream(new MemoryStream(src), CompressionMode.Decompress))
            {
                int n;
                // Reads until dst is full or the stream ends. A 10-byte dst for 15 bytes of data
                // returns 10 and drops the rest, so the caller must size dst.
                while (len < dst.Length && (n = zip.Read(dst, len, dst.Length - len)) > 0)
                {
                    len += n;
                }
            }
            return len;
        }
    }
}
