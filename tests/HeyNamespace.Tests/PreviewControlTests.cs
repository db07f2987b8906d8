using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using YoutubeProvider;

namespace HeyNamespace.Tests
{
    public class PreviewControlTests
    {
        private static YoutubeFields Video(int duration, double views, int rating)
        {
            string image = Path.Combine(Path.GetTempPath(), "preview-test.png");
            using (Bitmap bitmap = new Bitmap(12, 9))
                bitmap.Save(image, ImageFormat.Png);
            YoutubeFields video = new YoutubeFields();
            video.youtubeURI = "http://www.youtube.com/watch?v=abcDEF";
            video.comments = "A video";
            video.duration = duration;
            video.statistics = views;
            video.rating = rating;
            video.ThumbnailInfoList.Add(new ThumbnailInfo { url = image });
            return video;
        }

        private static string Text(PreviewControl tile, string name)
        {
            return StubService.Field<Control>(tile, name).Text;
        }

        [Fact]
        public void TileShowsDurationViewsAndStars()
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            PreviewControl longVideo = new PreviewControl(true, Video(3725, 1234567, 5));
            longVideo.LoadPreviewInfo(true);
            Assert.Equal("01:02:05", Text(longVideo, "ctrl_duration"));
            Assert.Equal("1,234,567 (*****)", Text(longVideo, "ctrl_statistics"));
            Assert.Equal("A video", Text(longVideo, "textBoxCaption"));

            PreviewControl shortVideo = new PreviewControl(true, Video(125, 4500, 0));
            shortVideo.LoadPreviewInfo(true);
            Assert.Equal("02:05", Text(shortVideo, "ctrl_duration"));
            Assert.Equal("4,500", Text(shortVideo, "ctrl_statistics"));
        }

        [Fact]
        public void CheckBoxAndCloseLabelRaiseTheirEvents()
        {
            PreviewControl tile = new PreviewControl(true, Video(60, 1, 1));
            List<string> raised = new List<string>();
            tile.RaiseEventAddVideo += (s, e) => raised.Add("add " + e.uri);
            tile.RaiseEventRemoveVideo += (s, e) => raised.Add("remove " + e.uri);
            tile.RaiseEventMoreInfoVideo += (s, e) => raised.Add("more " + ((Control)s).Parent.Equals(tile));
            CheckBox box = StubService.Field<CheckBox>(tile, "ctrl_checkBox");

            StubService.Click(box);
            StubService.Click(box);
            StubService.Click(StubService.Field<Label>(tile, "ctrl_PreviewClose"));
            PreviewControl download = new PreviewControl(false, tile);
            download.RaiseEventRemoveVideo += (s, e) => raised.Add("remove download " + (s == download));
            StubService.Click(StubService.Field<Label>(download, "ctrl_PreviewClose"));

            Assert.Equal(new[] { "add http://www.youtube.com/watch?v=abcDEF", "remove http://www.youtube.com/watch?v=abcDEF", "more True", "remove download True" }, raised);
        }

        [Fact]
        public void TilesOfTheSameVideoAreEqualIgnoringCase()
        {
            YoutubeFields other = Video(60, 1, 1);
            other.youtubeURI = "HTTP://WWW.YOUTUBE.COM/WATCH?V=ABCDEF";
            Assert.True(new PreviewControl(true, Video(60, 1, 1)).Equals(new PreviewControl(false, other)));
            other.youtubeURI = "http://www.youtube.com/watch?v=other";
            Assert.False(new PreviewControl(true, Video(60, 1, 1)).Equals(new PreviewControl(true, other)));
        }

        [Fact]
        public void CompletedDownloadShowsPlayVideo()
        {
            using (Form form = new Form())
            {
                PreviewControl tile = new PreviewControl(false, Video(60, 1, 1));
                form.Controls.Add(tile);
                form.Show();
                Assert.True(tile.ctrl_PreviewProgressBar.Visible);

                tile.IsDownloadComplete = true;
                tile.Refresh();

                Assert.Equal("Play video", Text(tile, "ctrl_statistics"));
                Assert.False(tile.ctrl_PreviewProgressBar.Visible);
            }
        }
    }
}
