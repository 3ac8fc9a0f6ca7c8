/*
 * Encrypts and decrypts byte arrays with Triple-DES under one fixed 24-byte key and 8-byte IV.
 * Each public method builds a provider, takes its encryptor or decryptor and streams the data
 * through Transform.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace TTL2ETHTest
{
    /// <summary>
    /// Triple-DES of the factory settings file (CBC, PKCS7 padding), so a decrypt gives back
    /// exactly the bytes that were encrypted.
    /// </summary>
    class DES
    {
        private static readonly byte[] key = Encoding.ASCII.GetBytes("TTL2ETH-FactoryCfg-3DES!");
        private static readonly byte[] iv = Encoding.ASCII.GetBytes("BELMEZA1");

        //加密
        public byte[] encry_3DES(byte[] data)
        {
            using (TripleDESCryptoServiceProvider des = new TripleDESCryptoServiceProvider())
            {
                return Transform(des.CreateEncryptor(key, iv), data);
            }
        }

        //解密
        public byte[] decry_3DES(byte[] data)
        {
            using (TripleDESCryptoServiceProvider des = new TripleDESCryptoServiceProvider())
            {
                return Transform(des.CreateDecryptor(key, iv), data);
            }
        }

        /// <summary>
        /// The inner using closes the CryptoStream before ToArray runs, and closing writes the
        /// final padded block. PKCS7 rounds up to whole 8-byte blocks, so 10 bytes encrypt to 16
        /// and 16 bytes encrypt to 24.
        /// </summary>
        private static byte[] Transform(ICryptoTransform transform, byte[] data)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (CryptoStream cs = new CryptoStream(ms, transform, CryptoStreamMode.Write))
                {
                    cs.Write(data, 0, data.Length);
                }
                return ms.ToArray();
            }
        }
    }
}
