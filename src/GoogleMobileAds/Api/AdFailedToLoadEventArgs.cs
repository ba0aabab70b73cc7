using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents event arguments for an AdFailedToLoad event.
    /// </summary>
    public class AdFailedToLoadEventArgs : EventArgs
    {
        /// <summary>
        /// A description of the error message that occurred.
        /// </summary>
        public string Message { get; set; }
    }
}
