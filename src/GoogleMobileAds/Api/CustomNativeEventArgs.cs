using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Api
{
	/// <summary>
	/// Represents event arguments for a CustomNativeTemplateAd.
	/// </summary>
	public class CustomNativeEventArgs : EventArgs
	{
		/// <summary>
		/// Gets or sets the native ad.
		/// </summary>
		/// <value>The native ad.</value>
		public CustomNativeTemplateAd nativeAd { get; set; }
	}
}
