using System;
using System.Text;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Paddings;
using Org.BouncyCastle.Crypto.Parameters;

namespace DataSEED
{
    /// <summary>
    /// SEED block cipher over UTF-8 text with PKCS#7 padding and Base64 output. Blocks are
    /// enciphered one by one with no IV, so the same text and key always give the same result;
    /// DataManager relies on that to look values up by their encrypted key.
    /// </summary>
    public static class SEED
    {
        public static string Encrypt(string _text, byte[] _key)
        {
            return Convert.ToBase64String(Run(true, Encoding.UTF8.GetBytes(_text), _key));
        }

        public static string Decrypt(string _text, byte[] _key)
        {
            return Encoding.UTF8.GetString(Run(false, Convert.FromBase64String(_text), _key));
        }

        static byte[] Run(bool _encrypt, byte[] _input, byte[] _key)
        {
            PaddedBufferedBlockCipher cipher = new PaddedBufferedBlockCipher(new SeedEngine(), new Pkcs7Padding());
            cipher.Init(_encrypt, new KeyParameter(_key));
            return cipher.DoFinal(_input);
        }
    }
}
