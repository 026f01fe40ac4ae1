using System;

namespace MimeZo.Models
{
    /// <summary>A platform service: downloads the app's update and reports its progress.</summary>
    public interface IDownloader
    {
        event EventHandler<DownloadEventArgs> OnFileDownloaded;
        event EventHandler<ProgressEventArgs> OnProgressValueChanged;
    }

    public class DownloadEventArgs : EventArgs
    {
        public bool FileSaved { get; set; }
    }

    public class ProgressEventArgs : EventArgs
    {
        /// <summary>The part downloaded, from 0 to 1.</summary>
        public double ProgressP { get; set; }
    }
}
