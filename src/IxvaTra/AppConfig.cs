/*
 * Settings object whose Ads flag decides whether AdsHandler starts and closes ads.
 */
namespace IxvaTra
{
    public class AppConfig
    {
        public bool Ads;
    }
}
