/*
 * Carries a video URI, and optionally the AppTabPage it belongs to, as event data; both values are
 * set only through the constructors and are read-only afterwards.
 */
using System;

namespace HeyNamespace
{
    public class MoreInfoEventArgs : EventArgs
    {
        private string _uri;
        private AppTabPage _tabPage;
        public string uri
        {
           get { return _uri; }
           private set { _uri = value; }
        }
        public AppTabPage appTabPage
        {
            get { return _tabPage; }
            private set { _tabPage = value; }
        }
        /// <summary>
        /// Leaves appTabPage null; PreviewControl raises all its events through this overload.
        /// </summary>
        public MoreInfoEventArgs(string Uri)
        {
            uri = Uri;
        }
        public MoreInfoEventArgs(string Uri, AppTabPage tabPage)
        {
            uri = Uri;
            appTabPage = tabPage;
        }
    }
}
