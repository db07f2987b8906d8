using System;
using System.Collections.Generic;
using System.Windows.Forms;
using YoutubeProvider;

namespace HeyNamespace
{
    static class Program
    {
        /// <summary>
        /// Arguments: the search keywords, then optional search option presets as
        /// "key=value;key=value". With no keywords the most popular videos are shown.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            IVideoSearch provider = (IVideoSearch)ProviderHelper.CreateProvider(ListofProviders.YOUTUBE);
            string title = "most_popular";
            string url = YouTubeSearchProvider.UrlVideo(title);
            SEARCHTYPE type = SEARCHTYPE.searchStandardFeed;
            if (args.Length > 0)
            {
                KeyList<string, string> presets = new KeyList<string, string>();
                Dictionary<string, string> pairs = KeyedSeralizer.Deserialize(args.Length > 1 ? args[1] : null);
                if (pairs != null)
                    presets.AddRange(pairs);
                using (options dialog = new options(presets))
                {
                    if (dialog.ShowDialog() != DialogResult.OK)
                        return;
                    title = args[0];
                    url = SearchUrl(title, dialog.UserSelection);
                    type = SEARCHTYPE.searchKeyword;
                }
            }
            MainWindow window = new MainWindow(provider);
            window.AddResultsPage(title, provider.SearchVideos(url, type, MainWindow.MaxResults));
            Application.Run(window);
        }

        /// <summary>
        /// The keyword search url with each chosen search option appended as "&key=value".
        /// </summary>
        internal static string SearchUrl(string keywords, KeyList<string, string> selection)
        {
            string url = String.Format(YouTubeSearchProvider.UrlVideo("search"), Uri.EscapeDataString(keywords));
            foreach (KeyValuePair<string, string> pair in selection)
                url += "&" + pair.Key + "=" + pair.Value;
            return url;
        }
    }
}
