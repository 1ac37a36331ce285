/*
 * Pools blast objects and 2x2 and 3x3 effect objects, and hands them out in turn. Set_Bomb takes a
 * block type and a position. For eBlock_Normal_Middle it places a blast scaled 5 and a 2x2 effect
 * and requests a small shake; for eBlock_Normal_Big it places a blast scaled 9 and a 3x3 effect
 * and requests a big shake. Both cases play the same sound, while eBlock_Normal and any other type
 * place nothing. All three pool indices advance on every call, whichever case ran.
 */
using UnityEngine;
using System.Collections.Generic;

public class Bomb_Controller : MonoBehaviour
{
    public List<Bomb> m_BombList = new List<Bomb>();
    public List<GameObject> m_Bomb2x2EffectList = new List<GameObject>();
    public List<GameObject> m_Bomb3x3EffectList = new List<GameObject>();
    /// <summary>
    /// Index of the next slot in each pool; each wraps to 0 when it reaches its list's Count.
    /// </summary>
    int m_BombIndex = 0;
    int m_Bomb2x2EffectIndex = 0;
    int m_Bomb3x3EffectIndex = 0;

    Camera_Controller m_Camera_Controller;
    SoundManager m_SoundManager;

    private static Bomb_Controller m_Instance = null;
    // 컨트롤러 인스턴스를 반환한다
    public static Bomb_Controller Shared { get { return m_Instance; } }

    void OnDestroy()
    {
        m_BombList.Clear();
        m_BombList = null;

        m_Bomb2x2EffectList.Clear();
        m_Bomb2x2EffectList = null;

        m_Bomb3x3EffectList.Clear();
        m_Bomb3x3EffectList = null;

        m_Camera_Controller = null;
        m_SoundManager = null;

        m_Instance = null;

        // NOTE : 이 오브젝트의 스크립트 멤버 중 레퍼런스 타입의 변수가 있다면
        // 이곳에 null 처리해주세요.
    }

    // Use this for initialization
    void Awake()
    {
        m_Instance = this;
        m_Camera_Controller = Camera_Controller.Shared;
        m_SoundManager = SoundManager.GetInstance();
    }

    // NOTE : 블럭 컨트롤러에서 호출한다.
    public void Set_Bomb(COMMON.eBlockType _blockType, Vector3 _pos)
    {
        // Awake order between objects is not fixed, so Camera_Controller.Shared may still have
        // been null in Awake.
        if (m_Camera_Controller == null)
        {
            m_Camera_Controller = Camera_Controller.Shared;
        }

        if (m_SoundManager == null)
        {
            m_SoundManager = SoundManager.GetInstance();
        }

        switch (_blockType)
        {
            case COMMON.eBlockType.eBlock_Normal:

                break;

            case COMMON.eBlockType.eBlock_Normal_Middle:
                {
                    // Each pool must hold at least one entry for this lookup to succeed.
                    Bomb l_Obj = m_BombList[m_BombIndex];
                    // The blast sits at z -2 while its effect is placed at z 0.
                    l_Obj.transform.position = new Vector3(_pos.x, _pos.y, -2f);
                    l_Obj.transform.localScale = new Vector3(5f, 5f, 1f);
                    l_Obj.gameObject.SetActive(true);

                    GameObject l_BombEffect = m_Bomb2x2EffectList[m_Bomb2x2EffectIndex];
                    l_BombEffect.transform.position = new Vector3(_pos.x, _pos.y, 0f);
                    l_BombEffect.SetActive(true);

                    // false selects the smaller shake strength (0.04 rather than 0.06) in
                    // Camera_Controller.
                    m_Camera_Controller.SetDamageShake(false);
                    m_SoundManager.Play_SE(COMMON.eSE.eSE_Bomb_1);
                }               
                break;

            case COMMON.eBlockType.eBlock_Normal_Big:
                {
                    Bomb l_Obj = m_BombList[m_BombIndex];
                    l_Obj.transform.position = new Vector3(_pos.x, _pos.y, -2f);
                    l_Obj.transform.localScale = new Vector3(9f, 9f, 1f);
                    l_Obj.gameObject.SetActive(true);

                    GameObject l_BombEffect_ = m_Bomb3x3EffectList[m_Bomb3x3EffectIndex];
                    l_BombEffect_.transform.position = new Vector3(_pos.x, _pos.y, 0f);
                    l_BombEffect_.SetActive(true);

                    m_Camera_Controller.SetDamageShake(true);
                    m_SoundManager.Play_SE(COMMON.eSE.eSE_Bomb_1);
                }
                break;

            default:
                break;
        }


        // Advances even when nothing was placed. With three slots, calls Middle, Normal, Middle
        // use bomb slots 0 and then 2.
        m_BombIndex++;
        // Wraps around: with 4 bombs the index runs 0, 1, 2, 3, 0.
        if (m_BombIndex >= m_BombList.Count)
        {
            m_BombIndex = 0;
        }

        m_Bomb2x2EffectIndex++;
        if (m_Bomb2x2EffectIndex >= m_Bomb2x2EffectList.Count)
        {
            m_Bomb2x2EffectIndex = 0;
        }

        m_Bomb3x3EffectIndex++;
        if (m_Bomb3x3EffectIndex >= m_Bomb3x3EffectList.Count)
        {
            m_Bomb3x3EffectIndex = 0;
        }
    }
}
