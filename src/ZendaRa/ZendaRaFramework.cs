using System;
using System.Collections.Generic;
using UnityEngine;

namespace ZendaRa
{
    public enum LoadEvenetType
    {
        SUCCESS,
        NETWORK_TIMEOUT,
    }

    /// <summary>
    /// The root of the game's managers, kept across scenes. It loads and initialises the data assets
    /// on creation and reports SUCCESS to loadEvent on the next frame, so the caller sets loadEvent
    /// after Create returns.
    /// </summary>
    public class ZendaRaFramework : MonoBehaviour
    {
        /// <summary>
        /// Resources paths of the data assets
        /// </summary>
        public List<string> dataPaths;

        public Action<LoadEvenetType> loadEvent;

        public static ZendaRaFramework Create(string path)
        {
            GameObject go = (GameObject)Instantiate(Resources.Load(path));
            DontDestroyOnLoad(go);
            return go.GetComponent<ZendaRaFramework>();
        }

        private void Awake()
        {
            for (int i = 0; i < dataPaths.Count; i++)
            {
                Resources.Load<XJScriptableObject>(dataPaths[i]).Init();
            }
        }

        private void Start()
        {
            if (loadEvent != null)
            {
                loadEvent(LoadEvenetType.SUCCESS);
            }
        }
    }
}
