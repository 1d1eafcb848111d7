using System;
using System.Security.Cryptography;
using System.Text;

namespace AlreTor.BLL.Security
{
    /// <summary>
    /// Encrypts short texts kept on the device (ToSecure / FromSecure): AES-256-CBC with a random IV
    /// in front of the cipher text, all as Base64. The text is read as UTF-16 unless utf8 is set.
    /// </summary>
    public static class Cryptographer
    {
        static readonly byte[] Key = Rfc2898DeriveBytes.Pbkdf2(
            "AlreTor.BLL.Security.Cryptographer", Encoding.UTF8.GetBytes("AlreTor.BLL"), 10000, HashAlgorithmName.SHA256, 32);

        public static string Encrypt(string text) => Encrypt(text, false);

        public static string Encrypt(string text, bool utf8)
        {
            if (text == null)
                return null;
            using var aes = Aes.Create();
            aes.Key = Key;
            aes.GenerateIV();
            var plain = (utf8 ? Encoding.UTF8 : Encoding.Unicode).GetBytes(text);
            var cipher = aes.EncryptCbc(plain, aes.IV);
            var all = new byte[aes.IV.Length + cipher.Length];
            aes.IV.CopyTo(all, 0);
            cipher.CopyTo(all, aes.IV.Length);
            return Convert.ToBase64String(all);
        }

        public static string Decrypt(string text) => Decrypt(text, false);

        /// <summary>
        /// A text that is not in the form Encrypt writes comes back as it is.
        /// </summary>
        public static string Decrypt(string text, bool utf8)
        {
            if (string.IsNullOrEmpty(text))
                return text;
            try
            {
                var all = Convert.FromBase64String(text);
                if (all.Length <= 16)
                    return text;
                using var aes = Aes.Create();
                aes.Key = Key;
                var plain = aes.DecryptCbc(all.AsSpan(16), all.AsSpan(0, 16));
                return (utf8 ? Encoding.UTF8 : Encoding.Unicode).GetString(plain);
            }
            catch (Exception ex) when (ex is FormatException || ex is CryptographicException)
            {
                return text;
            }
        }
    }
}
