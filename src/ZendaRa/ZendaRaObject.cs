using System;
using System.IO;
using UnityEngine;

namespace ZendaRa
{
    /// <summary>
    /// Base of the profile and of the rows that ads can buy. Initialize(key) ties the object to a
    /// save file under persistentDataPath: a fresh save is written where none exists, and read where
    /// one does.
    /// </summary>
    [Serializable]
    public abstract class ZendaRaObject
    {
        public ZendaRaObjectType objectType;
        /// <summary>
        /// 需要观看广告次数
        /// </summary>
        public int adsNeed;
        /// <summary>
        /// true: 广告次数记在自己身上; false: 使用公共广告次数
        /// </summary>
        public bool privateAds;
        [SerializeField] protected int adsFinished;
        [NonSerialized] public string protobufFilePath;

        public int AdsFinished
        {
            get { return adsFinished; }
            set
            {
                adsFinished = value;
                WriteToProtobuf();
            }
        }

        public virtual void Init()
        {
        }

        public void Initialize(string key)
        {
            protobufFilePath = Path.Combine(Application.persistentDataPath, key);
            if (File.Exists(protobufFilePath))
            {
                ReadFromProtobuf();
            }
            else
            {
                WriteToProtobuf();
            }
        }

        public virtual void ReadFromProtobuf()
        {
        }

        public virtual void WriteToProtobuf()
        {
        }
    }
}
