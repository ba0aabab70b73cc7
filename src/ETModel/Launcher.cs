/*
 * Event handler that starts the app by adding the Main component to the scene.
 */
namespace ETModel
{
    public class Launcher : AEvent
    {
        public override void Run()
        {
            Game.Scene.AddComponent<Main>();
        }
    }
}
