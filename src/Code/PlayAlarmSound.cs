/*
 * Starts and stops alarm playback through MediaPlay, choosing between a built-in sound and a file
 * from disk.
 */
using System.Windows;
using Cute_Timer.Properties;


namespace Cute_Timer.Code
{
    public class PlayAlarmSound
    {
        private bool AlarmMusicIsPlaying;

        public void SoundAlarmPlay(bool AlarmSoundFromHardDrive, string AlarmSoundFile)
        {
            if (!AlarmSoundFromHardDrive)
            {
                MediaPlay.SoundPlay(AlarmSoundFile);
                return;
            }
            // Only disk playback is guarded: a repeated call while that music is flagged as
            // playing does nothing, whereas the built-in sound starts again on every call.
            if (AlarmMusicIsPlaying)
            {
                return;
            }
            AlarmMusicIsPlaying = true;
            MediaPlay.SoundPlayFromHardDrive(AlarmSoundFile);//Media[背景音]播放器4：电脑上的音乐。
        }

        public void SoundAlarmStop(bool AlarmSoundFromHardDrive)
        {
            AlarmMusicIsPlaying = false;//播放完成
            if (!AlarmSoundFromHardDrive)
            {
                MediaPlay.StopSound();
                return;
            }
            MediaPlay.StopSoundFromHardDrive();//Media[背景音]播放器4：电脑上的音乐。
        }
    }
}
