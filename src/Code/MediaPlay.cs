/*
 * Plays sounds through two static players shared by the whole app. SoundPlay builds a path under
 * the application's base directory and plays it with a SoundPlayer, while SoundPlayFromHardDrive
 * opens an absolute file path in a WPF MediaPlayer. Each player has its own stop method, which
 * halts it and clears its field.
 */
namespace Cute_Timer.Code
{
    using System;
    using System.IO;
    using System.Media;
    using System.Windows.Media;

    public class MediaPlay
    {
        private static SoundPlayer soundPlayer;
        private static MediaPlayer mPlayer;

        public MediaPlay()
        {
        }

        static MediaPlay()
        {
        }

        public static void SoundPlay(string SoundFile)
        {
            // The name is placed between two strings from ProtectedStrings.Get and appended
            // directly to the base directory; if the resulting file is missing, the call does
            // nothing.
            string path = AppDomain.CurrentDomain.BaseDirectory + ProtectedStrings.Get(16218) + SoundFile + ProtectedStrings.Get(16236);
            if (File.Exists(path))
            {
                soundPlayer = new SoundPlayer();
                soundPlayer.SoundLocation = path;
                soundPlayer.Play();
            }
        }

        public static void SoundPlayFromHardDrive(string soundFile)
        {
            if (File.Exists(soundFile))
            {
                // UriKind.Absolute makes a relative path throw here instead of resolving it.
                Uri uri = new Uri(soundFile, UriKind.Absolute);
                // The previous MediaPlayer is stopped first, so StopSoundFromHardDrive can always
                // stop what is playing.
                StopSoundFromHardDrive();
                mPlayer = new MediaPlayer();
                mPlayer.Open(uri);
                mPlayer.Play();
            }
        }

        public static void StopSound()
        {
            if (soundPlayer != null)
            {
                soundPlayer.Stop();
                soundPlayer = null;
            }
        }

        public static void StopSoundFromHardDrive()
        {
            if (mPlayer != null)
            {
                mPlayer.Stop();
                mPlayer = null;
            }
        }
    }
}
