// Stand-in for Google Play Games plugin for Unity (GooglePlayGames.PlayGamesPlatform): a sign-in service where no one is ever signed in; nothing leaves the machine.
namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        private static PlayGamesPlatform instance;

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

        public static PlayGamesPlatform Activate()
        {
            return Instance;
        }

        public void SignOut()
        {
        }
    }
}
