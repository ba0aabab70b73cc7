namespace ETModel
{
    /// <summary>
    /// The entity that holds the player's components.
    /// </summary>
    public class Player : Entity
    {
        public long Id { get; set; }
    }

    public static class PlayerFactory
    {
        /// <summary>
        /// The player is held by the scene, so closing the game disposes its components too.
        /// </summary>
        public static Player Create(long id)
        {
            Player player = Game.Scene.AddComponent<Player>();
            player.Id = id;
            return player;
        }
    }
}
