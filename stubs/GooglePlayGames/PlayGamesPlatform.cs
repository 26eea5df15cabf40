// Stand-in for Google Play Games plugin for Unity (GooglePlayGames.PlayGamesPlatform): a sign-in service where no one is ever signed in; nothing leaves the machine.
namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        private static PlayGamesPlatform instance;

        public static bool Activated { get; private set; }

        public static PlayGamesPlatform Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new PlayGamesPlatform();
                }
                return instance;
            }
        }

        public bool IsAuthenticated { get; private set; }

        public static PlayGamesPlatform Activate()
        {
            Activated = true;
            return Instance;
        }

        public void SignOut()
        {
            IsAuthenticated = false;
        }
    }
}
