using System.Collections.Generic;
using LitJson;
using UnityEngine;

namespace ZendaRa
{
    /// <summary>
    /// 多语言文本, 读 Resources/Localization/Text.json (key -> 文本); 没有的 key 返回 key 本身
    /// </summary>
    public static class LTLocalization
    {
        private static Dictionary<string, string> texts;

        public static string GetText(string key)
        {
            if (texts == null)
            {
                texts = JsonMapper.ToObject<Dictionary<string, string>>(Resources.Load<TextAsset>("Localization/Text").text);
            }
            string text;
            return texts.TryGetValue(key, out text) ? text : key;
        }
    }
}
