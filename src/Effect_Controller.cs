/*
 * Plays pooled block-hit particle bursts and spawns ball-lightning effects through a scene
 * singleton set in Awake. Set_BlockEffect walks m_EffectList as a ring using m_Index, which keeps
 * its value between calls. It picks the first particle system that is not playing, tints it by
 * block detail type, moves it to the block and plays it, then plays a hit sound through the shared
 * SoundManager. The sound manager is fetched in Awake and fetched again if it is still null when
 * an effect is requested. OnDestroy clears the list and the static instance, so Shared returns
 * null once this object is gone.
 */
using UnityEngine;
using System.Collections.Generic;

public class Effect_Controller : MonoBehaviour
{
    /// <summary>
    /// Backing field for Shared. Awake assigns it and OnDestroy clears it, so Shared returns the
    /// Effect_Controller that woke most recently.
    /// </summary>
    [SerializeField] private static Effect_Controller m_Instance = null;
    public static Effect_Controller Shared { get { return m_Instance; } }

    /// <summary>
    /// Pool of particle systems reused for block hits. Set_BlockEffect only reads and replays these
    /// entries, so the pool size is whatever the list holds.
    /// </summary>
    public List<ParticleSystem> m_EffectList = new List<ParticleSystem>();
    public GameObject m_Ball_Lightning_Effect;

    /// <summary>
    /// Ring cursor into m_EffectList. It persists between calls so the next search resumes after
    /// the last slot visited, and it wraps to 0 when it reaches Count.
    /// </summary>
    private int m_Index;
    private SoundManager m_SoundManager;

    private void OnDestroy()
    {
        m_Ball_Lightning_Effect = null;
        m_EffectList.Clear();
        m_EffectList = null;
        m_SoundManager = null;
        m_Instance = null;
    }

    private void Awake()
    {
        m_Instance = this;
        m_SoundManager = SoundManager.GetInstance();
    }

