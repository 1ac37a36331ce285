/*
 * Sets up the shop hub screen and sends its buttons to other scenes. On Start it asks PriceManager
 * five yes/no questions, one per category, and turns on the matching notice marker for each one
 * that answers true. It then tells AndroidButton_Manager that the current scene is the shop. Each
 * remaining public method hands one scene type to UI_SceneChange.Shared, which plays the closing
 * transition and then loads that scene.
 */
using COMMON;
using UnityEngine;

public class Shop_Manager : MonoBehaviour
{
    public GameObject m_MarbleMark;
    public GameObject m_DeviceMark;
    public GameObject m_UpGradeMark;
    public GameObject m_ItemMark;
    public GameObject m_GemMark;

    private void OnDestroy()
    {
        m_MarbleMark = null;
        m_DeviceMark = null;
        m_UpGradeMark = null;
        m_ItemMark = null;
        m_GemMark = null;
    }

    public void Start()
    {
        // Markers are only ever switched on here, so each one must start inactive in the scene for
        // a false answer to leave it hidden.
        if (PriceManager.Shared.Get_IsCheck_Ball_Price() == true)
        {
            m_MarbleMark.SetActive(true);
        }

        if (PriceManager.Shared.Get_IsCheck_Device_Price() == true)
        {
            m_DeviceMark.SetActive(true);
        }

        if (PriceManager.Shared.Get_IsCheck_UpGrade_Price() == true)
        {
            m_UpGradeMark.SetActive(true);
        }

        if (PriceManager.Shared.Get_IsCheck_Item_Price() == true)
        {
            m_ItemMark.SetActive(true);
        }

        if(PriceManager.Shared.Get_IsCheck_FreeGem() == true)
        {
            m_GemMark.SetActive(true);
        }
        AndroidButton_Manager.GetInstance().SetSceneState(eSceneType.eShop);
    }

    public void Back_Scene()
    {
        UI_SceneChange.Shared.Set_SceneChange(eSceneType.eTitle);
    }

    public void Scene_UpGrade()
    {
        UI_SceneChange.Shared.Set_SceneChange(eSceneType.eShop_UpGrade);
    }

    public void Scene_Shop_Gem()
    {
        UI_SceneChange.Shared.Set_SceneChange(eSceneType.eShop_Gem);
    }

    public void Scene_Shop_Marble()
    {
        UI_SceneChange.Shared.Set_SceneChange(eSceneType.eShop_Ball);
    }

    public void Scene_Shop_Device()
    {
        UI_SceneChange.Shared.Set_SceneChange(eSceneType.eShop_Device);
    }

    public void Scene_Shop_Item()
    {
        UI_SceneChange.Shared.Set_SceneChange(eSceneType.eShop_Item);
    }
}
