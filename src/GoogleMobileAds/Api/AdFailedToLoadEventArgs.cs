using UnityEngine;
using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Ad failed to load event arguments.
    /// </summary>
    public class AdFailedToLoadEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="AdFailedToLoadEventArgs"/> class.
        /// </summary>
        public AdFailedToLoadEventArgs()
        {
        }

        /// <summary>
        /// Gets or sets the event message.
        /// </summary>
        public string Message { get; set; }
    }
}
