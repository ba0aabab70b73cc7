/*
 * Lists three modes the game tells apart; no behavior is attached here.
 */
namespace ETModel
{
    public enum GameMode
    {
        Normal,
        Challenge,
        Mission
    }
}
