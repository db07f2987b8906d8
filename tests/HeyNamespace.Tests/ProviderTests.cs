using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Xunit;
using YoutubeProvider;

namespace HeyNamespace.Tests
{
    [Collection("stub")]
    public class ProviderTests
    {
        private readonly StubService service;
        private readonly IVideoSearch provider = (IVideoSearch)ProviderHelper.CreateProvider(ListofProviders.YOUTUBE);

        public ProviderTests(StubService service)
        {
            this.service = service;
        }

        private List<YoutubeFields> Search(string keywords, int max)
        {
            return provider.SearchVideos(String.Format(YouTubeSearchProvider.UrlVideo("search"), keywords), SEARCHTYPE.searchKeyword, max);
        }

        [Fact]
        public void KeywordSearchReadsEveryFieldOfTheFeed()
        {
            YoutubeFields video = Search("guitar", 50).Single();

            Assert.Equal("hG6uS3dKe7D", video.videoID);
            Assert.Equal("http://www.youtube.com/watch?v=hG6uS3dKe7D", video.youtubeURI);
            Assert.Equal(new[] { 1, 2, 3 }.Select(n => "http://i.ytimg.com/vi/hG6uS3dKe7D/" + n + ".jpg"), video.ThumbnailInfoList.Select(t => t.url));
            Assert.All(video.ThumbnailInfoList, t => Assert.Equal(120, t.width));
            Assert.Equal("Guitar Chords for Beginners", video.comments);
            Assert.Equal("guitar, music, lesson, howto", video.csvKeywords);
            Assert.Equal("sixstrings", video.author);
            Assert.Equal(5, video.rating);
            Assert.Equal(2500000, video.statistics);
            Assert.Equal(610, video.duration);
            Assert.False(video.fError);
        }

        [Fact]
        public void KeywordSearchStopsAtMaxAndGivesNothingWithoutMatchOrService()
        {
            Assert.Equal(3, Search("music", 50).Count);
            Assert.Equal(2, Search("music", 2).Count);
            Assert.Empty(Search("submarine", 50));

            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", 1);
            try
            {
                Assert.Empty(Search("music", 50));
            }
            finally
            {
                WebRequest.DefaultWebProxy = service.Proxy;
            }
        }

        [Fact]
        public void StandardAndParameterizedFeedsAreRead()
        {
            List<YoutubeFields> viewed = provider.SearchVideos(YouTubeSearchProvider.UrlVideo("most_viewed"), SEARCHTYPE.searchStandardFeed, 50);
            Assert.Equal(11, viewed.Count);
            Assert.Equal(viewed.OrderByDescending(v => v.statistics).Select(v => v.videoID), viewed.Select(v => v.videoID));

            YoutubeFields guitar = viewed.First();
            List<YoutubeFields> related = provider.SearchVideos(guitar.urlRelated, SEARCHTYPE.searchParameterizedFeed, 50);
            Assert.Equal(new[] { "pQ8vW2mZr5B", "rB2jN5fPo8E", "cV7kM1gHs4F", "nH3qE7iUy2K" }, related.Select(v => v.videoID));
        }

        [Fact]
        public void VideoInformationOfKnownAndUnknownIds()
        {
            YoutubeFields video = provider.GetVideoInformation("pQ8vW2mZr5B");
            Assert.False(video.fError);
            Assert.Equal("Road Bike Repair Basics", video.comments);
            Assert.Equal(125, video.duration);
            Assert.Equal("http://gdata.youtube.com/feeds/api/videos/pQ8vW2mZr5B/related?v=2", video.urlRelated);

            Assert.True(provider.GetVideoInformation("unknown0000").fError);

            YoutubeFields live = provider.GetVideoInformation("wE4sK8dLx5M");
            Assert.False(live.fError);
            Assert.Equal(0, live.duration);
            Assert.Equal("wE4sK8dLx5M", live.videoID);
        }

        [Fact]
        public void DownloadSavesTheServedBytesUnderTheTitle()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(folder);
            YoutubeFields video = provider.GetVideoInformation("pQ8vW2mZr5B");

            string path = provider.DownloadVideo(video, folder);

            Assert.Equal(folder + "Road Bike Repair Basics.mp4", path);
            byte[] expected = Enumerable.Repeat(Encoding.ASCII.GetBytes("pQ8vW2mZr5B"), 6000).SelectMany(b => b).Take(65000).ToArray();
            Assert.Equal(expected, File.ReadAllBytes(path));
            Assert.Equal(100, provider.GetCurrentPercentage());
            Assert.Same(video, provider.CurrentlyDownloadingField);

            Assert.Equal(string.Empty, provider.DownloadVideo(provider.GetVideoInformation("unknown0000"), folder));

            Assert.Equal(folder + "Rock Pop Night.mp4", provider.DownloadVideo(provider.GetVideoInformation("wE4sK8dLx5M"), folder));
            Assert.Equal(new[] { folder + "Road Bike Repair Basics.mp4", folder + "Rock Pop Night.mp4" }, Directory.GetFiles(folder).OrderBy(f => f));
            Directory.Delete(folder, true);
        }

        [Fact]
        public void PresetsAreReadAsPairsKeepingTheFirstValue()
        {
            Dictionary<string, string> pairs = KeyedSeralizer.Deserialize("orderby=viewCount;time=today;orderby=rating");
            Assert.Equal(new Dictionary<string, string> { { "orderby", "viewCount" }, { "time", "today" } }, pairs);
            Assert.Null(KeyedSeralizer.Deserialize(""));
            Assert.Equal(new Dictionary<string, string> { { "time", "today" } }, KeyedSeralizer.Deserialize("orderby=;time=today;safesearch"));
        }
    }
}
