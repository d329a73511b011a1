/*
 * Derives a 10-character site password from a secret and a site name. The two are joined and
 * hashed with SHA-1, and the hash is written as Base64 and cut to 10 characters. Each character is
 * then mapped onto a second alphabet, and the result is patched to hold a digit, a letter and a
 * symbol. The same inputs always give the same password, and an empty input gives an empty string.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace PasswordChameleon.Model
{
    public static class Chameleon
    {
        /// <summary>
        /// Each Base64 character maps to the ChameleonChars character at the same index, and both
        /// strings have 65 characters; for example '+' at index 62 becomes '&amp;'.
        /// </summary>
        private const string Base64Chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789+/=";
        private const string ChameleonChars = "ABCDEFGHJKLMNPQRSTUVWXYZabcdefghijkmnopqrstuvwxyz123456789?!#@&$=";

        public static string GeneratePassword(string secretPassword, string siteName)
        {
            // require values
            if (string.IsNullOrEmpty(secretPassword) ||
                string.IsNullOrEmpty(siteName))
            {
                return string.Empty;
            }

            // Combine the secret key and site name.
            // Lowercase the site name.
            string combined =
                secretPassword + ":" +
                siteName.ToLowerInvariant();

            // Generate a SHA-1 hash.
            byte[] combinedBytes = ConvertToByteArray(combined);
            // Lowercasing the site name makes "Example.com" and "example.com" hash alike, while
            // the secret keeps its case; SHA-1 yields 20 bytes, so ConvertToPasswordString never
            // gets an empty array from here.
            byte[] hashBytes = Hash(combinedBytes);

            // convert hash to a password
            return ConvertToPasswordString(hashBytes);
        }

        static byte[] ConvertToByteArray(string data)
        {
            return new UTF8Encoding().GetBytes(data);
        }

        static byte[] Hash(byte[] data)
        {
            using (var sha1 = new SHA1Managed())
            {
                return sha1.ComputeHash(data);
            }
        }

        static string ConvertToPasswordString(byte[] data)
        {
            if (data.Length == 0)
            {
                throw new ArgumentOutOfRangeException("data", "Data must have length greater than zero.");
            }

            // Present the hash bytes as Base64-encoded characters
            // and keep the first 10 of them.
            string pass = Convert.ToBase64String(data).Substring(0, 10);

            // Convert to Chameleon Encoding
            pass = EnsureNumberAndLetter(ChangeEncoding(pass));

            return pass;
        }

        static string ChangeEncoding(this string password)
        {
            return new string(password.Select(ChangeEncoding).ToArray());
        }

        static char ChangeEncoding(char passwordChar)
        {
            // Convert.ToBase64String only emits characters found in Base64Chars, so index is never
            // -1 here.
            int index = Base64Chars.IndexOf(passwordChar);
            return ChameleonChars[index];
        }

        static string EnsureNumberAndLetter(this string password)
        {
            if (!password.Any(char.IsNumber))
            {
                // Each fix overwrites a fixed slot: a missing digit goes to index 0, a missing
                // letter to index 1 and a missing symbol to index 2.
                password = '1' + password.Substring(1);
            }
            if (!password.Any(char.IsLetter))
            {
                password = password.Substring(0, 1) + 'a' + password.Substring(2);
            }
            if (!password.Any(c => !char.IsLetter(c) && !char.IsNumber(c)))
            {
                password = password.Substring(0, 2) + '@' + password.Substring(3);
            }
            // the '@' or 'a' may have replaced the only number or letter: ensure again
            if (!password.Any(char.IsNumber) || !password.Any(char.IsLetter))
            {
                password = EnsureNumberAndLetter(password);
            }
            return password;
        }
    }
}
