/*
 * Holds the type names of providers, for passing to ProviderHelper.CreateProvider.
 */
namespace YoutubeProvider
{
    #region Public Enums
    public static class ListofProviders
    {
        /// <summary>
        /// YouTube
        /// </summary>
        public const string YOUTUBE = "YoutubeProvider.YouTubeSearchProvider";
    }
    #endregion
}
