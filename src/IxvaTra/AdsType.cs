/*
 * Ad kinds the ad helpers report, used to route end events.
 */
namespace IxvaTra
{
    public enum AdsType
    {
        Unknow,
        Banner,
        Interstitial
    }
}
