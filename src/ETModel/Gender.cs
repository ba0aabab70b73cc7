/*
 * A two-valued enumeration with no behavior of its own.
 */
namespace ETModel
{
    public enum Gender
    {
        Male,
        Female
    }
}
