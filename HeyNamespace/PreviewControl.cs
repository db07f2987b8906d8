/*
 * Shows one video as a WinForms tile with its thumbnail, caption, duration, view count with rating
 * stars, a check box and a close label, all read from a YoutubeFields object. A constructor stores
 * that object, LoadPreviewInfo fills the child controls from it, and the Load handler picks the
 * layout for preview mode or download mode before calling Refresh. User actions become the four
 * Raise events, each carrying the video URI in MoreInfoEventArgs. While the mouse is over the
 * thumbnail, a timer cycles through the thumbnail list and caches each loaded image. Paint draws a
 * shadow and a frame once the first image has loaded.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace HeyNamespace
{
    public partial class PreviewControl : UserControl
    {
        /// <summary>
        /// Calling base.OnLoad raises the Load event, which runs PreviewControl_Load.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        #region fields
        /// <summary>
        /// Cursor saved on mouse enter so mouse leave can restore it; _bCursorChanged records
        /// whether one is saved.
        /// </summary>
        private Cursor _currentCursor;
        private bool _bCursorChanged = false;
        #endregion

        #region delegates
        public delegate void refreshDecl();
        public delegate string YoutubeURI();
        public delegate bool IsControlCreated();
        public delegate void AddVideoEventHandler(object sender, MoreInfoEventArgs e);
        public delegate void PlayVideoEventHandler(object sender, MoreInfoEventArgs e);
        public delegate void RemoveVideoEventHandler(object sender, MoreInfoEventArgs e);
        public delegate void MoreInfoVideoEventHandler(object sender, MoreInfoEventArgs e);

        /// <summary>
        /// These three delegates are bound in InitCommon to Refresh, GetYouTubeURIValue and
        /// IsCurrentControlCreated, so holders can call them without a direct method reference.
        /// </summary>
        public refreshDecl delegatePreviewControlRefesh;
        public YoutubeURI delegateGetYouTubeURI;
        public IsControlCreated delegateIsThisControlCreated;
        #endregion

        #region delegate events
        /// <summary>
        /// Each event is raised only when it has a subscriber, with the video's youtubeURI as the
        /// event data.
        /// </summary>
        public event AddVideoEventHandler RaiseEventAddVideo;
        public event PlayVideoEventHandler RaisePlayVideoEvent;
        public event RemoveVideoEventHandler RaiseEventRemoveVideo;
        public event MoreInfoVideoEventHandler RaiseEventMoreInfoVideo;
        #endregion

        #region ctor
        /// <summary>
        /// Greys run from dark to light, followed by two Color.Empty entries. Both the shadow loop
        /// and the frame loop in pictureBox_Paint index into this array, so changing its length
        /// shifts both.
        /// </summary>
        private static readonly Color[] colors = new Color[] {
            Color.FromArgb(172, 172, 172),
            Color.FromArgb(194, 194, 194),
            Color.FromArgb(218, 218, 218),
            Color.FromArgb(234, 234, 234),
            Color.Empty,
            Color.Empty,
        };

        /// <summary>
        /// Both constructors call this first, so the child controls and the Load wiring exist
        /// before any property is assigned.
        /// </summary>
        private void InitCommon()
        {
            InitializeComponent();
            this.Name = "PreviewControl";
            delegateGetYouTubeURI = new YoutubeURI(GetYouTubeURIValue);
            delegateIsThisControlCreated = new IsControlCreated(IsCurrentControlCreated);
            delegatePreviewControlRefesh = new refreshDecl(Refresh);
        }

        /// <summary>
        /// youtubeFields must be set and hold at least one thumbnail before this runs. With
        /// fWaitForImage true, the first thumbnail loads synchronously; otherwise it loads in the
        /// background and pictureBox_LoadCompleted marks it done.
        /// </summary>
        public void LoadPreviewInfo(bool fWaitForImage)
        {
            try
            {
                // The flag is cleared before loading so pictureBox_Paint skips its border drawing
                // until this load is done: set here for a synchronous load, else by LoadCompleted.
                pictureBox.WaitOnLoad = false;
                _pictureLoadCompleted = false;
                if (fWaitForImage)
                    pictureBox.Load(youtubeFields.ThumbnailInfoList[0].url); else
                    pictureBox.LoadAsync(youtubeFields.ThumbnailInfoList[0].url); // loads the content of an image asynchronously
                if (fWaitForImage)
                    _pictureLoadCompleted = true;

                ctrl_toolTip.SetToolTip(this.pictureBox, youtubeFields.comments);
                textBoxCaption.Text = youtubeFields.comments;
                // Duration is in seconds; 3725 gives "01:02:05", and 125 gives "02:05" because the
                // hour part is dropped when it is zero.
                TimeSpan t = new TimeSpan(0, 0, youtubeFields.duration);
                if (t.Hours > 0)
                    ctrl_duration.Text = String.Format("{0}:{1}:{2}", t.Hours.ToString("D2"), t.Minutes.ToString("D2"), t.Seconds.ToString("D2"));
                else
                    ctrl_duration.Text = String.Format("{0}:{1}", t.Minutes.ToString("D2"), t.Seconds.ToString("D2"));

                // "#,#" adds group separators for the current culture, so 1234567 shows as
                // "1,234,567" in en-US; zero yields an empty string.
                this.ctrl_statistics.Text = ((decimal)youtubeFields.statistics).ToString("#,#", Thread.CurrentThread.CurrentCulture);
                // rating is an int, so 5 or more gives five stars, 1 gives one star, and 0 or
                // below adds nothing.
                if (youtubeFields.rating > 4)
                    this.ctrl_statistics.Text += " (*****)"; else if (youtubeFields.rating > 3)
                    this.ctrl_statistics.Text += " (****)"; else if (youtubeFields.rating > 2)
                    this.ctrl_statistics.Text += " (***)"; else if (youtubeFields.rating > 1)
                    this.ctrl_statistics.Text += " (**)"; else if (youtubeFields.rating > 0)
                    this.ctrl_statistics.Text += " (*)";
            }
            catch
            {
                // Any exception here, such as an empty thumbnail list, is reported through
                // AppError.Assert and swallowed, leaving whatever text was already set.
                AppError.Assert(false, "Error in LoadPreviewInfo function");
            }
        }
        #endregion

        #region privates
        public YoutubeProvider.YoutubeFields youtubeFields
        {
            get;
            set;
        }
        public bool IsVideoSelected
        {
            get;
            set;
        }
        public bool IsVideoAddedToDownloadList
        {
            get;
            set;
        }
        public String PhysicalFileLocation
        {
            get;
            set;
        }
        public bool IsModeVideoPreview
        {
            get;
            set;
        }
        public bool IsDownloadComplete
        {
            get;
            set;
        }
        enum ThumbnailState { none, Loading, loaded };

        System.Windows.Forms.Timer _ThumbnailTimer = new System.Windows.Forms.Timer();
        int _iCurrentThumbnail = 0;
        ThumbnailState _thumbnailState = ThumbnailState.none;
        List<Image> _ImageListCache = new List<Image>();
        #endregion

        #region constructor
        /// <summary>
        /// Copies the selection, download and cursor state of another tile for a different mode.
        /// youtubeFields is a reference type, because its members are assigned through a property,
        /// so both tiles share the same object. PhysicalFileLocation is not copied.
        /// </summary>
        public PreviewControl(bool bModeVideoPreview, PreviewControl pcToCopy)
        {
            InitCommon();
            IsModeVideoPreview = bModeVideoPreview;
            _currentCursor = pcToCopy._currentCursor;
            _bCursorChanged = pcToCopy._bCursorChanged;
            youtubeFields = pcToCopy.youtubeFields;
            
            IsDownloadComplete = pcToCopy.IsDownloadComplete;
            IsVideoSelected = pcToCopy.IsVideoSelected;
            IsVideoAddedToDownloadList = pcToCopy.IsVideoAddedToDownloadList;
        }

        /// <summary>
        /// Starts a fresh tile: not selected, not in the download list, not downloaded, with no
        /// saved cursor.
        /// </summary>
        public PreviewControl(bool bModeVideoPreview, YoutubeProvider.YoutubeFields pc)
        {
            InitCommon();
            IsModeVideoPreview = bModeVideoPreview;
            _currentCursor = null;
            _bCursorChanged = false;
            IsDownloadComplete = false;
            IsVideoSelected = false;
            IsVideoAddedToDownloadList = false;
            youtubeFields = pc;
        }
        #endregion

        #region handle delegate
        public String GetYouTubeURIValue() { 
            return YouTubeURIValue; 
        }
        #endregion

        #region privates
        private string YouTubeURIValue
        {
            get { return youtubeFields.youtubeURI; }
            set { youtubeFields.youtubeURI = value; }
        }
        /// <summary>
        /// Each of the three thumbnail setters appends a new entry instead of replacing the one at
        /// its index, so a getter's index matches only when the setters run in order 0, 1, 2 on an
        /// empty list.
        /// </summary>
        private string YouTubeThumbnailURI0
        {
            get { return youtubeFields.ThumbnailInfoList[0].url; }
            set {
                YoutubeProvider.ThumbnailInfo thumbnailInfo = new YoutubeProvider.ThumbnailInfo();
                thumbnailInfo.url = value;
                youtubeFields.ThumbnailInfoList.Add(thumbnailInfo);
            }
        }
        private string YouTubeThumbnailURI1
        {
            get { return youtubeFields.ThumbnailInfoList[1].url; }
            set
            {
                YoutubeProvider.ThumbnailInfo thumbnailInfo = new YoutubeProvider.ThumbnailInfo();
                thumbnailInfo.url = value;
                youtubeFields.ThumbnailInfoList.Add(thumbnailInfo);
            }
        }
        private string YouTubeThumbnailURI2
        {
            get { return youtubeFields.ThumbnailInfoList[2].url; }
            set
            {
                YoutubeProvider.ThumbnailInfo thumbnailInfo = new YoutubeProvider.ThumbnailInfo();
                thumbnailInfo.url = value;
                youtubeFields.ThumbnailInfoList.Add(thumbnailInfo);
            }
        }
        private string YouTubeComments
        {
            get { return youtubeFields.comments; }
            set { youtubeFields.comments = value; }
        }
        private int YouTubeDuration
        {
            get { return youtubeFields.duration; }
            set { youtubeFields.duration = value; }
        }
        private double YouTubeStatistics
        {
            get { return youtubeFields.statistics; }
            set { youtubeFields.statistics = value; }
        }
        private bool YouTubeError
        {
            get { return youtubeFields.fError; }
            set { youtubeFields.fError = value; }
        }
        private string YouTubeCsvKeywords
        {
            get { return youtubeFields.csvKeywords; }
            set { youtubeFields.csvKeywords = value; }
        }
        private int YouTubeRating
        {
            get { return youtubeFields.rating; }
            set { youtubeFields.rating = value; }
        }
        private string YouTubeAuthor
        {
            get { return youtubeFields.author; }
            set { youtubeFields.author = value; }
        }
        private string YouTubeVideoID
        {
            get { return youtubeFields.videoID; }
            set { youtubeFields.videoID = value; }
        }
        private string YouTubeUrlRelated
        {
            get { return youtubeFields.urlRelated; }
            set { youtubeFields.urlRelated = value; }
        }
        private string YouTubeUrlResponses
        {
            get { return youtubeFields.urlResponses; }
            set { youtubeFields.urlResponses = value; }
        }
        /// <summary>
        /// Reading Handle makes WinForms create the window handle if it does not exist yet, so the
        /// method returns true once that succeeds.
        /// </summary>
        private bool IsCurrentControlCreated()
        {
            IntPtr h = this.Handle;
            return true;
        }
        #endregion
        #region events handler
        /// <summary>
        /// Copies the check state into IsVideoSelected and raises add or remove to match; the
        /// Refresh call then recolours the background for the new selection.
        /// </summary>
        void checkBox_Click(object sender, EventArgs e)
        {
            IsVideoSelected = ctrl_checkBox.Checked;
            if (IsVideoSelected)
            {
                if(RaiseEventAddVideo!=null)
                    RaiseEventAddVideo(this, new MoreInfoEventArgs(YouTubeURIValue));
            }
            else
            {
                if (RaiseEventRemoveVideo != null)
                    RaiseEventRemoveVideo(this, new MoreInfoEventArgs(YouTubeURIValue));
            }
            this.Refresh();
        }
        /// <summary>
        /// Shift+click asks subscribers to play the video. A plain click hands youtubeURI to the
        /// shell, which opens it with its default handler.
        /// </summary>
        void pictureBox_Click(object sender, EventArgs e)
        {
            if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
            {
                if (RaisePlayVideoEvent != null)
                    RaisePlayVideoEvent(this, new MoreInfoEventArgs(YouTubeURIValue));
            }
            else
            {
                // Call the process and Launch the URL opening in default explorer window
                System.Diagnostics.ProcessStartInfo si = new System.Diagnostics.ProcessStartInfo();
                si.WindowStyle = System.Diagnostics.ProcessWindowStyle.Normal;
                si.UseShellExecute = true;
                si.FileName = youtubeFields.youtubeURI;
                si.WindowStyle = System.Diagnostics.ProcessWindowStyle.Normal;
                System.Diagnostics.Process.Start(si);
                            
            }        
        }
        void pictureBox_MouseEnter(object sender, EventArgs e)
        {
            // The flag stops repeated enter events from overwriting the saved cursor. Removing
            // Tick before adding it keeps exactly one handler attached across hovers.
            if (!_bCursorChanged)
            {
                _currentCursor = Cursor.Current;
                this.Cursor = System.Windows.Forms.Cursors.Hand;
                _bCursorChanged = true;
                this._ThumbnailTimer.Tick -= new EventHandler(ThumbnailTimer_Tick);
                this._ThumbnailTimer.Tick += new EventHandler(ThumbnailTimer_Tick);
                // The first switch comes after 100 ms, and ThumbnailTimer_Tick raises later
                // intervals to 2000 ms.
                this._ThumbnailTimer.Interval = 100;
                this._ThumbnailTimer.Start();
            }
        }
        void ThumbnailTimer_Tick(object sender, EventArgs e)
        {
            // Switch between the thumbnails
            if (this._thumbnailState == ThumbnailState.none || this._thumbnailState == ThumbnailState.loaded)
            {
                pictureBox.SuspendLayout();
                this._thumbnailState = ThumbnailState.Loading;
                this._ThumbnailTimer.Stop();

                // Images are cached in thumbnail order, so an index below Count is already cached.
                // Otherwise the index equals Count, the image loads synchronously, and a clone is
                // stored, so the cached copy does not depend on the image the PictureBox holds.
                if (this._iCurrentThumbnail < this._ImageListCache.Count)
                {
                    Debug.WriteLine(String.Format("Picture used from cache: {0}", this._iCurrentThumbnail));
                    this.pictureBox.Image = this._ImageListCache[this._iCurrentThumbnail];
                }
                else
                {
                    this.pictureBox.Load(youtubeFields.ThumbnailInfoList[_iCurrentThumbnail].url);
                    Image image = (Image)this.pictureBox.Image.Clone();
                    this._ImageListCache.Insert(this._iCurrentThumbnail, image);
                }

                // Wraps the index so the images cycle; with three thumbnails it goes 0, 1, 2, 0.
                if ((this._iCurrentThumbnail + 1) < youtubeFields.ThumbnailInfoList.Count)
                    this._iCurrentThumbnail++;
                else
                    this._iCurrentThumbnail = 0;

                this._thumbnailState = ThumbnailState.loaded;
                this._ThumbnailTimer.Interval = 2000;
                pictureBox.ResumeLayout();
                // Re-enabling the timer restarts the countdown with the new 2000 ms interval.
                this._ThumbnailTimer.Enabled = true;
            }
        }
        void pictureBox_MouseLeave(object sender, EventArgs e)
        {
            // _iCurrentThumbnail is not reset here, so the next hover continues the cycle where it
            // stopped.
            if (_bCursorChanged)
            {
                this.Cursor = _currentCursor;
                _bCursorChanged = false;
                this._ThumbnailTimer.Stop();
                AppError.Assert(!this._ThumbnailTimer.Enabled, "Timer should be disabled");
            }
        }
        public override int GetHashCode()
        {
            // Every call is reported through AppError.Assert before the base hash is returned.
            AppError.Assert("GetHashCode is called");
            return base.GetHashCode();
        }

        public override bool Equals(Object obj) 
        { 
            PreviewControl pc = obj as PreviewControl; 
            // Two tiles are equal when their youtubeURI values match, ignoring case.
            return pc != null && (String.Compare(youtubeFields.youtubeURI,pc.YouTubeURIValue, true)==0); 
        }
        public override void Refresh()
        {
            base.Refresh();
            // The shaded background marks a selected tile in preview mode only; download-mode
            // tiles always use the window colour.
            Color backgroundcolor = IsVideoSelected && (IsModeVideoPreview == true) ? SystemColors.ControlLight : SystemColors.Window;
            ctrl_checkBox.Checked = IsVideoSelected;
            // The close label and caption take the same colour, so they blend into the tile.
            ctrl_PreviewClose.BackColor = textBoxCaption.BackColor = this.BackColor = backgroundcolor;

            // A finished download turns the statistics link into "Play video" in place of the
            // progress bar.
            if (IsDownloadComplete)
            {
                ctrl_PreviewProgressBar.Visible = false;
                ctrl_statistics.Text = "Play video";
                FontStyle fs = ctrl_statistics.Font.Style;
                fs |= FontStyle.Underline;
                // A new Font is made only when underline is missing, so repeated Refresh calls do
                // not create a Font each time.
                if (fs != ctrl_statistics.Font.Style)
                    ctrl_statistics.Font = new Font(ctrl_statistics.Font, fs);
                ctrl_statistics.Visible = true;


            }
        }

        private void ctrl_statistics_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Clicks before the download finishes do nothing.
            if (!IsDownloadComplete)
                return;
            // download state finished then 
            if (String.IsNullOrEmpty(this.PhysicalFileLocation) || youtubeFields.fError)
            {
                MessageBox.Show("Error loading the file", Properties.Resources.ApplicationErrorTitle);
            }
            else
            {
                // The file is opened through the shell with its default program. Disposing the
                // Process object releases only this handle, and the started program keeps running.
                using (Process myProcess = new Process())
                {
                    myProcess.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
                    myProcess.StartInfo.UseShellExecute = true;
                    myProcess.StartInfo.FileName = this.PhysicalFileLocation;
                    myProcess.Start();

                    Thread.SpinWait(500);
                }
            }
        }

        private void PreviewControl_Load(object sender, EventArgs e)
        {
            // Preview mode shows the selection box and statistics, while download mode shows the
            // progress bar in their place.
            ctrl_checkBox.Visible = IsModeVideoPreview;
            ctrl_statistics.Visible = IsModeVideoPreview;
            ctrl_PreviewProgressBar.Visible = !IsModeVideoPreview;
            ctrl_PreviewClose.Text = IsModeVideoPreview ? "»" : "x";
            if (IsModeVideoPreview)
            {
                // A zero-length link area means the statistics text in preview mode has no
                // clickable part.
                ctrl_statistics.LinkArea = new LinkArea(0, 0);
            }
            Refresh();
        }

        private void ctrl_PreviewClose_Click(object sender, EventArgs e)
        {
            if (IsModeVideoPreview)
            {
                if (RaiseEventMoreInfoVideo != null)
                {
                    // In preview mode the close label itself is passed as sender, unlike the other
                    // events, which pass the tile.
                    RaiseEventMoreInfoVideo(this.ctrl_PreviewClose, new MoreInfoEventArgs(YouTubeURIValue));
                }
            }
            else
            {
                if (RaiseEventRemoveVideo != null)
                    RaiseEventRemoveVideo(this, new MoreInfoEventArgs(YouTubeURIValue));
            }

        }

        /// <summary>
        /// Set by LoadPreviewInfo after a synchronous load, or by LoadCompleted after an
        /// asynchronous one; until then, Paint draws nothing extra.
        /// </summary>
        bool _pictureLoadCompleted = false;
        private void pictureBox_LoadCompleted(object sender, AsyncCompletedEventArgs e)
        {
            _pictureLoadCompleted = true;
        }

        private void pictureBox_Paint(object sender, PaintEventArgs e)
        {
            if (!_pictureLoadCompleted)
                return;
            // compose the size of the image in the view
            Size image_size = new Size(pictureBox.Image.Width > pictureBox.Width ? pictureBox.Width : pictureBox.Image.Width, pictureBox.Image.Height > pictureBox.Height ? pictureBox.Height : pictureBox.Image.Height);
            // create a Rectangle at the position of the PictureBox.
            Rectangle rect = new Rectangle(new Point(pictureBox.Left, pictureBox.Top), image_size);
            Debug.WriteLine(String.Format("rect = {0},{1},{2},{3}",rect.Top, rect.Left, rect.Right, rect.Bottom));

            // The frame is drawn on the tile's own surface around the box, while the shadow below
            // uses the PictureBox's paint surface.
            Graphics graphics = this.CreateGraphics();
            Pen pen = new Pen(Color.Red);
            pen.Width = 1.0F;
            pen.LineJoin = System.Drawing.Drawing2D.LineJoin.MiterClipped;
            // draw the shadow
            Rectangle r = new Rectangle(new Point(0, 0), image_size);
            int i = 0, j = 0;
            // The shadow draws one column to the right and one row below the image per colour, six
            // each. j grows for the first two steps and then stays at 2, so the later lines stop 2
            // pixels further along.
            for (; i < colors.Length; ++i)
            {
                pen.Color = colors[i];
                e.Graphics.DrawLine(pen, r.Right + i, r.Top + 2, r.Right + i, r.Bottom + j);
                e.Graphics.DrawLine(pen, r.Left + 2, r.Bottom + i, r.Right + j, r.Bottom + i);
                if (i < 2)
                {
                    j++;
                }
            }
            int j2 = 3;
            Color backgroundColor = IsVideoSelected && (IsModeVideoPreview == true) ? SystemColors.ControlLight : SystemColors.Window;
            // The frame takes the last three entries before the two trailing Color.Empty entries
            // (colors.Length - 2 - 3 = 1 for six colours), and each ring first clears its band
            // with the background colour.
            for (i = 0, j = colors.Length - 2 - j2; i < j2; ++i, ++j)
            {
                pen.Color = backgroundColor;
                // The background lines run past the image to pictureBox.Right and
                // pictureBox.Bottom, while the coloured lines stop at the image edge.
                graphics.DrawLine(pen, rect.Left - i - 1, rect.Top - i - 1, rect.Left + pictureBox.Right, rect.Top - i - 1);
                graphics.DrawLine(pen, rect.Left - i - 1, rect.Top - i - 1, rect.Left - i - 1, rect.Top + pictureBox.Bottom);

                AppError.Assert(j < colors.Length, "Overflow if col is greater than colors");
                pen.Color = colors[j];
                // With the box at (25,20) and a 141x97 image, ring 0 draws its top edge at y=19
                // from x=24 to x=165 in colors[1], and ring 2 draws its top edge at y=17 in
                // colors[3].
                graphics.DrawLine(pen, rect.Left - i - 1, rect.Top - i - 1, rect.Right - 1, rect.Top - i - 1);
                graphics.DrawLine(pen, rect.Left - i - 1, rect.Top - i - 1, rect.Left - i - 1, rect.Bottom - 1);
            }

            // The pen and the graphics object made by CreateGraphics are both created in this
            // method, so it disposes them.
            pen.Dispose();
            graphics.Dispose();
        }
        #endregion
    }
}
