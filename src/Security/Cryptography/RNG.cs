/*
 * Produces random ints from a shared RNGCryptoServiceProvider and a shared four-byte buffer,
 * converting each four bytes to an int and negating negative values.
 */
using System;
using System.Text;
using System.Security.Cryptography;
namespace Quran.Security.Cryptography
{
    public static class RNG
    {
        static byte[] randb = new byte[4];
        static RNGCryptoServiceProvider rand = new RNGCryptoServiceProvider();
        public static int Next()
        {
            rand.GetBytes(randb);
            int value = BitConverter.ToInt32(randb, 0);
            if (value < 0) value = -value;
            return value;
        }
        public static int Next(int max)
        {
            rand.GetBytes(randb);
            int value = BitConverter.ToInt32(randb, 0);
            // For a max of 5, the value is taken modulo 6 and then negated if negative, giving a
            // result from 0 to 5.
            value %= (max + 1);
            if (value < 0) value = -value;
            return value;
        }
        public static int Next(int min, int max)
        {
            // Shifts Next(max - min) up by min, so min 3 and max 8 give a value from 3 to 8.
            int value = Next(max-min) + min;
            return value;
        }
    }
}
