/*
 * Encrypts a request parameter string, then swaps '+' for '-' and '/' for '_' so the result can
 * sit in a GET query.
 */
using System;
using System.Security.Cryptography;

namespace Framework
{
    public class ServerParamsUtil
    {
        public static string Encrypt(string reqparam, bool account_in_session)
        {
            string encrypt_text = EncryptionTool.encrypt(reqparam);
            // URLエンコード（GETパラメータを付けられるように ）
            encrypt_text = encrypt_text.Replace('+', '-');
            encrypt_text = encrypt_text.Replace('/', '_');
            return encrypt_text;
            
        }

    }
}
