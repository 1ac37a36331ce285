/*
 * Moves the whole block wall upward and recycles its rows. Start fills four BlockList rows spaced
 * 0.45 apart. The Block_Up_Loop coroutine then raises this transform after each 0.01 s wait, and
 * each time the climb reaches 0.45 it moves the next row in a ring of ten to 0.45 below the last
 * recycled one, refills it and resets the climb. InGame_Manager's fever state, m_IsAllBlockClear
 * and m_MoveUp choose the speed and direction. Shared exposes the instance to BlockList, which
 * reads and lowers m_Block_Line_Y on every fill.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BlockList_Controller : MonoBehaviour
{
    public List<GameObject> m_BlockNormal = new List<GameObject>();
    /// <summary>
    /// Row objects used as a ring. The wrap at 10 and the wrap of the previous index to Count - 1
    /// agree only when this list holds exactly ten rows.
    /// </summary>
    public List<BlockList> m_BlockList = new List<BlockList>();

    public List<Sprite> m_BlockSprite_1_List = new List<Sprite>();

    public List<Sprite> m_BlockSprite_1_Left_L_List = new List<Sprite>();
    public List<Sprite> m_BlockSprite_2_Right_L_List = new List<Sprite>();
    public List<Sprite> m_BlockSprite_2x2_List = new List<Sprite>();
    public List<Sprite> m_BlockSprite_3x3_List = new List<Sprite>();
    
    public List<Sprite> m_SpecialBlockSprite_1x1_List = new List<Sprite>();
    public List<Sprite> m_SpecialBlockSprite_2x2_List = new List<Sprite>();
    public List<Sprite> m_SpecialBlockSprite_3x3_List = new List<Sprite>();
    public Sprite m_BallSprite = null;

    public List<Sprite> m_GemSprite_List = new List<Sprite>();

    public List<Sprite> m_Item_Banana_Sprite_List = new List<Sprite>();
    public List<Sprite> m_Item_Bomb_Sprite_List = new List<Sprite>();
    public List<Sprite> m_Item_Buff_Sprite_List = new List<Sprite>();
    public List<Sprite> m_Item_BlackHole_Sprite_List = new List<Sprite>();
    /// <summary>
    /// Effect prefabs; BlockList instantiates entry 4 for lightning links.
    /// </summary>
    public List<GameObject> m_Item_BlackHole_Object_List = new List<GameObject>();
    
    private static BlockList_Controller m_Instance = null;

    /// <summary>
    /// Next row to recycle; Start leaves it at 4.
    /// </summary>
    private int m_BlockList_Index = 0;
    private int m_BlockList_CreateCount = 1;
    private float m_ShakePower = 1.0f;
    private Transform m_Transform;
    /// <summary>
    /// Climb since the last recycle. Reaching 0.45, one row height, triggers a recycle, and the
    /// fever-ready descent drives it negative.
    /// </summary>
    private Vector3 m_MoveUp_Distance = Vector2.zero;
    /// <summary>
    /// Depth base shared with BlockList, which places each row's blocks just below it and lowers it
    /// by 0.003 per fill.
    /// </summary>
    public float m_Block_Line_Y = -3.0f;
    private bool m_isDamageShake = false;
    private Vector3 m_DamageStartPos;
    public bool m_isClearDamageShake = false;
    private int m_BlockMoveUp_Count = 0;
    /// <summary>
    /// When true and no fever state is active, the loop climbs at 1.5 per second through four row
    /// recycles and then clears it.
    /// </summary>
    public bool m_IsAllBlockClear = false;
    public int m_IsAllBlockClear_UPCount = 0;
    /// <summary>
    /// Pending extra climb, taken at 3 units per second in normal play and reduced by each step
    /// taken.
    /// </summary>
    public float m_MoveUp = 0.0f;

    InGame_Manager m_InGame_Manager = null;

    /// <summary>
    /// Null until Awake runs and again after OnDestroy.
    /// </summary>
    public static BlockList_Controller Shared
    {
        get { return m_Instance; }
    }

    /// <summary>
    /// Stops the climb loop, drops the list and sprite references and clears Shared
    /// unconditionally.
    /// </summary>
    private void OnDestroy()
    {
        StopAllCoroutines();
        // list
        if(m_BlockNormal != null)
        {
            m_BlockNormal.Clear();
            m_BlockNormal = null;
        }
        if(m_BlockList != null)
        {
            m_BlockList.Clear();
            m_BlockList = null;
        }
        if(m_BlockSprite_1_List != null)
        {
            m_BlockSprite_1_List.Clear();
            m_BlockSprite_1_List = null;
        }
        if(m_BlockSprite_1_Left_L_List != null)
        {
            m_BlockSprite_1_Left_L_List.Clear();
            m_BlockSprite_1_Left_L_List = null;
        }
        if(m_BlockSprite_2_Right_L_List != null)
        {
            m_BlockSprite_2_Right_L_List.Clear();
            m_BlockSprite_2_Right_L_List = null;
        }
        if(m_BlockSprite_2x2_List != null)
        {
            m_BlockSprite_2x2_List.Clear();
            m_BlockSprite_2x2_List = null;
        }
        if(m_BlockSprite_3x3_List != null)
        {
            m_BlockSprite_3x3_List.Clear();
            m_BlockSprite_3x3_List = null;
        }
        if(m_SpecialBlockSprite_1x1_List != null)
        {
            m_SpecialBlockSprite_1x1_List.Clear();
            m_SpecialBlockSprite_1x1_List = null;
        }
        if(m_SpecialBlockSprite_2x2_List != null)
        {
            m_SpecialBlockSprite_2x2_List.Clear();
            m_SpecialBlockSprite_2x2_List = null;
        }
        if(m_SpecialBlockSprite_3x3_List != null)
        {
            m_SpecialBlockSprite_3x3_List.Clear();
            m_SpecialBlockSprite_3x3_List = null;
        }
        if(m_GemSprite_List != null)
        {
            m_GemSprite_List.Clear();
            m_GemSprite_List = null;
        }
        if(m_Item_Banana_Sprite_List != null)
        {
            m_Item_Banana_Sprite_List.Clear();
            m_Item_Banana_Sprite_List = null;
        }
        if(m_Item_Bomb_Sprite_List != null)
        {
            m_Item_Bomb_Sprite_List.Clear();
            m_Item_Bomb_Sprite_List = null;
        }
        if(m_Item_Buff_Sprite_List != null)
        {
            m_Item_Buff_Sprite_List.Clear();
            m_Item_Buff_Sprite_List = null;
        }
        if(m_Item_BlackHole_Sprite_List != null)
        {
            m_Item_BlackHole_Sprite_List.Clear();
            m_Item_BlackHole_Sprite_List = null;
        }
        if (m_Item_BlackHole_Object_List != null)
        {
            m_Item_BlackHole_Object_List.Clear();
            m_Item_BlackHole_Object_List = null;
        }

        m_BallSprite = null;
        m_Transform = null;

        m_Instance = null;
        m_InGame_Manager = null;
    }

    private void Awake()
    {
        m_Instance = this;
        m_Transform = transform;

        // Started by name because the string overload of StopCoroutine used in Stop_Up_Loop and
        // Play_Up_Loop only matches coroutines started by name.
        StartCoroutine("Block_Up_Loop");
    }

    private void Start()
    {
        m_InGame_Manager = InGame_Manager.Shared;

        // Places rows 0-3 at local y -1.4, -1.85, -2.3 and -2.75 and fills each one, leaving
        // m_BlockList_Index at 4 as the next row to recycle.
        for (int i = 0; i < 4; ++i)
        {
            m_BlockList[i].transform.localPosition = new Vector3(0.0f, -1.4f - (0.45f * i), -1.0f);
            m_BlockList[i].Set_BlockList();
            m_BlockList_Index++;
        }
    }

    public void Stop_Up_Loop()
    {
        StopCoroutine("Block_Up_Loop");
    }

    public void Play_Up_Loop()
    {
        // Stopping first keeps a second copy of the loop from running alongside the first.
        StopCoroutine("Block_Up_Loop");

        StartCoroutine("Block_Up_Loop");
    }

    IEnumerator Block_Up_Loop()
    {
        if (m_InGame_Manager == null)
        {
            m_InGame_Manager = InGame_Manager.Shared;
        }

        while (true)
        {
            // Steps are scaled by Time.deltaTime, so the speeds below are in units per second.
            yield return new WaitForSeconds(0.01f);
               
            // The fever-ready branch moves the wall down at 1.5 per second; the 0.45 clamp only
            // limits upward climb, so it does not stop this descent. After 2 units it clears the
            // manager's ready flag, leaving m_MoveUp_Distance near -2, so the fever phase then
            // climbs about 2.45 before its first recycle.
            if (m_InGame_Manager.Get_FeverModeReadyTime())
            {
                m_IsAllBlockClear = false;
                Vector3 _overDistance = Vector3.up * Time.deltaTime * 1.5f;
                // Shortens the last step so the climb lands exactly on 0.45; for example, at 0.44
                // a step of 0.02 becomes 0.01, which keeps recycled rows aligned.
                if ((m_MoveUp_Distance + _overDistance).y > 0.45f)
                {
                    _overDistance = new Vector3(0.0f, 0.45f, 0.0f) - m_MoveUp_Distance;
                }
                m_MoveUp_Distance -= _overDistance;
                m_Transform.position -= _overDistance;

                if (m_MoveUp_Distance.y <= -2.0f)
                {
                    m_InGame_Manager.m_isFeverModeReadyTime = false;
                }
            }
            else if(m_InGame_Manager.Get_FeverMode())
            {
                m_IsAllBlockClear = false;
                Vector3 _overDistance = Vector3.up * Time.deltaTime * 1.5f;
                if ((m_MoveUp_Distance + _overDistance).y > 0.45f)
                {
                    _overDistance = new Vector3(0.0f, 0.45f, 0.0f) - m_MoveUp_Distance;
                }
                m_MoveUp_Distance += _overDistance;
                m_Transform.position += _overDistance;

                if (m_MoveUp_Distance.y >= 0.45f)
                {
                    m_BlockList_CreateCount++;
                    
                    // 올리기
                    int _preBlockList_Index = m_BlockList_Index - 1;
                    // The previous row is the one recycled last; at index 0 it wraps to the last
                    // list entry.
                    if (_preBlockList_Index < 0)
                    {
                        _preBlockList_Index = m_BlockList.Count - 1;
                    }

                    // The recycled row goes 0.45 below that row. ReSet then restores the slot
                    // grids its previous fill consumed before it is refilled.
                    m_BlockList[m_BlockList_Index].transform.localPosition = m_BlockList[_preBlockList_Index].transform.localPosition - new Vector3(0.0f, 0.45f, 0.0f);
                    m_BlockList[m_BlockList_Index].ReSet();
                    m_BlockList[m_BlockList_Index].Set_BlockList();
                    m_BlockList_Index++;
                    if (m_BlockList_Index >= 10)
                    {
                        m_BlockList_Index = 0;
                    }

                    m_MoveUp_Distance = Vector3.zero;
                }
            }
            else if (m_IsAllBlockClear == true)
            {
                // The all-clear climb runs at 1.5 per second. After four recycles, a 0.05
                // up-and-down bump over two short waits ends it and resets the counter.
                Vector3 _overDistance = Vector3.up * Time.deltaTime * 1.5f;
                if ((m_MoveUp_Distance + _overDistance).y > 0.45f)
                {
                    _overDistance = new Vector3(0.0f, 0.45f, 0.0f) - m_MoveUp_Distance;
                }
                m_MoveUp_Distance += _overDistance;
                m_Transform.position += _overDistance;

                if (m_MoveUp_Distance.y >= 0.45f)
                {
                    m_BlockList_CreateCount++;
                    
                    int _preBlockList_Index = m_BlockList_Index - 1;
                    if (_preBlockList_Index < 0)
                    {
                        _preBlockList_Index = m_BlockList.Count - 1;
                    }

                    m_BlockList[m_BlockList_Index].transform.localPosition = m_BlockList[_preBlockList_Index].transform.localPosition - new Vector3(0.0f, 0.45f, 0.0f);
                    m_BlockList[m_BlockList_Index].ReSet();
                    m_BlockList[m_BlockList_Index].Set_BlockList();
                    m_BlockList_Index++;
                    if (m_BlockList_Index >= 10)
                    {
                        m_BlockList_Index = 0;
                    }

                    m_MoveUp_Distance = Vector3.zero;
                    m_IsAllBlockClear_UPCount++;
                    if (m_IsAllBlockClear_UPCount >= 4)
                    {
                        yield return new WaitForSeconds(0.01f);
                        m_Transform.position += new Vector3(0.0f, 0.05f, 0.0f);
                        yield return new WaitForSeconds(0.01f);
                        m_Transform.position -= new Vector3(0.0f, 0.05f, 0.0f);

                        m_IsAllBlockClear = false;
                        m_IsAllBlockClear_UPCount = 0;
                    }
                }
                
            }
            else
            {
                // Normal speed is 0.05 plus 0.005 per level, so level 10 gives 0.1 per second.
                // From level 15 the level part is fixed at 0.1, for a total of 0.15.
                int _level = m_InGame_Manager.Get_Level();
                float _blockSpeed = 0.005f * _level;

                if (_level >= 15)
                {
                    _blockSpeed = 0.1f;
                }

                // A pending m_MoveUp replaces the normal speed with 3 per second until it is used
                // up. A negative value matches neither branch, so the wall holds still.
                if (m_MoveUp == 0.0f)
                {
                    Vector3 _overDistance = Vector3.up * Time.deltaTime * (0.05f + _blockSpeed);
                    if ((m_MoveUp_Distance + _overDistance).y > 0.45f)
                    {
                        _overDistance = new Vector3(0.0f, 0.45f, 0.0f) - m_MoveUp_Distance;
                    }
                    m_MoveUp_Distance += _overDistance;
                    m_Transform.position += _overDistance;
                }
                else if (m_MoveUp > 0.0f)
                {
                    Vector3 _overDistance = Vector3.up * Time.deltaTime * 3.0f;
                    if ((m_MoveUp_Distance + _overDistance).y > 0.45f)
                    {
                        _overDistance = new Vector3(0.0f, 0.45f, 0.0f) - m_MoveUp_Distance;
                    }
                    m_MoveUp_Distance += _overDistance;
                    m_Transform.position += _overDistance;

                    m_MoveUp -= _overDistance.y;

                    if (m_MoveUp <= 0.0f)
                    {
                        m_MoveUp = 0.0f;
                    }
                }

                if (m_MoveUp_Distance.y >= 0.45f)
                {
                    m_BlockList_CreateCount++;
                    
                    // 올리기
                    int _preBlockList_Index = m_BlockList_Index - 1;
                    if (_preBlockList_Index < 0)
                    {
                        _preBlockList_Index = m_BlockList.Count - 1;
                    }

                    m_BlockList[m_BlockList_Index].transform.localPosition = m_BlockList[_preBlockList_Index].transform.localPosition - new Vector3(0.0f, 0.45f, 0.0f);
                    m_BlockList[m_BlockList_Index].ReSet();
                    m_BlockList[m_BlockList_Index].Set_BlockList();
                    m_BlockList_Index++;
                    if (m_BlockList_Index >= 10)
                    {
                        m_BlockList_Index = 0;
                    }

                    m_MoveUp_Distance = Vector3.zero;
                }
            }
        }
    }
}
