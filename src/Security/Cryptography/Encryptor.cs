using System;
using System.Text;
using System.IO;
using System.Security.Cryptography;
using System.Security.Permissions;

namespace Quran.Security.Cryptography
{
    /// <summary>
    /// Provides a set of static methods for decrypting and encrypting strings
    /// </summary>
    [SecurityPermissionAttribute(SecurityAction.PermitOnly)]
    static public class Encryptor
    {
        /// <summary>
        /// Encrypts the specified clear string using password and given salt.
        /// </summary>
        /// <param name="clearText">The clear text. A string value that we want to encrypt.</param>
        /// <param name="password">The password.</param>
        /// <param name="salt">The salt. Random sequence of bytes.</param>
        /// <returns>Encrypted string</returns>
        /// <exception cref="ArgumentNullException">clear string is null.</exception>
        public static string Encrypt(string clearText, string password, byte[] salt)
        {
            // UTF-16 bytes. Decrypt decodes with Encoding.Unicode too, so the two must change
            // together. "abc" gives 6 bytes, padded to one 16-byte block, which gives 24 Base64
            // characters.
            byte[] input = Encoding.Unicode.GetBytes(clearText);
            RijndaelManaged rijndael = new RijndaelManaged();
            // The same password and salt always give the same key and IV, so Decrypt needs both
            // exactly as used here.
            PasswordDeriveBytes rgb = new PasswordDeriveBytes(password , salt );
            // Key bytes are drawn first and the IV bytes next from the same derived stream.
            // Decrypt must draw in the same order and sizes: by default 32 key bytes, then 16 IV
            // bytes.
            rijndael.Key = rgb.GetBytes(rijndael.KeySize / 8);
            rijndael.IV = rgb.GetBytes(rijndael.BlockSize / 8);
            MemoryStream memStreamEncryptedData = new MemoryStream();
            CryptoStream cryptStream = new CryptoStream(memStreamEncryptedData, rijndael.CreateEncryptor(), CryptoStreamMode.Write);
            cryptStream.Write(input, 0, input.Length);
            // Close flushes the final padded block. ToArray is read afterwards, so the output is
            // complete; it still works once the MemoryStream is closed.
            cryptStream.Close();
            memStreamEncryptedData.Close();
            return Convert.ToBase64String(memStreamEncryptedData.ToArray());
        }

        /// <summary>
        /// Decrypts the specified cipher string using provided password and salt.
        /// </summary>
        /// <param name="cipherText">The cipher text. Encrypted resource.</param>
        /// <param name="password">The password.</param>
        /// <param name="salt">The salt. Random sequence of bytes.</param>
        /// <returns>Decrypted string</returns>
        /// <exception cref="ArgumentNullException">cipher string is null.</exception>
        public static string Decrypt(string cipherText, string password, byte[] salt)
        {
            // Throws FormatException on text that is not valid Base64.
            byte[] input = Convert.FromBase64String(cipherText);
            RijndaelManaged rijndael = new RijndaelManaged();
            PasswordDeriveBytes rgb  = new PasswordDeriveBytes(password , salt );
            rijndael.Key = rgb.GetBytes(rijndael.KeySize / 8);
            rijndael.IV = rgb.GetBytes(rijndael.BlockSize / 8);
            MemoryStream memStreamEncryptedData = new MemoryStream();
            CryptoStream cryptStream = new CryptoStream(memStreamEncryptedData, rijndael.CreateDecryptor(), CryptoStreamMode.Write);
            cryptStream.Write(input, 0, input.Length);
            // The final padding is checked here. A wrong password or salt usually surfaces as a
            // CryptographicException at this point.
            cryptStream.Close();
            memStreamEncryptedData.Close();
            return Encoding.Unicode.GetString(memStreamEncryptedData.ToArray());
        }
        /// <summary>
        /// Generates a random salt with the specified length.
        /// </summary>
        /// <param name="length">The length of salt. The number of bytes.</param>
        /// <exception cref="ArgumentOutOfRangeException">The length should be greater than0.</exception>
        public static byte[] GenerateRandomSalt(int length)
        {
            byte[] salt;
            // Zero or negative lengths are rejected before allocating.
            if(length >= 1)
                salt= new byte[length];
            else
                throw new ArgumentOutOfRangeException("lenght", "lenght cannot be less than 1.");

            RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider();
            rng.GetBytes(salt);
            return salt;
        }
    }
}
