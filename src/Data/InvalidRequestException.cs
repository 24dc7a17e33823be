using System;

namespace Quran.Data
{
    /// <summary>
    /// Thrown when a request is not valid in the current state of the user.
    /// </summary>
    public class InvalidRequestException : Exception
    {
        public InvalidRequestException(string message)
            : base(message)
        {
        }
    }
}
