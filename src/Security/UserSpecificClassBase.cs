namespace Quran.Security
{
    /// <summary>
    /// Base class of the API classes that work for the logged-in user.
    /// </summary>
    public class UserSpecificClassBase
    {
        public UserSpecificClassBase()
        {
        }
    }
}