    /// <summary>
    /// Plays one hit effect for a block. The loop makes at most Count attempts but indexes by
    /// m_Index rather than i, so it scans the ring starting from the cursor. A playing system is
    /// skipped, and the first idle one is used if _blockType is one of the five listed types. If
    /// every system is playing, nothing plays and the cursor ends where it started, because each
    /// pass advances it by one. An empty list skips the loop entirely.
    /// </summary>
    public void Set_BlockEffect(COMMON.eBlockType _blockType, Vector3 _blockPos, COMMON.eBlockDetailType _blockDetailType)
    {
        // Set once an effect has played, so the loop stops after the cursor moves past the system
        // it used.
        bool flag = false;
        if (m_SoundManager == null)
        {
            m_SoundManager = SoundManager.GetInstance();
        }
        for (int i = 0; i < m_EffectList.Count; i++)
        {
            // Indexed by the cursor, not by i. The counter i only limits the scan to one lap of
            // the ring.
            ParticleSystem particleSystem = m_EffectList[m_Index];
            if (particleSystem.isPlaying)
            {
                m_Index++;
                if (m_Index >= m_EffectList.Count)
                {
                    m_Index = 0;
                }
            }
            else
            {
                // Only these block types produce an effect. For any other type the idle system is
                // left untouched, but the cursor still advances and the scan goes on. After a full
                // lap the cursor is back at its starting slot, and nothing has played or sounded.
                switch (_blockType)
                {
                    case COMMON.eBlockType.eBlock_Normal:
                    case COMMON.eBlockType.eBlock_Left_L:
                    case COMMON.eBlockType.eBlock_Right_L:
                    case COMMON.eBlockType.eBlock_Normal_Middle:
                    case COMMON.eBlockType.eBlock_Normal_Big:
                        particleSystem.gameObject.SetActive(true);
                        // MainModule is a struct, but its setters write through to the particle
                        // system, so assigning startColor on this copy changes the system itself.
                        var main = particleSystem.main;
                        // Each tint is written as 0–255 channel values divided by 255; for
                        // example, 100/255 is about 0.39. If the detail type matches none of the
                        // branches, startColor keeps whatever it was set to the last time this
                        // pooled system was used.
                        if (_blockDetailType == COMMON.eBlockDetailType.eBlock_Normal) //   갈색
                        {
                            main.startColor = new Color(100.0f / 255.0f, 51.0f / 255.0f, 25.0f / 255.0f, 1.0f);
                        }
                        else if (_blockDetailType == COMMON.eBlockDetailType.eBlock_Normal_2) //   연두색
                        {
                            main.startColor = new Color(82.0f / 255.0f, 101.0f / 255.0f, 19.0f / 255.0f, 1.0f);
                        }
                        else if (_blockDetailType == COMMON.eBlockDetailType.eBlock_Normal_3) //   청록색
                        {
                            main.startColor = new Color(25.0f / 255.0f, 71.0f / 255.0f, 71.0f / 255.0f, 1.0f);
                        }
                        else if (_blockDetailType == COMMON.eBlockDetailType.eBlock_Normal_4) //   남색
                        {
                            main.startColor = new Color(44.0f / 255.0f, 36.0f / 255.0f, 120.0f / 255.0f, 1.0f);
                        }
                        else if (_blockDetailType == COMMON.eBlockDetailType.eBlock_Normal_5) //   진빨간색
                        {
                            main.startColor = new Color(120.0f / 255.0f, 36.0f / 255.0f, 36.0f / 255.0f, 1.0f);
                        }
                        else if (_blockDetailType == COMMON.eBlockDetailType.eBlock_Heart) //   노란색
                        {
                            main.startColor = new Color(255.0f / 255.0f, 255.0f / 255.0f, 0.0f, 1.0f);
                        }
                        else if (_blockDetailType == COMMON.eBlockDetailType.eBlock_Heart_2) //   파란색
                        {
                            main.startColor = new Color(0.0f, 237.0f / 255.0f, 1.0f, 1.0f);
                        }
                        else if (_blockDetailType == COMMON.eBlockDetailType.eBlock_Heart_3) //   보라색
                        {
                            main.startColor = new Color(128.0f / 255.0f, 0.0f, 1.0f, 1.0f);
                        }
                        else if (_blockDetailType == COMMON.eBlockDetailType.eBlock_Heart_4) //   연두색
                        {
                            main.startColor = new Color(164.0f / 255.0f, 1.0f, 0.0f, 1.0f);
                        }
                        else if (_blockDetailType == COMMON.eBlockDetailType.eBlock_Heart_5) //   빨강색
                        {
                            main.startColor = new Color(186.0f / 255.0f, 0.0f, 54.0f / 255.0f, 1.0f);
                        }
                        else if (_blockDetailType == COMMON.eBlockDetailType.eBlock_Glass) //   하늘색
                        {
                            // The glass tints use alpha 0.7, so those bursts are partly
                            // transparent, while the other tints use alpha 1.0.
                            main.startColor = new Color(216.0f / 255.0f, 229.0f / 255.0f, 1.0f, 0.7f);
                        }
                        else if (_blockDetailType == COMMON.eBlockDetailType.eBlock_Glass_2) //   연두색
                        {
                            main.startColor = new Color(152.0f / 255.0f, 193.0f / 255.0f, 81.0f / 255.0f, 0.7f);
                        }
                        else if (_blockDetailType == COMMON.eBlockDetailType.eBlock_Glass_3) //   초록색
                        {
                            main.startColor = new Color(60.0f / 255.0f, 193.0f / 255.0f, 82.0f / 255.0f, 0.7f);
                        }
                        else if (_blockDetailType == COMMON.eBlockDetailType.eBlock_Glass_4) //   청록색
                        {
                            main.startColor = new Color(60.0f / 255.0f, 194.0f / 255.0f, 202.0f / 255.0f, 0.7f);
                        }
                        else if (_blockDetailType == COMMON.eBlockDetailType.eBlock_Glass_5) //   보라색
                        {
                            main.startColor = new Color(150.0f / 255.0f, 127.0f / 255.0f, 195.0f / 255.0f, 0.7f);
                        }
                        else if (_blockDetailType == COMMON.eBlockDetailType.eBlock_Iron) //   회색
                        {
                            main.startColor = new Color(99.0f / 255.0f, 99.0f / 255.0f, 99.0f / 255.0f, 1.0f);
                        }
                        else if (_blockDetailType == COMMON.eBlockDetailType.eBlock_Iron_2) //   구리색
                        {
                            main.startColor = new Color(203.0f / 255.0f, 116.0f / 255.0f, 0.0f, 1.0f);
                        }
                        else if (_blockDetailType == COMMON.eBlockDetailType.eBlock_Iron_3) //   황동색
                        {
                            main.startColor = new Color(180.0f / 255.0f, 180.0f / 255.0f, 0.0f, 1.0f);
                        }
                        else if (_blockDetailType == COMMON.eBlockDetailType.eBlock_Iron_4) //   초록색
                        {
                            main.startColor = new Color(13.0f / 255.0f, 182.0f / 255.0f, 0.0f, 1.0f);
                        }
                        else if (_blockDetailType == COMMON.eBlockDetailType.eBlock_Iron_5) //   청록색
                        {
                            main.startColor = new Color(0.0f, 82.0f / 255.0f, 163.0f / 255.0f, 1.0f);
                        }
                        else if (_blockDetailType == COMMON.eBlockDetailType.eBlock_Jewel) //   보라색
                        {
                            main.startColor = new Color(149.0f / 255.0f, 39.0f / 255.0f, 156.0f / 255.0f, 1.0f);
                        }
                        else if (_blockDetailType == COMMON.eBlockDetailType.eBlock_Jewel_2) //   빨간색
                        {
                            main.startColor = new Color(156.0f / 255.0f, 39.0f / 255.0f, 39.0f / 255.0f, 1.0f);
                        }
                        else if (_blockDetailType == COMMON.eBlockDetailType.eBlock_Jewel_3) //   초록색
                        {
                            main.startColor = new Color(61.0f / 255.0f, 202.0f / 255.0f, 121.0f / 255.0f, 1.0f);
                        }
                        else if (_blockDetailType == COMMON.eBlockDetailType.eBlock_Jewel_4) //   하늘색
                        {
                            main.startColor = new Color(61.0f / 255.0f, 141.0f / 255.0f, 202.0f / 255.0f, 1.0f);
                        }
                        else if (_blockDetailType == COMMON.eBlockDetailType.eBlock_Jewel_5) //   노란색
                        {
                            main.startColor = new Color(202.0f / 255.0f, 202.0f / 255.0f, 61.0f / 255.0f, 1.0f);
                        }
                        else if (_blockDetailType == COMMON.eBlockDetailType.eBlock_Bomb) //   하얀색
                        {
                            main.startColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);
                        }
                        else if (_blockDetailType == COMMON.eBlockDetailType.eBlock_GoldBox) //   금색
                        {
                            main.startColor = new Color(248.0f / 255.0f, 236.0f / 255.0f, 0.0f, 1.0f);
                        }
                        else if (_blockDetailType == COMMON.eBlockDetailType.eBlock_SilverBox) //   은색
                        {
                            main.startColor = new Color(210.0f / 255.0f, 210.0f / 255.0f, 210.0f / 255.0f, 1.0f);
                        }
                        else if (_blockDetailType >= COMMON.eBlockDetailType.eBlock_Item_Banana && _blockDetailType <= COMMON.eBlockDetailType.eBlock_Item_Note) //   밝은 연두색
                        {
                            main.startColor = new Color(193.0f / 255.0f, 199.0f / 255.0f, 103.0f / 255.0f, 1.0f);
                        }
                        else if (_blockDetailType >= COMMON.eBlockDetailType.eBlock_Item_Bomb && _blockDetailType <= COMMON.eBlockDetailType.eBlock_Item_FootBall) //   연하늘색
                        {
                            main.startColor = new Color(136.0f / 255.0f, 189.0f / 255.0f, 216.0f / 255.0f, 1.0f);
                        }
                        else if (_blockDetailType >= COMMON.eBlockDetailType.eBlock_Object_BallSpeedUp && _blockDetailType <= COMMON.eBlockDetailType.eBlock_Object_PowerBall) //   연한 녹색
                        {
                            main.startColor = new Color(136.0f / 255.0f, 219.0f / 255.0f, 148.0f / 255.0f, 1.0f);
                        }
                        else if (_blockDetailType >= COMMON.eBlockDetailType.eBlock_Object_BlackHole && _blockDetailType <= COMMON.eBlockDetailType.eBlock_Object_Lightning) //   연한 회색
                        {
                            main.startColor = new Color(82.0f / 255.0f, 82.0f / 255.0f, 82.0f / 255.0f, 1.0f);
                        }
                        // Only x and y come from the block. The system keeps its own z, so it
                        // stays at its existing depth.
                        particleSystem.transform.position = new Vector3(_blockPos.x, _blockPos.y, particleSystem.transform.position.z);
                        particleSystem.Play();
                        // The sound is chosen by detail-type range, so these also depend on enum
                        // order. Types not covered, such as bomb, item and object blocks,
                        // fall through to eSE_Block_2.
                        if (_blockDetailType >= COMMON.eBlockDetailType.eBlock_Normal && _blockDetailType <= COMMON.eBlockDetailType.eBlock_Normal_5)
                        {
                            m_SoundManager.Play_SE(COMMON.eSE.eSE_Block_1);
                        }
                        else if (_blockDetailType >= COMMON.eBlockDetailType.eBlock_Jewel && _blockDetailType <= COMMON.eBlockDetailType.eBlock_Jewel_5)
                        {
                            m_SoundManager.Play_SE(COMMON.eSE.eSE_Block_2);
                        }
                        else if (_blockDetailType >= COMMON.eBlockDetailType.eBlock_Iron && _blockDetailType <= COMMON.eBlockDetailType.eBlock_Iron_5)
                        {
                            m_SoundManager.Play_SE(COMMON.eSE.eSE_Block_3);
                        }
                        else if (_blockDetailType == COMMON.eBlockDetailType.eBlock_GoldBox || _blockDetailType == COMMON.eBlockDetailType.eBlock_SilverBox || (_blockDetailType >= COMMON.eBlockDetailType.eBlock_Heart && _blockDetailType <= COMMON.eBlockDetailType.eBlock_Heart_5))
                        {
                            m_SoundManager.Play_SE(COMMON.eSE.eSE_Block_4);
                        }
                        else if (_blockDetailType >= COMMON.eBlockDetailType.eBlock_Glass && _blockDetailType <= COMMON.eBlockDetailType.eBlock_Glass_5)
                        {
                            m_SoundManager.Play_SE(COMMON.eSE.eSE_Block_5);
                        }
                        else
                        {
                            m_SoundManager.Play_SE(COMMON.eSE.eSE_Block_2);
                        }
                        // Marks success. The break below only leaves the switch, so this flag is
                        // what ends the for loop once the cursor has moved on.
                        flag = true;
                        break;
                }
                // The cursor moves past the idle system whether or not it was used, so the next
                // call starts one slot further on.
                m_Index++;
                if (m_Index >= m_EffectList.Count)
                {
                    m_Index = 0;
                }
                if (flag)
                {
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Creates a new instance of the lightning prefab at _pos on every call, unlike the pooled
    /// block effects. This method neither keeps nor destroys the clone.
    /// </summary>
    public void Set_Ball_Lightning_Effect(Vector3 _pos)
    {
        GameObject clone = Instantiate(m_Ball_Lightning_Effect) as GameObject;
        clone.transform.position = _pos;
    }
}
