/*
 * Runs the opening and closing transition between scenes by resizing a UIPanel rectangle with one
 * coroutine. On Awake the rectangle grows by m_Speed each tick until it reaches 20000 units.
 * Set_SceneChange records the target scene in Common, then restarts the coroutine in shrink mode.
 * Once the rectangle is down to 2, the coroutine loads the matching scene. Shared is set in Awake
 * and cleared in OnDestroy.
 */
using COMMON;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class UI_SceneChange : MonoBehaviour
{
    UIPanel m_Panel;
    UI2DSprite m_Sprite;

    bool _isOn;
    float m_Speed = 900f;
    float _color = 1f;

    eSceneType m_NextSceneType;

    private static UI_SceneChange m_Instance = null;

    public static UI_SceneChange Shared
    {
        get
        {
            return m_Instance;
        }
    }

    private void OnDestroy()
    {
        StopAllCoroutines();
        m_Panel = null;
        m_Sprite = null;
        m_Instance = null;
    }

    private void Awake()
    {
        m_Instance = this;
        m_Panel = GetComponent<UIPanel>();
        _isOn = false;
        StartCoroutine("SceneChangeLoop");
    }

    public void Set_SceneChange(eSceneType _sceneType)
    {
        // Stopping the running loop first means a call made during the opening growth reverses it
        // from the current size, rather than running two loops at once.
        StopCoroutine("SceneChangeLoop");
        _isOn = true;
        // The gem shop is never stored as the previous scene, so m_prevSceneType keeps the scene
        // visited before it.
        if (_sceneType != eSceneType.eShop_Gem)
        {
            Common.Shared.m_prevSceneType = _sceneType;
        }
        m_NextSceneType = _sceneType;
        COMMON.Common.Shared.m_CurSceneType = _sceneType;
        StartCoroutine("SceneChangeLoop");
    }

    IEnumerator SceneChangeLoop()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.01f);

            if (_isOn == false)
            {
                // Only the width is tested; the height changes by the same amounts. Starting at 2,
                // the widths run 902, 1802 … 19802, then 20702 on the 23rd tick. The 24th tick
                // clamps to 20000 and ends the loop.
                if (m_Panel.width < 20000)
                {
                    m_Panel.SetRect(0f, 0f, (m_Panel.width + m_Speed), (m_Panel.height + m_Speed));
                }
                else
                {
                    m_Panel.SetRect(0f, 0f, 20000f, 20000f);
                    break;
                }
            }
            else
            {
                if (m_Panel.width > 2)
                {
                    m_Panel.SetRect(0f, 0f, (m_Panel.width - m_Speed), (m_Panel.height - m_Speed));
                    // This tests the already-shrunk width minus one more step, so the panel snaps
                    // to 2 a step early. From 20000 the widths are 19100 … 1100; the 22nd tick
                    // reaches 200, which snaps to 2, and the 23rd tick loads the scene.
                    if (m_Panel.width - m_Speed <= 2)
                    {
                        m_Panel.SetRect(0f, 0f, 2f, 2f);
                    }
                }
                else
                {
                    // A scene type with no case here loads nothing, and the loop still ends.
                    switch (m_NextSceneType)
                    {
                        case eSceneType.eTitle:
                            {
                                SceneManager.LoadScene("Scene_Title");
                            }
                            break;
                        case eSceneType.eInGame:
                            {
                                SceneManager.LoadScene("Scene_InGame");
                            }
                            break;
                        case eSceneType.eShop:
                            {
                                SceneManager.LoadScene("Scene_Shop");
                            }
                            break;
                        case eSceneType.eShop_Ball:
                            {
                                SceneManager.LoadScene("Scene_Shop_Marble");
                            }
                            break;
                        case eSceneType.eShop_Device:
                            {
                                SceneManager.LoadScene("Scene_Shop_Device");
                            }
                            break;
                        case eSceneType.eShop_UpGrade:
                            {
                                SceneManager.LoadScene("Scene_Shop_UpGrade");
                            }
                            break;
                        case eSceneType.eShop_Item:
                            {
                                SceneManager.LoadScene("Scene_Shop_Item");
                            }
                            break;
                        case eSceneType.eShop_Gem:
                            {
                                SceneManager.LoadScene("Scene_Shop_Gem");
                            }
                            break;

                    }

                    break;
                }
            }
        }

      
    }
}
