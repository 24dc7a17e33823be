using System.Security.Cryptography;

namespace Quran.Security.Cryptography
{
    /// <summary>
    /// Class for generating a text of random length from alphabetical characters 
    /// </summary>

    public static class RandomText
    {
        /// <summary>
        /// Generates a text with a length of 4 to 6 characters from "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789"
        /// </summary>
        /// <returns></returns>
        public static string Generate()
        {
            string retValue = "";
            char[] chars = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789".ToCharArray();       // Making of the characters in an char array to pick random letters from
            int index;
            int length = RNG.Next(4, 6);
            for (int i = 0; i < length; i++)
            {
                index = RNG.Next(chars.Length - 1);
                retValue += chars[index].ToString();
            }
            return retValue;
        }

        /// <summary>
        /// Generates a text with the given length from "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789"
        /// </summary>
        /// <returns></returns>
        public static string Generate(int lenght)
        {
            string retValue = "";
            char[] chars = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789".ToCharArray();       // Making of the characters in an char array to pick random letters from
            int index;
            for (int i = 0; i < lenght; i++)
            {
                index = RNG.Next(chars.Length - 1);
                retValue += chars[index].ToString();
            }
            return retValue;
        }
    }
}
