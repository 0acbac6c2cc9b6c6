/*
 * Seals the UTF-8 bytes of text with DPAPI for the current Windows user and stores them as base64,
 * and Decrypt undoes those steps in reverse; null or empty input gives "" both ways.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Raldator.LibUtils
{
    /// <summary>
    ///   Encrypts stored passwords for the current user (DPAPI), as base64 text. "" stays "".
    /// </summary>
    public static class EncryptDecrypt
    {
        public static string Encrypt(string _sPlain)
        {
            if (_sPlain.IsEmpty())
            {
                return "";
            }
            byte[] ab = ProtectedData.Protect(Encoding.UTF8.GetBytes(_sPlain), null, DataProtectionScope.CurrentUser);
            return Convert.ToBase64String(ab);
        }

        public static string Decrypt(string _sEncrypted)
        {
            if (_sEncrypted.IsEmpty())
            {
                return "";
            }
            // Throws when the text is not base64 or cannot be unprotected for this user.
            byte[] ab = ProtectedData.Unprotect(Convert.FromBase64String(_sEncrypted), null, DataProtectionScope.CurrentUser);
            return Encoding.UTF8.GetString(ab);
        }
    }
}
