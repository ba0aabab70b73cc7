/*
 * Plays one music track at a time, and short one-off sounds, by cloning template objects found
 * under the "Audio/" path in the scene. PlayAudio waits on a named timer, then stops and destroys
 * the previous track before starting the clone it keeps in CurrentAudio.
 */
using UnityEngine;
using Util.Unity;

namespace ETModel
{
    public static class AudioManager
    {
        #region id
        public const string BGM_InGame = "BGM_InGame";
        public const string BGM_Title = "BGM_Title";
        public const string SE_Button = "SE_Button";
        public const string SE_Bound = "SE_Bound";
        public const string SE_Gameover = "SE_Gameover";
        #endregion

        #region field
        /// <summary>
        /// The clone of the current track, or null when none plays; only PlayAudio assigns a clone
        /// here.
        /// </summary>
        private static GameObject CurrentAudio;
        #endregion
        /// <summary>
        /// Playback starts after delay seconds.
        /// </summary>
        public static void PlayAudio(string name, float delay = 0f)
        {
            // Every call uses this same timer id, and the callback removes that entry once
            // playback has started.
            var timerId = "TimerId_AudioManager_PlayAudio";
            UnityTimerManager.Get(timerId).Wait(delay, ()=> {
                StopAudio();

                CurrentAudio = UnityEngine.Object.Instantiate(GameObject.Find("Audio/" + name).gameObject);
                CurrentAudio.GetComponent<AudioSource>().Play();

                UnityTimerManager.Remove(timerId);                
            });            
        }

        public static void StopAudio()
        {
            if (CurrentAudio != null)
            {
                AudioSource audioSource = CurrentAudio.GetComponent<AudioSource>();
                if (audioSource != null)
                {
                    // Stopping and disabling first silences the track at once, since Destroy only
                    // takes effect later in the frame.
                    audioSource.Stop();
                    audioSource.enabled = false;
                }

                UnityEngine.Object.Destroy(CurrentAudio);
                CurrentAudio = null;
            }            
        }

        public static void PlaySound(string name)
        {
            var go = UnityEngine.Object.Instantiate(GameObject.Find("Audio/" + name).gameObject);
            go.GetComponent<AudioSource>().Play();
            // The clone is destroyed after three seconds, so longer clips are cut off at that
            // point.
            UnityEngine.Object.Destroy(go, 3f);
        }
    }
}
