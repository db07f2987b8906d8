using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using YoutubeProvider;

namespace HeyNamespace.Tests
{
    [Collection("stub")]
    public class MainWindowTests
    {
        private readonly IVideoSearch provider = (IVideoSearch)ProviderHelper.CreateProvider(ListofProviders.YOUTUBE);

        public MainWindowTests(StubService service)
        {
        }

        private static List<PreviewControl> Tiles(TabPage page)
        {
            return page.Controls[0].Controls.OfType<PreviewControl>().ToList();
        }

        private MainWindow SearchWindow(string keywords)
        {
            MainWindow window = new MainWindow(provider);
            using (options dialog = new options(null))
                window.AddResultsPage(keywords, provider.SearchVideos(Program.SearchUrl(keywords, dialog.UserSelection), SEARCHTYPE.searchKeyword, MainWindow.MaxResults));
            window.Show();
            return window;
        }

        [Fact]
        public void CheckedTileIsDownloadedAndUncheckingRemovesIt()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            string previous = Environment.CurrentDirectory;
            Directory.CreateDirectory(folder);
            Environment.CurrentDirectory = folder;
            try
            {
                using (MainWindow window = SearchWindow("repair bike"))
                {
                    TabControl tabs = (TabControl)window.Controls[0];
                    List<PreviewControl> tiles = Tiles(tabs.TabPages[1]);
                    Assert.Equal(new[] { "Mountain Bike Trail Ride", "Road Bike Repair Basics", "Bike Touring Across the Alps" }, tiles.Select(t => t.youtubeFields.comments));
                    CheckBox box = StubService.Field<CheckBox>(tiles[1], "ctrl_checkBox");

                    StubService.Click(box);
                    PreviewControl download = Tiles(tabs.TabPages[0]).Single();
                    LinkLabel link = StubService.Field<LinkLabel>(download, "ctrl_statistics");
                    Assert.True(StubService.WaitFor(() => link.Text == "Play video"));
                    Assert.Equal(Path.Combine(folder, "Road Bike Repair Basics.mp4"), download.PhysicalFileLocation);
                    Assert.Equal(65000, new FileInfo(download.PhysicalFileLocation).Length);

                    StubService.Click(box);
                    Assert.Empty(Tiles(tabs.TabPages[0]));
                }
            }
            finally
            {
                Environment.CurrentDirectory = previous;
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void MoreInfoOpensThePageOfRelatedVideos()
        {
            using (MainWindow window = SearchWindow("drums"))
            {
                TabControl tabs = (TabControl)window.Controls[0];
                StubService.Click(StubService.Field<Label>(Tiles(tabs.TabPages[1]).Single(), "ctrl_PreviewClose"));

                Assert.Equal("Drum Solo Live", tabs.SelectedTab.Text);
                Assert.IsType<AppTabPage>(tabs.SelectedTab);
                Assert.Equal(new[] { "hG6uS3dKe7D", "rB2jN5fPo8E" }, Tiles(tabs.SelectedTab).Select(t => t.youtubeFields.videoID));
            }
        }
    }
}
