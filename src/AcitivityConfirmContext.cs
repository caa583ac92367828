/*
 * Binds the activity confirmation screen to its view by looking up "AcitivityConfirmView" by name.
 */
using ZendaRa;
using UnityEngine;
using UnityEngine.UI;

public class AcitivityConfirmContext : BaseContext
{

    public AcitivityConfirmContext() : base(Singleton<UIManager>.Instance.GetUIType("AcitivityConfirmView"))
    {

    }
}
