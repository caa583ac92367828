/*
 * Plays background music and one-shot sound effects; each enum value indexes its clip array by
 * position. The music and sound switches are kept in PlayerPrefs. Turning music off stops the
 * music source, and turning it on plays it again. Sound effects check their switch on every
 * PlayTone. The global alias makes ToneType mean this enum in every file, including those that
 * also import the kit namespace with its own ToneType.
 */
global using ToneType = ZendaRa.ToneType;
using UnityEngine;

namespace ZendaRa
{
    // 背景音乐
    public enum MusicType
    {
        fightbg,
    }

    // 音效 (StrategyGameKit 里的 ToneType 是色调; 上面的全局别名让同时引用两个命名空间的文件用这个)
    public enum ToneType
    {
        UI_Click,
        shengli,
    }

    /// <summary>
    /// 音乐和音效. 开关存在 PlayerPrefs 里; 关音乐停止当前音乐, 开音乐重新播放它; 音效只在开着时播放
    /// </summary>
    public class AudioManager : MonoBehaviour
    {
        public static AudioManager Instance;

        public AudioSource musicSource;
        public AudioSource toneSource;
        // 按枚举顺序
        public AudioClip[] musicClips;
        public AudioClip[] toneClips;

        private void Awake()
        {
            Instance = this;
        }

        public bool MusicStatus
        {
            // A missing key counts as 1, so both switches start on.
            get { return PlayerPrefs.GetInt("MusicStatus", 1) == 1; }
            set
            {
                PlayerPrefs.SetInt("MusicStatus", value ? 1 : 0);
                if (value)
                {
                    musicSource.Play();
                }
                else
                {
                    musicSource.Stop();
                }
            }
        }

        public bool SoundStatus
        {
            get { return PlayerPrefs.GetInt("SoundStatus", 1) == 1; }
            set { PlayerPrefs.SetInt("SoundStatus", value ? 1 : 0); }
        }

        public void PlayMusic(MusicType type)
        {
            // The clip is set even while music is off, so turning MusicStatus on later plays it.
            musicSource.clip = musicClips[(int)type];
            if (MusicStatus)
            {
                musicSource.Play();
            }
        }

        public void StopMusic()
        {
            musicSource.Stop();
        }

        public void PlayTone(ToneType type)
        {
            if (SoundStatus)
            {
                // PlayOneShot lets effects overlap on the one source without replacing its clip.
                toneSource.PlayOneShot(toneClips[(int)type]);
            }
        }
    }
}
