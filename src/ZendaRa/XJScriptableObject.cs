using UnityEngine;

namespace ZendaRa
{
    /// <summary>
    /// A data asset that the framework loads and initialises at start.
    /// </summary>
    public abstract class XJScriptableObject : ScriptableObject
    {
        public abstract void Init();
    }
}
