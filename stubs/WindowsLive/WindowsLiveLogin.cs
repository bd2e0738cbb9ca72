// Stand-in for the Windows Live ID sign-in client: the sign-in service is not rebuilt here. It has
// only the members UserRules calls, and it accepts no token.
namespace WindowsLive
{
    public class WindowsLiveLogin
    {
        public class User
        {
            public string Id { get; private set; }
        }

        /// <summary>
        /// The real client checks the token with the sign-in service; this stand-in accepts none.
        /// </summary>
        public User ProcessToken(string token)
        {
            return null;
        }
    }
}
