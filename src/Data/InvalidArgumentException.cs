using System;

namespace Quran.Data
{
    /// <summary>
    /// Thrown when an argument does not meet the rules of the application.
    /// </summary>
    public class InvalidArgumentException : ArgumentException
    {
        public InvalidArgumentException(string message, string paramName)
            : base(message, paramName)
        {
        }
    }
}
