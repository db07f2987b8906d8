using System.Collections.Generic;

namespace YoutubeProvider {
    /// <summary>
    /// IVideoSearch interface
    /// </summary>
    public interface IVideoSearch {
        /// <summary>
        /// Searches the video with query
        /// </summary>
        /// <param name="url">Url to fetch from</param>
        /// <param name="type">SearchType</param>
        /// <param name="max">max results</param>
        /// <returns>Enumerable collection of search results</returns>
        List<YoutubeFields> SearchVideos(string url, SEARCHTYPE type, int max);
        /// <summary>
        /// Downloads video 
        /// </summary>
        /// <param name="toDownload"></param>
        /// <returns>File Path</returns>
        string DownloadVideo(YoutubeFields toDownload, string folderPath);
        /// <summary>
        /// Used to check if provider is downloading currently
        /// </summary>
        bool IsDownloading { get; set; }
        /// <summary>
        /// Checks if a search is in progress
        /// </summary>
        bool IsProcessing { get; set; }
        /// <summary>
        /// Fetches video information thorough xml fields
        /// </summary>
        /// <param name="videoID"></param>
        /// <returns></returns>
        YoutubeFields GetVideoInformation(string videoID);
        /// <summary>
        /// Returns the current percentage for downloads
        /// </summary>
        /// <returns></returns>
        int GetCurrentPercentage();
        /// <summary>
        /// Returns the fields of the provider 
        /// which is currently fetching
        /// </summary>
        YoutubeFields CurrentlyDownloadingField { get; }
    }
}
