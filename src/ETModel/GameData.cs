/*
 * Holds static, process-wide game state that the lobby writes on mode and level selection: the
 * selected mode, level, several counters, a running flag and a duration.
 */
namespace ETModel
{
    public static class GameData
    {
        public static GameMode Mode {get;set;}
        public static int Level {get;set;}
        public static int DeadNum {get;set;}
        public static int RebornedNum {get;set;}
        public static int RebornNumWithGold {get;set;}
        /// <summary>
        /// Yields 1 when the loaded AppConfig has Ads set and int.MaxValue otherwise; it reads
        /// Main.Get().Config, so it only works once Main has loaded that config.
        /// </summary>
        public static int Max {get {return Main.Get().Config.Ads ? 1 : int.MaxValue;}}

        public static bool IsRunning {get;set;}
        public static float Duration {get;set;}
    }
}
