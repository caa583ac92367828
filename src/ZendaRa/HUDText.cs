/*
 * Keeps floating-text entries for a blood bar. Add records the text, offset, lifetime and size.
 * Each Update ages every entry by the frame time, raises it by one unit per second, and then drops
 * those whose time is spent.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ZendaRa
{
    /// <summary>
    /// Floating numbers over a blood bar: each rises from its offset and is kept for its duration.
    /// </summary>
    public class HUDText : MonoBehaviour
    {
        private const float RISE_SPEED = 1f;

        public class Entry
        {
            public string text;
            public Vector2 offset;
            public float timeLeft;
            public bool big;
        }

        public List<Entry> entries = new List<Entry>();

        public void Add(string text, float offsetX, float offsetY, float duration, bool big)
        {
            entries.Add(new Entry { text = text, offset = new Vector2(offsetX, offsetY), timeLeft = duration, big = big });
        }

        void Update()
        {
            foreach (var entry in entries)
            {
                entry.timeLeft -= TimeManager.FrameTime;
                entry.offset.y += RISE_SPEED * TimeManager.FrameTime;
            }
            // Removing after the loop keeps the list unchanged during enumeration. For example, a
            // duration of 0.5 with 0.2-second frames lasts three updates and rises 0.6 in total.
            entries.RemoveAll(entry => entry.timeLeft <= 0);
        }
    }
}
