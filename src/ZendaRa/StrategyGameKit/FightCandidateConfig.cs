/*
 * Keeps a list of fight candidate id strings in step with PlayerPrefs, stored under a single key
 * as a string array through PlayerPrefsX.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    [System.Serializable]
    public class FightCandidateConfig
    {
        [SerializeField]
        private List<string> fightCandidateList;

        private string pKey = "FightCandidateConfigKey";

        public List<string> FightCandidateList
        {
            get { return fightCandidateList; }
            // Only assigning the property writes to PlayerPrefs; adding to or removing from the
            // list returned by the getter is not saved.
            set
            {
                fightCandidateList = value;

                string[] arr = fightCandidateList.ToArray();
                PlayerPrefsX.SetStringArray(pKey, arr);
            }
        }

        public void Init()
        {
            // Stored ids are appended to whatever the serialized list already holds, and empty
            // entries are dropped; on first run the key is seeded with "100".
            if (PlayerPrefs.HasKey(pKey))
            {
                string[] arr = PlayerPrefsX.GetStringArray(pKey);
                for (int i = 0; i < arr.Length; i++)
                {
                    if (arr[i] != "")
                    {
                        fightCandidateList.Add(arr[i]);
                    }
                }
            }
            else
            {
                PlayerPrefsX.SetStringArray(pKey, new string[] { "100" });
                fightCandidateList.Add("100");
            }
        }
    }
}
