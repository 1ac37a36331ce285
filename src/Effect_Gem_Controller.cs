/*
 * Holds the sprites and UI anchors that the flying icons read, and hands each gem, ball or item
 * pickup to the next Effect_Gem in m_GemList, cycling through the list. The static instance is set
 * in Awake and cleared in OnDestroy.
 */
using UnityEngine;
using System.Collections.Generic;

public class Effect_Gem_Controller : MonoBehaviour
{
    [SerializeField] private static Effect_Gem_Controller m_Instance = null;
    public static Effect_Gem_Controller Shared { get { return m_Instance; } }
    public List<Sprite> m_GemSpriteList = new List<Sprite>();
    public List<Sprite> m_BananaSpriteList = new List<Sprite>();
    public List<Sprite> m_BombSpriteList = new List<Sprite>();

    public List<Effect_Gem> m_GemList = new List<Effect_Gem>();
    public Transform UI_GemPos, UI_BallPos, UI_ItemPos;

    private int m_index;
    private InGame_Manager m_InGame_Manager;

    private void OnDestroy()
    {
        m_GemSpriteList.Clear();
        m_GemSpriteList = null;
        m_BananaSpriteList.Clear();
        m_BananaSpriteList = null;
        m_BombSpriteList.Clear();
        m_BombSpriteList = null;
        m_GemList.Clear();
        m_GemList = null;
        UI_GemPos = null;
        UI_BallPos = null;
        UI_ItemPos = null;
        m_InGame_Manager = null;
        m_Instance = null;
    }

    private void Awake()
    {
        m_InGame_Manager = InGame_Manager.Shared;
        m_Instance = this;
    }

    /// <summary>
    /// The pooled icon is chosen by position in the list only, not by whether it is still flying.
    /// m_GemList must not be empty, or indexing throws. Gem requests are not blocked after game
    /// over, unlike balls and items.
    /// </summary>
    public void Set_GetGem (int _gem, Vector3 _targetPos)
    {
        m_GemList[m_index].Set_Gem(_gem, _targetPos);
        m_index++;
        if (m_index >= m_GemList.Count)
        {
            m_index = 0;
        }
    }

    public void Set_GetBall(int _ball, Vector3 _targetPos)
    {
        // Fetched again if the reference taken in Awake was null.
        if (m_InGame_Manager == null)
        {
            m_InGame_Manager = InGame_Manager.Shared;
        }

        if (m_InGame_Manager.m_isGameOver) { return; }

        m_GemList[m_index].Set_Ball(_ball, _targetPos);
        m_index++;
        if (m_index >= m_GemList.Count)
        {
            m_index = 0;
        }
    }

    public void Set_GetItem(COMMON.eBlockDetailType _blockDetailType, Vector3 _targetPos)
    {
        if (m_InGame_Manager == null)
        {
            m_InGame_Manager = InGame_Manager.Shared;
        }

        if (m_InGame_Manager.m_isGameOver) { return; }

        m_GemList[m_index].Set_Item(_blockDetailType, _targetPos);
        m_index++;
        if (m_index >= m_GemList.Count)
        {
            m_index = 0;
        }
    }
}
