using System;
using System.Security.Cryptography;
using System.Text;

namespace Framework
{
    /// <summary>
    /// The cipher of the request parameters (ServerParamsUtil.Encrypt). The server stand-in
    /// compiles this same file to read them, so it uses nothing but the .NET library.
    ///
    /// Scheme: AES-256 in CBC mode with PKCS7 padding. The key is the SHA-256 of the key phrase
    /// (UTF-8); the key phrase is the environment variable TELROREX_PARAM_KEY when set, else
    /// DEFAULT_KEY_PHRASE, and a host may set keyPhrase itself. Each message gets a random
    /// 16-byte IV; the output is base64 of IV followed by the cipher text of the UTF-8 text.
    /// </summary>
    public static class EncryptionTool
    {
        public const string KEY_ENV = "TELROREX_PARAM_KEY";
        public const string DEFAULT_KEY_PHRASE = "telrorex-request-parameters";

        public static string keyPhrase = Environment.GetEnvironmentVariable(KEY_ENV) ?? DEFAULT_KEY_PHRASE;

        private const int IV_SIZE = 16;

        public static string encrypt(string text)
        {
            using (Aes aes = CreateAes())
            {
                aes.GenerateIV();
                byte[] plain = Encoding.UTF8.GetBytes(text);
                byte[] cipher = aes.EncryptCbc(plain, aes.IV, PaddingMode.PKCS7);
                byte[] message = new byte[IV_SIZE + cipher.Length];
                Buffer.BlockCopy(aes.IV, 0, message, 0, IV_SIZE);
                Buffer.BlockCopy(cipher, 0, message, IV_SIZE, cipher.Length);
                return Convert.ToBase64String(message);
            }
        }

        /// <summary>
        /// Reverses encrypt. The URL-safe form that ServerParamsUtil sends ('-' for '+', '_' for
        /// '/') is read too. A wrong key or a damaged text throws CryptographicException or
        /// FormatException.
        /// </summary>
        public static string decrypt(string text)
        {
            byte[] message = Convert.FromBase64String(text.Replace('-', '+').Replace('_', '/'));
            if (message.Length < IV_SIZE) {
                throw new FormatException("Encrypted text is shorter than its IV.");
            }
            byte[] iv = new byte[IV_SIZE];
            Buffer.BlockCopy(message, 0, iv, 0, IV_SIZE);
            using (Aes aes = CreateAes())
            {
                byte[] plain = aes.DecryptCbc(new ReadOnlySpan<byte>(message, IV_SIZE, message.Length - IV_SIZE), iv, PaddingMode.PKCS7);
                return Encoding.UTF8.GetString(plain);
            }
        }

        private static Aes CreateAes()
        {
            Aes aes = Aes.Create();
            aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes(keyPhrase));
            return aes;
        }
    }
}
