/*
 * Opens the activity screen by looking up "AcitivityView" by name.
 */
using ZendaRa;
using UnityEngine;
using UnityEngine.UI;

public class AcitivityContext : BaseContext
{
    public AcitivityContext() : base(Singleton<UIManager>.Instance.GetUIType("AcitivityView"))
    {
    }
}
