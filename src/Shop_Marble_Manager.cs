/*
 * Keeps a static handle to the ball shop scene's instance, set in Awake and cleared in OnDestroy;
 * Awake also reports the scene to AndroidButton_Manager, and two methods switch to the shop or gem
 * shop scene.
 */
using UnityEngine;


public class Shop_Marble_Manager : MonoBehaviour
{
    private static Shop_Marble_Manager m_Instance = null;
    public static Shop_Marble_Manager Shared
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

    void Awake()
    {
        m_Instance = this;
        AndroidButton_Manager.GetInstance().SetSceneState(COMMON.eSceneType.eShop_Ball);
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
