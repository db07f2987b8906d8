namespace YoutubeProvider {
    /// <summary>
    /// Search options to use while SearchVideos()
    /// </summary>
    public enum SEARCHTYPE {
        /// <summary>
        /// Used while search in feeds
        /// </summary>
        searchStandardFeed,
        /// <summary>
        /// Used while search in feeds with status (videos/{0}/responses etc.)
        /// </summary>
        searchParameterizedFeed,
        /// <summary>
        /// Used while search by keyword (&q=Pakistan+Zindabad)
        /// </summary>
        searchKeyword
    }

}
