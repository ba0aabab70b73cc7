/*
 * Banner placements; each name must match an AdPosition member to convert.
 */
namespace IxvaTra
{
    public enum BannerPosition
    {
        Bottom
    }
}
