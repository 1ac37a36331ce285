/*
 * Registers itself as the shared instance on Awake, tells the Android button manager that the
 * device shop scene is active, and offers two methods that switch to the shop or gem shop scene
 * through UI_SceneChange.
 */
using UnityEngine;

public class Shop_Device_Manager : MonoBehaviour
{
    static Shop_Device_Manager m_Instance = null;
    public static Shop_Device_Manager Shared
    {
        get
        {
            return m_Instance;
        }
    }

    void OnDestroy()
    {
        m_Instance = null;
    }

    // Use this for initialization
    void Awake()
    {
        m_Instance = this;

        AndroidButton_Manager.GetInstance().SetSceneState(COMMON.eSceneType.eShop_Device);
    }

    public void Scene_Shop()
    {
        UI_SceneChange.Shared.Set_SceneChange(COMMON.eSceneType.eShop);
    }

    public void Scene_Shop_Gem()
    {
        UI_SceneChange.Shared.Set_SceneChange(COMMON.eSceneType.eShop_Gem);
    }
}
