namespace IxvaTra
{
    public enum AdsType
    {
        Unknow,
        Banner,
        Interstitiwis
    }
}
