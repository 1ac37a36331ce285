using UnityEngine;

/// <summary>
/// Trigger at the bottom of the board; any collider entering it ends the game unless it is already
/// over.
/// </summary>
public class Block_Die : MonoBehaviour
{
    InGame_Manager m_InGame_Manager;
    BallController m_BallController;

    void OnDestroy()
    {
        m_InGame_Manager = null;
        m_BallController = null;

        // NOTE : 이 오브젝트의 스크립트 멤버 중 레퍼런스 타입의 변수가 있다면
        // 이곳에 null 처리해주세요.
    }

    // Use this for initialization
    void Start()
    {
        m_InGame_Manager = InGame_Manager.Shared;
        m_BallController = BallController.Shared;
    }

    /// <summary>
    /// Shared instances may not exist yet in Start, so they are fetched again here.
    /// </summary>
    void OnTriggerEnter2D(Collider2D _target)
    {
        if (m_InGame_Manager == null)
        {
            m_InGame_Manager = InGame_Manager.Shared;
        }

        if (m_BallController == null)
        {
            m_BallController = BallController.Shared;
        }

        if (m_InGame_Manager.m_isGameOver == true)
        {
            return;
        }
        
        m_BallController.Set_BlockDie_GameOver();
    }
}
