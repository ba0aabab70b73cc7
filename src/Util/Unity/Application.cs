namespace Util.Unity
{
    public static class Application
    {
        /// <summary>
        /// A URL prefix for files in StreamingAssets, ending in '/'. Where the path is already a URL
        /// (Android's jar:file://), it is kept.
        /// </summary>
        public static string StreamingAssetsFilePath()
        {
            string path = UnityEngine.Application.streamingAssetsPath;

            return (path.Contains("://") ? path : "file://" + path) + "/";
        }
    }
}
