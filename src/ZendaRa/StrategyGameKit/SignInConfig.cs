/*
 * Serializable list of sign-in entries, with no lookup index and no Init.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    [System.Serializable]
    public class SignInConfig 
    {
        public List<SignInData> signInList;
    }
}
