/*
 * Hashes text with SHA-256 over its UTF-8 bytes, and compares byte arrays element by element, so a
 * stored hash can be checked against a freshly computed one.
 */
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Soldatix.Framework.Util
{
    /// <summary>
    /// 密码散列工具
    /// </summary>
    public static class CryptographyUtility
    {
        /// <summary>
        /// 字符串UTF-8字节的SHA-256散列
        /// </summary>
        public static byte[] GetHashBytes(string plainText)
        {
            return SHA256.HashData(Encoding.UTF8.GetBytes(plainText));
        }

        /// <summary>
        /// 两个字节数组是否相同
        /// </summary>
        public static bool CompareBytes(byte[] a, byte[] b)
        {
            // Null on either side gives false, even when both are null.
            return a != null && b != null && a.SequenceEqual(b);
        }
    }
}
