/*
 * Holds the data read from one feed entry. ReadSingleVideo fills it, and GetVideoInformation marks
 * it with fError on failure. ThumbnailInfo keeps one thumbnail's address and size, and
 * YoutubeFields keeps every thumbnail in ThumbnailInfoList, which the constructor creates so that
 * a new instance starts with an empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace YoutubeProvider
{
    #region Public Structures
    public struct ThumbnailInfo
    {
        public string url;
        public int height;
        public int width;
    }
    
    [Serializable]
    public class YoutubeFields
    {
        public YoutubeFields()
        {
            fError = false;
            ThumbnailInfoList = new List<ThumbnailInfo>();
        }

        /// <summary>
        /// Returns the first thumbnail's url, or an empty string when the list is empty.
        /// </summary>
        public string FirstThumbnail
        {
            get
            {
                if (ThumbnailInfoList.Any())
                {
                    return ThumbnailInfoList.First().url;
                }
                else
                {
                    return string.Empty;
                }
            }
        }


        public string youtubeURI;
        public List<ThumbnailInfo> ThumbnailInfoList;
        public string comments;
        public string csvKeywords;
        public int duration;
        public double statistics;
        public bool fError;
        public int rating;
        public string author;
        public string videoID;
        public string urlRelated;
        public string urlResponses;
    }
    #endregion
}
