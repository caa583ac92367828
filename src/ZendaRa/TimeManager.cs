using UnityEngine;

namespace ZendaRa
{
    /// <summary>
    /// Game time: the scale that the game sets, and a pause that stops it.
    /// </summary>
    public class TimeManager
    {
        public static TimeManager Instance = new TimeManager();

        /// <summary>
        /// 当前帧的游戏时间
        /// </summary>
        public static float FrameTime
        {
            get { return Time.deltaTime; }
        }

        private float timeScale = 1;

        public void SetTimeScale(float scale)
        {
            timeScale = scale;
            Time.timeScale = scale;
        }

        public void Pause(bool pause)
        {
            Time.timeScale = 0;
        }

        public void UnPause(bool pause)
        {
            Time.timeScale = timeScale;
        }
    }
}
