/*
 * Popup holding a title label and a list of objects. Awake, Set_BuyInapp and Set_GetItem have
 * empty bodies, so showing and hiding come from UI_Popup_Base.
 */
using COMMON;
using System.Collections.Generic;
using UnityEngine;

public class UI_Popup_BuyInapp : UI_Popup_Base
{
    public UILabel m_Title;
    public List<GameObject> m_InappList = new List<GameObject>();

    private void OnDestroy()
    {
        m_InappList.Clear();
        m_InappList = null;
        m_Title = null;
    }

    private void Awake()
    {
    }

    public void Set_BuyInapp(eInappState _inappIndex)
    {
    }

    public void Set_GetItem(eInappState _inappIndex)
    {
    }
}
