using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;

namespace SNSHelper.Common
{
    //加密算法
    public class EncryptHelper
    {
        // 加密对象，当前采用RijndaelManaged类
        private static SymmetricAlgorithm mobjCryptoService;
        // 加密密钥
        //PS：密钥字符串最好保证长度不小于IV向量长度
        private static string key;

        static EncryptHelper()
        {
            mobjCryptoService = new RijndaelManaged();
            key = "ENCRYPTION_KEY_PLACEHOLDER";
        }

        /// <summary>
        /// 得到与算法密钥长度一致的二进制数据以获取密钥
        /// PS：得到的是二进制形式的ASCII编码数据
        /// </summary>
        ///  <OutPut>Byte[]</OutPut>
        /// 
        private static Byte[] GetLegalKey()
        {
            string sTemp = key;
            mobjCryptoService.GenerateKey();
            byte[] bytTemp = mobjCryptoService.Key;
            int KeyLength = bytTemp.Length;
            if (sTemp.Length > KeyLength)
                sTemp = sTemp.Substring(0, KeyLength);
            else if (sTemp.Length < KeyLength)
                sTemp = sTemp.PadRight(KeyLength, ' ');
            return ASCIIEncoding.ASCII.GetBytes(sTemp);
        }
        /// <summary>
        /// 得到与算法向量长度一致的二进制数据以获取初始向量
        /// PS：得到的是二进制形式的ASCII编码数据
        /// </summary>
        ///  <OutPut>Byte[]</OutPut>
        /// 
        private static Byte[] GetLegalIV()
        {
            string sTemp = "ENCRYPTION_IV_PLACEHOLDER";
            mobjCryptoService.GenerateIV();
            byte[] bytTemp = mobjCryptoService.IV;
            int IVLength = bytTemp.Length;
            if (sTemp.Length > IVLength)
                sTemp = sTemp.Substring(0, IVLength);
            else if (sTemp.Length < IVLength)
                sTemp = sTemp.PadRight(IVLength, ' ');
            return ASCIIEncoding.ASCII.GetBytes(sTemp);
        }


        /// <summary>
        /// 加密函数
        /// </summary>
        /// <param name="Source">原始字符串</param>
        ///  <returns>密文</returns>
        public static String Encrypt(string Source)
        {
            Byte[] bytIn = System.Text.UTF8Encoding.UTF8.GetBytes(Source);
            MemoryStream ms = new MemoryStream();
            mobjCryptoService.Key = GetLegalKey();
            mobjCryptoService.IV = GetLegalIV();
            ICryptoTransform encrypto = mobjCryptoService.CreateEncryptor();
            CryptoStream cs = new CryptoStream(ms, encrypto, System.Security.Cryptography.CryptoStreamMode.Write);
            cs.Write(bytIn, 0, bytIn.Length);
            cs.FlushFinalBlock();
            ms.Close();
            Byte[] bytOut = ms.ToArray();
            return Convert.ToBase64String(bytOut);
        }

        /// <summary>
        /// 解密函数
        /// </summary>
        /// <param name="Source">密文</param>
        /// <returns>明文</returns>
        public static String Decrypt(string Source)
        {
            Byte[] bytIn = System.Convert.FromBase64String(Source);
            MemoryStream ms = new MemoryStream(bytIn, 0, bytIn.Length);
            mobjCryptoService.Key = GetLegalKey();
            mobjCryptoService.IV = GetLegalIV();
            ICryptoTransform encrypto = mobjCryptoService.CreateDecryptor();
            CryptoStream cs = new CryptoStream(ms, encrypto, System.Security.Cryptography.CryptoStreamMode.Read);
            StreamReader sr = new StreamReader(cs);
            return sr.ReadToEnd();
        }
    }
}
