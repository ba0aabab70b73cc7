/*
 * Shared constants: layer names for blocks, the player and the control line, plus the player's id.
 */
namespace ETModel
{
    class AppConst
    {
        #region Human
        public const string Layer_Block = "Block";
        public const string Layer_Player = "Player";
        public const string Layer_ControlLine = "ControlLine";
        public const long Player_Id = 1001;
        #endregion
    }
}
