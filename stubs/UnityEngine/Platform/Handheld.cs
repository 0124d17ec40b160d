// Stand-in for the Unity engine: Handheld full-screen movie playback (records the movie, shows nothing).
namespace UnityEngine
{
    public enum FullScreenMovieControlMode
    {
        Hidden = 3,
    }

    public enum FullScreenMovieScalingMode
    {
        Fill = 3,
    }

    public static class Handheld
    {
        // The last movie the game asked to play.
        public static string LastMovie;

        static Handheld()
        {
            Player.Resetting += () => LastMovie = null;
        }

        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
        {
            LastMovie = path;
            Player.Log("PlayFullScreenMovie: " + path);
            return false;
        }
    }
}
