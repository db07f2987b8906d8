/*
 * Searches and downloads videos over HTTP. SearchVideos pages through an Atom feed and turns each
 * entry into a YoutubeFields through ReadSingleVideo, and GetVideoInformation does the same for
 * one video fetched by id. DownloadVideo scrapes the watch page named in a YoutubeFields for the
 * parameters of a direct video link, then streams that link to an .mp4 file, recording its
 * progress in StartPosition and fileSize for GetCurrentPercentage. Two volatile flags, exposed as
 * IsProcessing and IsDownloading, are set while work runs and are checked inside the loops, so
 * clearing them from another thread stops a search before its next page or a download after its
 * current chunk. Searches are serialized by a lock because they share the paging counters.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.IO;
using System.Xml;
using System.Diagnostics;
using System.Xml.XPath;
using System.Windows.Forms;
using System.Linq;
using System.Text.RegularExpressions;

namespace YoutubeProvider
{
    public class YouTubeSearchProvider : IVideoSearch
    {
        /// <summary>
        /// Read by the loop condition in SearchVideos; volatile, so a false written through
        /// IsProcessing on another thread is seen by the running loop.
        /// </summary>
        private volatile bool _isSearching;
        /// <summary>
        /// Read by the copy loop in DownloadVideo; volatile for the same reason as _isSearching.
        /// </summary>
        private volatile bool _isDownloading;
        private long fileSize;//holds the downloaded file size
        /// <summary>
        /// Set to the response's content length for each download; zero or less means the length is
        /// unknown, and the write loop then runs until the stream ends.
        /// </summary>
        private long EndPosition;
        /// <summary>
        /// Bytes written so far, which is also the file offset for the next chunk; reset to 0 at
        /// the start of every DownloadVideo, so the percentage restarts with each file.
        /// </summary>
        private long StartPosition;
        private int toDownload;//how much more videos need to be downloaded
        private int downloaded;//how much videos have been downloaded (the current start index)
        private readonly object searchLock = new object();//serializes searches over the paging fields

        /// <summary>
        /// Maps an action key to its feed address. The caller must fill the entries holding {0}
        /// with String.Format. The entries that already carry a '?' query are the ones SearchVideos
        /// can page, since it appends '&amp;' parameters to them.
        /// </summary>
        private static readonly List<KeyValuePair<string, string>> urlFeeds
            = new List<KeyValuePair<string, string>>
                {
                    new KeyValuePair<string, string>(
                        "top_rated",
                        "http://gdata.youtube.com/feeds/api/standardfeeds/top_rated"),
                    new KeyValuePair<string, string>(
                        "top_favorites",
                        "http://gdata.youtube.com/feeds/api/standardfeeds/top_favorites"),
                    new KeyValuePair<string, string>(
                        "most_viewed",
                        "http://gdata.youtube.com/feeds/api/standardfeeds/most_viewed"),
                    new KeyValuePair<string, string>(
                        "most_popular",
                        "http://gdata.youtube.com/feeds/api/standardfeeds/most_popular"),
                    new KeyValuePair<string, string>(
                        "most_recent",
                        "http://gdata.youtube.com/feeds/api/standardfeeds/most_recent"),
                    new KeyValuePair<string, string>(
                        "most_discussed",
                        "http://gdata.youtube.com/feeds/api/standardfeeds/most_discussed"),
                    new KeyValuePair<string, string>(
                        "most_linked",
                        "http://gdata.youtube.com/feeds/api/standardfeeds/most_linked"),
                    new KeyValuePair<string, string>(
                        "most_responded",
                        "http://gdata.youtube.com/feeds/api/standardfeeds/most_responded"),
                    new KeyValuePair<string, string>(
                        "recently_featured",
                        "http://gdata.youtube.com/feeds/api/standardfeeds/recently_featured"),
                    new KeyValuePair<string, string>(
                        "uploads",
                        "http://gdata.youtube.com/feeds/api/users/{0}/uploads?v=2"),
                    new KeyValuePair<string, string>(
                        "favorites",
                        "http://gdata.youtube.com/feeds/api/users/{0}/favorites?v=2"),
                    new KeyValuePair<string, string>(
                        "responses",
                        "http://gdata.youtube.com/feeds/api/videos/{0}/responses?v=2"),
                    new KeyValuePair<string, string>(
                        "related",
                        "http://gdata.youtube.com/feeds/api/videos/{0}/related?v=2"),
                    new KeyValuePair<string, string>(
                        "search",
                        "http://gdata.youtube.com/feeds/api/videos?q={0}")
                };

        /// <summary>
        /// Needs the 'ns' prefix bound to the Atom namespace in whichever manager it is used with.
        /// </summary>
        private string entryNodesXpath = "//ns:entry";
        private YoutubeFields currentlyDownloadingField;
        /// <summary>
        /// Set when a download starts and never cleared, so after a download it still names the
        /// last entry.
        /// </summary>
        public YoutubeFields CurrentlyDownloadingField { get { return currentlyDownloadingField; } private set { currentlyDownloadingField = value; } }

        /// <summary>
        /// Returns the address for a key of urlFeeds; for example, 'related' gives the
        /// related-videos template still holding {0}. An unknown key fails the Debug.Assert in
        /// debug builds and makes First throw InvalidOperationException in every build.
        /// </summary>
        public static string UrlVideo(string videoAction)
        {
            var res = (from sel in urlFeeds where sel.Key == videoAction select sel.Value);

            Debug.Assert(res.Any());
            return res.First();
        }

        #region IVideoSearch Members
        /// <summary>
        /// Checks wether provider searches
        /// </summary>
        public bool IsProcessing
        {
            get
            {
                return _isSearching;
            }
            // Setting this to false while SearchVideos runs ends its loop before the next page is
            // requested; the pages read so far are still returned.
            set
            {
                _isSearching = value;
            }
        }
        /// <summary>
        /// Checks wether provider downloads
        /// </summary>
        public bool IsDownloading
        {
            get
            {
                return _isDownloading;
            }
            // Setting this to false during DownloadVideo ends the copy loop after the current
            // chunk, and the path of the partly written file is still returned.
            set
            {
                _isDownloading = value;
            }
        }

        /// <summary>
        /// Download a video from Youtube
        /// </summary>
        /// <param name="entry"></param>
        /// <returns></returns>
        public string DownloadVideo(YoutubeFields entry, string folderPath)
        {
            HttpWebResponse resp = null;
            FileStream fs = null;
            try
            {
                // Reset before the fError check, so GetCurrentPercentage reads 0 from here on,
                // even for an entry that is skipped.
                StartPosition = 0;
                // An entry marked as failed by GetVideoInformation returns an empty path without
                // any request, the same result as a failed download.
                if (entry.fError)
                    return string.Empty;

                // Set before the first request, so a caller polling IsDownloading sees the
                // download as running throughout; both exits below clear it again.
                _isDownloading = true;
                this.CurrentlyDownloadingField = entry;

                // The first request fetches the watch page at the entry's youtubeURI as text, so
                // the link parameters can be scraped from it.
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(entry.youtubeURI);
                req.Method = "GET";
                req.Credentials = CredentialCache.DefaultCredentials;
                resp = (HttpWebResponse)req.GetResponse();
                StreamReader sr = new StreamReader(resp.GetResponseStream());
                string results = sr.ReadToEnd();
                // Closing each response frees its connection for the next request.
                resp.Close();
                int startIndex;
                int endIndex;

                string url;
                string t;
                string video_id;
                string l;

                string title;


                // 18 is the length of the marker, so startIndex lands just past its '?'; the
                // marker's query string runs to the end of that line.
                startIndex = results.IndexOf("/watch_fullscreen?") + 18;
                endIndex = results.IndexOf("\n", startIndex);
                url = results.Substring(startIndex, endIndex - startIndex).Trim();
                // Each parameter value runs from just after its name to the next '&', so t,
                // video_id and l must each be followed by another parameter in that line. The
                // added 3 or 10 is the length of '&t=', '&l=' or '&video_id='.
                startIndex = url.IndexOf("&t=") + 3;
                endIndex = url.IndexOf("&", startIndex + 1);
                t = url.Substring(startIndex, endIndex - startIndex);
                startIndex = url.IndexOf("&video_id=") + 10;
                endIndex = url.IndexOf("&", startIndex + 1);
                video_id = url.Substring(startIndex, endIndex - startIndex);
                startIndex = url.IndexOf("&l=") + 3;
                endIndex = url.IndexOf("&", startIndex + 1);
                l = url.Substring(startIndex, endIndex - startIndex);
                // Rebuilds the direct video address from the three scraped values; the fmt value
                // is fixed.
                url = String.Format("http://www.youtube.com/get_video?video_id={0}&l={1}&t={2}&fmt=18", video_id, l, t);

                // 28 is the length of the meta tag text up to the opening quote of its content, so
                // the title is what lies between that quote and the next '">'.
                startIndex = results.IndexOf("<meta name=\"title\" content=\"") + 28;
                endIndex = results.IndexOf("\">", startIndex + 1);
                title = results.Substring(startIndex, endIndex - startIndex);


                // The second request fetches the video itself; its content length, which is -1
                // when the server sends none, becomes fileSize.
                req = (HttpWebRequest)WebRequest.Create(url);
                req.Method = "GET";
                resp = (HttpWebResponse)req.GetResponse();
                fileSize = resp.ContentLength;

                // The response is copied in chunks of up to 8192 bytes.
                int bytesToDownload = 8192;
                byte[] downBuffer = new byte[bytesToDownload];
                Stream s = resp.GetResponseStream();
                long length;
                // Replaces characters not allowed in file names, both path separators among them,
                // so the title forms a file name inside folderPath.
                title = Regex.Replace(title, "[\\\\/:*?\"<>|]", " ");

                // folderPath is joined by plain concatenation, so it must end with a separator; an
                // existing file of the same name is overwritten.
                fs = new FileStream(folderPath + title + ".mp4", FileMode.Create);
                EndPosition = fileSize;

                do
                {
                    length = s.Read(downBuffer, 0, bytesToDownload);

                    // With a known length, the last chunk is cut so that no more than EndPosition
                    // bytes are written. For example, with 10000 bytes and 8192 already written, a
                    // read of 8192 is cut to 1808.
                    if (EndPosition > 0 && StartPosition + length > EndPosition)
                    {
                        length = EndPosition - StartPosition;
                    }

                    // Writes at StartPosition, which equals the bytes written so far, so the
                    // chunks land back to back.
                    fs.Position = StartPosition;
                    fs.Write(downBuffer, 0, (int)length);

                    StartPosition += length;

                    // Stops as soon as the known length is reached, without waiting for a
                    // zero-length read.
                    if (EndPosition > 0 && StartPosition >= EndPosition)
                    {
                        break;
                    }
                } while (length > 0 && _isDownloading);

                fs.Close();
                _isDownloading = false;
                // The path is returned also when the loop stopped early through IsDownloading.
                return folderPath + title + ".mp4";
            }
            catch (Exception ex)
            {
                // Any exception, whether from a request, the scraping or the file, ends here with
                // an empty string, as for a skipped entry.
                Debug.WriteLine(ex.Message);
                _isDownloading = false;
                return string.Empty;
            }
            finally
            {
                // Also on failure, so the file is not left locked and the connection is freed.
                if (fs != null) fs.Close();
                if (resp != null) resp.Close();
            }
        }

        /// <summary>
        /// Returns the current downloaded percentage
        /// </summary>
        /// <returns></returns>
        public int GetCurrentPercentage()
        {
            // Multiplies before dividing, e.g. 4096 of 8192 bytes gives 50; returns 0 while the
            // size is unknown (no content length gives -1).
            if (fileSize > 0)
                return (int)((double)(this.StartPosition * 100) / this.fileSize);
            else return 0;
        }

        /// <summary>
        /// Reads a single video using xmlWeb values
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        private YoutubeFields ReadSingleVideo(XmlNode node, XmlNameTable nt)
        {
            // Created before the try, so the fields filled before an XPathException are returned
            // with it.
            YoutubeFields field = new YoutubeFields();
            try
            {
                // One manager per prefix, and each query below uses the manager that binds its
                // prefix. 'ns' takes the entry's own namespace, so the same code reads entries
                // from search feeds and from a single-entry document.
                XmlNamespaceManager nsmAtom = new XmlNamespaceManager(nt);
                nsmAtom.AddNamespace("ns", node.NamespaceURI);

                XmlNamespaceManager nsmMedia = new XmlNamespaceManager(nt);
                nsmMedia.AddNamespace("media", "http://search.yahoo.com/mrss/");

                XmlNamespaceManager nsmYt = new XmlNamespaceManager(nt);
                nsmYt.AddNamespace("yt", "http://gdata.youtube.com/schemas/2007");

                XmlNamespaceManager nsmGD = new XmlNamespaceManager(nt);
                nsmGD.AddNamespace("gd", "http://schemas.google.com/g/2005");

                // Fields are read in separate try blocks, so a failure leaves the later fields of
                // its own block at their defaults while the following blocks still run.
                try
                {
                    XmlNode xn;

                    // The alternate link is the watch page address that DownloadVideo later
                    // fetches.
                    xn = node.SelectSingleNode("ns:link[@rel='alternate']/attribute::href", nsmAtom);
                    field.youtubeURI = xn != null ? xn.Value : string.Empty;

                    if (!string.IsNullOrEmpty(field.youtubeURI))
                    {
                        // Takes what follows the last "?v=" up to the next parameter, if any.
                        field.videoID = field.youtubeURI.Substring(field.youtubeURI.LastIndexOf("?v=") + "?v=".Length).Split('&')[0];
                        Debug.Assert(!string.IsNullOrEmpty(field.videoID), "Video ID is not parsed properly");
                    }

                    xn = node.SelectSingleNode("ns:link[@rel='http://gdata.youtube.com/schemas/2007#video.related']/attribute::href", nsmAtom);
                    field.urlRelated = xn != null ? xn.Value : string.Empty;
                    
                    xn = node.SelectSingleNode("ns:link[@rel='http://gdata.youtube.com/schemas/2007#video.responses']/attribute::href", nsmAtom);
                    field.urlResponses = xn != null ? xn.Value : string.Empty;

                    // Every thumbnail is added, including one with a missing attribute, which is
                    // then kept with an empty url and zero size; FirstThumbnail returns the first
                    // one in document order.
                    XmlNodeList thumbnails = node.SelectNodes("media:group/media:thumbnail", nsmMedia);
                    foreach (XmlNode n in thumbnails)
                    {
                        ThumbnailInfo ti = new ThumbnailInfo();
                        try
                        {
                            ti.url = n.Attributes["url"].Value;
                            int.TryParse(n.Attributes["height"].Value, out ti.height);
                            int.TryParse(n.Attributes["width"].Value, out ti.width);
                        }
                        catch
                        {
                            ti.url = string.Empty;
                            ti.height = 0;
                            ti.width = 0;
                        }
                        field.ThumbnailInfoList.Add(ti);
                    }

                    // The entry's title is stored in comments.
                    xn = node.SelectSingleNode("ns:title", nsmAtom);
                    field.comments = xn != null ? xn.InnerText : string.Empty;

                    xn = node.SelectSingleNode("media:group/media:keywords", nsmMedia);
                    field.csvKeywords = xn != null ? xn.InnerText : string.Empty;
                }
                catch
                { }

                try
                {
                    XmlNode xn = node.SelectSingleNode("gd:rating/attribute::average", nsmGD);
                    float average = -1;
                    if (xn != null)
                        float.TryParse(xn.Value, out average);

                    // The average is rounded up, so 3.2 gives 4, and a missing rating gives -1. A
                    // present but unparsable average gives 0, because TryParse writes 0 when it
                    // fails.
                    field.rating = average != -1 ? Convert.ToInt32(Math.Ceiling(average)) : -1;
                }
                catch
                {
                    field.rating = -1;
                }
                try
                {
                    XmlNode xn = node.SelectSingleNode("ns:author/ns:name", nsmAtom);
                    field.author = xn == null ? string.Empty : xn.InnerText;
                }
                catch
                {
                    field.author = string.Empty;
                }

                try
                {
                    // The view count is kept as a double; a missing or unparsable count gives 0.
                    XmlNode xn = node.SelectSingleNode("yt:statistics/attribute::viewCount", nsmYt);
                    if (xn != null)
                    {
                        double viewCount = 0;
                        double.TryParse(xn.Value, out viewCount);
                        field.statistics = viewCount;
                    }
                    else field.statistics = 0;
                }
                catch
                {
                    field.statistics = 0;
                }

                // The duration is read in seconds from inside media:group.
                XmlNode xn2 = node.SelectSingleNode("media:group", nsmMedia);
                int timeduration = 0;
                // A missing media:group or duration (a live stream has none) gives 0.
                xn2 = xn2 != null ? xn2.SelectSingleNode("yt:duration/attribute::seconds", nsmYt) : null;
                field.duration = xn2 != null && int.TryParse(xn2.Value, out timeduration) ? timeduration : 0;
                return field;
            }
            catch (XPathException)
            {
                //dismiss
                return field;
            }
        }

        /// <summary>
        /// Returns Enumerable collection of search results
        /// </summary>
        /// <param name="url">Url to fetch from</param>
        /// <param name="type">SearchType</param>
        /// <param name="max">max results</param>
        /// <returns></returns>
        public List<YoutubeFields> SearchVideos(string url, SEARCHTYPE type, int max)
        {
            // Concurrent searches wait for each other, as they share the paging fields.
            lock (searchLock)
            {
                // With XmlResolver set to null, loading does not fetch external resources named in
                // the feed.
                XmlDocument xdDoc = new XmlDocument();
                xdDoc.XmlResolver = null;
                List<YoutubeFields> vidsFeed = new List<YoutubeFields>();

                try
                {
                    _isSearching = true;

                    Uri parsedUri = null;
                    toDownload = max;
                    downloaded = 0;

                    while (_isSearching)
                    {
                        if (type == SEARCHTYPE.searchKeyword || type == SEARCHTYPE.searchParameterizedFeed)
                        {
                            if (toDownload < 50)
                            {
                                parsedUri = new Uri(url + "&start-index=" + (downloaded + 1) + "&max-results=" + toDownload);

                                downloaded += toDownload;
                                toDownload = 0;
                            }
                            else
                            {
                                // Once 950 results have been requested, the next page asks for 49,
                                // which brings downloaded to 999, and the check at the end of the
                                // loop then stops the search.
                                if (downloaded == 950)
                                {
                                    parsedUri = new Uri(url + "&start-index=" + (downloaded + 1) + "&max-results=49");
                                    downloaded += 49;
                                }
                                else
                                {
                                    parsedUri = new Uri(url + "&start-index=" + (downloaded + 1) + "&max-results=50");
                                    downloaded += 50;
                                }
                                toDownload = max - downloaded;
                            }
                        }
                        else
                        {
                            // A standard feed is fetched once as given, with no paging; max only
                            // sets the counters so that the loop ends after this page.
                            parsedUri = new Uri(url);
                            downloaded += toDownload;
                            toDownload = 0;
                        }

                        HttpWebRequest req = WebRequest.Create(parsedUri) as HttpWebRequest;
                        req.Method = "GET";
                        // A failed request leaves xdDoc empty, so the loop ends on zero entries.
                        xdDoc.RemoveAll();
                        try
                        {
                            // Any failure here is swallowed, so the search ends with the results
                            // gathered so far instead of failing.
                            WebResponse resp = req.GetResponse();
                            if (resp != null)
                            {
                                using (resp)
                                    xdDoc.Load(new StringReader(new StreamReader(resp.GetResponseStream()).ReadToEnd()));
                            }
                        }
                        catch (WebException)
                        {
                        }
                        catch
                        { }

                        // Entries are selected in the Atom namespace; a document in another
                        // namespace gives no entries and ends the search.
                        XmlNamespaceManager nsmAtom = new XmlNamespaceManager(xdDoc.NameTable);
                        nsmAtom.AddNamespace("ns", "http://www.w3.org/2005/Atom");


                        XmlNodeList node = xdDoc.SelectNodes(entryNodesXpath, nsmAtom);
                        //no more results

                        if (node.Count == 0)
                            break;

                        // Every entry is added, including one that ReadSingleVideo only partly
                        // filled.
                        foreach (XmlNode n in node)
                        {
                            var field = ReadSingleVideo(n, xdDoc.NameTable);
                            vidsFeed.Add(field);
                        }
                        // The search stops once the wanted count has been requested, or at index
                        // 999. A page with fewer entries than requested does not end the loop by
                        // itself; only an empty page does.
                        if (toDownload <= 0 || downloaded == 999) break;
                    }
                }
                catch (TimeoutException toex)
                {
                    // Errors not caught per request, such as a UriFormatException from a malformed
                    // url, are shown in a message box, and the results so far are returned.
                    MessageBox.Show(toex.Message);
                }
                catch (Exception ex)
                {
                    Debug.WriteLine(ex.Message);
                    MessageBox.Show(ex.Message);
                }
                // Cleared on every exit, including after an error.
                _isSearching = false;
                return vidsFeed;
            }
        }

        public YoutubeFields GetVideoInformation(string videoID)
        {
            lock (new object())
            {
                XmlDocument xdDoc;
                YoutubeFields field;

                xdDoc = new XmlDocument();
                xdDoc.XmlResolver = null;
                field = new YoutubeFields();

                try
                {
                    // Fetches the single-video entry by appending the id to the videos feed
                    // address.
                    HttpWebRequest req = WebRequest.Create("http://gdata.youtube.com/feeds/api/videos/" + videoID) as HttpWebRequest;
                    HttpWebResponse resp = req.GetResponse() as HttpWebResponse;

                    using (resp)
                        xdDoc.Load(new StringReader(new StreamReader(resp.GetResponseStream()).ReadToEnd()));

                    XmlNamespaceManager nsmAtom = new XmlNamespaceManager(xdDoc.NameTable);
                    nsmAtom.AddNamespace("ns", "http://www.w3.org/2005/Atom");

                    // If the document holds no entry, node is null and ReadSingleVideo throws on
                    // it, which lands in the catch below.
                    XmlNode node = xdDoc.SelectSingleNode(entryNodesXpath, nsmAtom);
                    field = ReadSingleVideo(node, xdDoc.NameTable);

                    return field;
                }
                catch (Exception ex)
                {
                    // Any failure returns a new field marked fError, which DownloadVideo then
                    // skips; field is replaced only when reading succeeds.
                    field.fError = true;
                    Debug.WriteLine(ex.Message);
                }
                return field;
            }
        }

        #endregion
    }
}
