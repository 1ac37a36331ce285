/*
 * Turns the Android back key into navigation. Popups register themselves on a stack, and each
 * Escape press in Update closes the newest one. When the stack is empty, the press acts on the
 * current scene instead: on the title it shows or confirms the exit popup, in the shops it goes
 * back one level, and in game it toggles the pause popup. SetSceneState clears the stack, so
 * popups from an earlier scene are never popped. When the app is sent to the background during
 * play, the pause popup is shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using COMMON;

public class AndroidButton_Manager : MonoBehaviour
{

    /// <summary>
    /// Scene의 상태
    /// </summary>
    eSceneType m_SceneState;
    /// <summary>
    /// Holds popup GameObjects, newest on top.
    /// </summary>
    Stack m_State = new Stack();

    GameObject m_CurrentObject;
    /// <summary>
    /// While this is true, Update ignores Escape entirely.
    /// </summary>
    bool m_isClose = false;
    private static AndroidButton_Manager instance = null;

    bool m_isTnkClose = true;

    AdsManager m_AdsManager;

    // Singleton
    public static AndroidButton_Manager GetInstance()
    {
        // Awake normally fills instance. If it is still empty, the scene is searched, and if
        // nothing is found the error is logged and null is returned.
        if (!instance)
        {
            instance = (AndroidButton_Manager)FindObjectOfType(typeof(AndroidButton_Manager));

            if (!instance)
            {
                Debug.LogError("Singleton Error");
            }
        }
        return instance;
    }

    // Unity 리소스 관리
    void OnDestroy()
    {
        m_State.Clear();
        m_State = null;
        m_CurrentObject = null;
        m_AdsManager = null;
        instance = null;
    }

    void Awake()
    {
        instance = this;
        // The object survives scene loads, so its state stays the same across scenes unless
        // SetSceneState is called.
        DontDestroyOnLoad(transform.gameObject);
    }

    /// <summary>
    /// Snene 상태 리셋함수
    /// </summary>
    public void Init()
    {
        SetSceneState(eSceneType.eTitle);
    }

    /// <summary>
    /// Set함수
    /// Scene이 바뀔때 호출하며 
    /// 스택을 초기화한다.
    /// </summary>
    /// <param name="_sceneState"></param>
    public void SetSceneState(eSceneType _sceneState)
    {
        m_State.Clear();
        m_SceneState = _sceneState;
    }

    // Update is called once per frame
    void Update()
    {

        //Android Back Button 이벤트
        if (Input.GetKeyDown(KeyCode.Escape) && !m_isClose)
        {
            // If the title reports its exit popup as shown, Escape exits at once without looking
            // at the stack.
            if (m_SceneState == eSceneType.eTitle &&
                Title_Manager.Shared.Get_IsShowExitPopup())
            {
                Title_Manager.Shared.App_Exit();
            }
            else
            {
                PopState();
            }
        }
    }

    public void PushState(GameObject _object)
    {
        // Called when a popup opens. It must be paired with ClosePopState or a back press so the
        // stack matches the popups that are open.
        m_State.Push(_object);
    }

    public void ClosePopState()
    {
        // This must follow a PushState, because Stack.Pop throws InvalidOperationException when
        // the stack is empty.
        m_State.Pop();
    }

    /// <summary>
    /// Android 기기 전용 Back Button 처리 함수
    /// </summary>
    public void PopState()
    {
        //팝업이 사라지고 있는 도중 돌입 막기
        if (Common.Shared.m_isPopupAni)
        {
            // The press is dropped, not queued.
            return;
        }

        if (m_State.Count > 0)
        {
            // The entry is removed even if the popup is already hidden or destroyed, so such a
            // press closes nothing.
            m_CurrentObject = (GameObject)m_State.Pop();

            if (m_CurrentObject != null && m_CurrentObject.activeSelf)
                m_CurrentObject.SendMessage("Pop_Hide_Popup");
        }
        else
        { 
            if (m_SceneState == eSceneType.eTitle)
            {
                // First Escape shows the exit popup, and a second Escape while its parent is
                // active exits the app.
                if(Title_Manager.Shared.m_ExitPopup.transform.parent.gameObject.activeSelf)
                {
                    Title_Manager.Shared.App_Exit();
                }
                else
                {
                    Title_Manager.Shared.Show_ExitPopup();
                }
            }
            else if (m_SceneState == eSceneType.eShop)
            {
                UI_SceneChange.Shared.Set_SceneChange(eSceneType.eTitle);
            }
            else if (m_SceneState == eSceneType.eShop_Ball ||
                    m_SceneState == eSceneType.eShop_Device ||
                    m_SceneState == eSceneType.eShop_UpGrade ||
                    m_SceneState == eSceneType.eShop_Item ||
                    m_SceneState == eSceneType.eShop_Gem)
            {
                UI_SceneChange.Shared.Set_SceneChange(eSceneType.eShop);
            }
            else if (m_SceneState == eSceneType.eInGame)
            {
                InGame_Manager m_Manager = InGame_Manager.Shared;

                if (!m_Manager.m_isGameOver)
                {
                    // GamePause 팝업이 이미 체크된 상황이라면 그 창을 닫아주는 역할
                    if (!m_Manager.m_InGamePause_Popup.activeSelf)
                    {
                        // 게임 도중 BACK 버튼을 누르면 호출
                        // GamePause 팝업이 뜬다.
                        m_Manager.Show_PausePopup();
                    }
                    else
                    {
                        m_Manager.PausePopup_Continue();
                    }
                }
                else
                {
                    // During the result animation Escape does nothing.
                    if (m_Manager.m_isResultAniEnd)
                    {
                        UI_SceneChange.Shared.Set_SceneChange(eSceneType.eTitle);
                    }
                }
            }
        }
    }

    public int Get_StateCount()
    {
        return m_State.Count;
    }

    public eSceneType GetSceneState()
    {
        return m_SceneState;
    }

    /// <summary>
    /// AOS에서 중요버튼(Back, Home)을 누를때 호출하기 때문에
    /// 가끔씩 배너가 사라지는 버그가 생길 수 있다.
    /// ( != 재시작, 일시정지 ) 
    /// </summary>
    /// <param name="pauseStatus"></param>
    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            // Pauses only in game, when no video ad is playing and no result screen exists.
            if (m_SceneState == eSceneType.eInGame &&
                !AdsManager.GetInstance().m_isPlaying_Video &&
                GameObject.Find("InGame_Result") == null)
            {
                GameObject m_Object = GameObject.Find("InGame_Manager");

                if (m_Object != null)
                    m_Object.SendMessage("Show_PausePopup");
            }
        }
        else
        {

        }
    }
}
