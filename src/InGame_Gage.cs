/*
 * Drives the shot gauge and the remaining-ball counter. A coroutine started in Awake adds a step
 * to the gauge every 0.01 seconds. When the gauge fills, it is marked ready and BallController is
 * asked to ready a ball if any remain. Set_Ready then empties the gauge and spends one ball,
 * starting the next cycle. Speed-up and speed-down effects change the step size for 10 seconds,
 * and Set_MiniGame switches the counter to the current lucky coins.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InGame_Gage : MonoBehaviour
{
    public UI2DSprite m_Gage;
    public UI2DSprite m_GageShadow;
    private float m_GageSize;
    private float m_AddGage;

    public Sprite m_MiniGameBall;
    public UI2DSprite m_Ball;
    /// <summary>
    /// Base count, before Awake adds the upgrade bonus and the selected device and marble bonuses.
    /// </summary>
    private int m_BallCount = 40;

    // 초록색 컴온 - 1
    // + 노란색 - 2
    // - 하늘색 - 3
    // base 속도 - 4 
    public List<Sprite> m_EffectSprite = new List<Sprite>();
    /// <summary>
    /// Index 0 is the speed-up overlay and index 1 the speed-down overlay; in m_EffectSprite, index
    /// 0 is the normal gauge, 1 speed-up and 2 speed-down.
    /// </summary>
    public List<UI2DSprite> m_EffectObject = new List<UI2DSprite>();
    private bool m_isSpeedUp = false;
    private bool m_isSpeedDown = false;

    public UILabel m_BallCountLabel;
    public UILabel m_BallCountLabelShadow;

    /// <summary>
    /// Starts true so the first shot is allowed before the gauge has cycled; Set_Ready clears it
    /// and a full gauge sets it again.
    /// </summary>
    private bool m_isReady = true;

    BallController m_BallController;

    DataManager m_DataManager;

    private void OnDestroy()
    {
        StopAllCoroutines();
        CancelInvoke();
        m_Gage = null;
        m_GageShadow = null;
        m_MiniGameBall = null;
        m_Ball = null;
        m_BallCountLabel = null;
        m_BallCountLabelShadow = null;
        m_EffectSprite.Clear();
        m_EffectSprite = null;
        m_EffectObject.Clear();
        m_EffectObject = null;
        m_BallController = null;
        m_DataManager = null;
        m_Instance = null;
    }

    private static InGame_Gage m_Instance = null;
    public static InGame_Gage Shared
    {
        get
        {
            return m_Instance;
        }
    }

    private void Awake()
    {
        m_Instance = this;
        m_BallController = BallController.Shared;
        m_DataManager = DataManager.Shard;
        
        string data = m_DataManager.Load_Data("UpGrade_GageSpeed");
        if(data != null)
        {
            // Each gauge-speed level adds 0.0035 per tick: level 2 gives 0.007, so the base step
            // becomes 0.022 and an empty gauge fills in 46 ticks.
            m_AddGage = 0.0035f * int.Parse(data);
        }
        string data2 = m_DataManager.Load_Data("UpGrade_MaxCount");
        if(data2 != null)
        {
            // Each max-count level adds 3 balls, so level 3 turns 40 into 49.
            m_BallCount +=3 *int.Parse(data2);
        }
        string data3 = DataManager.Shard.Load_Data("Select_Device"); 
        int tempDevice = 0;
        if (data3 != null)
        {
            tempDevice = int.Parse(data3);
        }
        // Index 0 is used when no device is saved; a saved index must lie within the bonus array.
        m_BallCount += PriceManager.Shared.m_Device_BonusCount[tempDevice];
        
        string data4 = DataManager.Shard.Load_Data("Select_Marble");
        int tempMarble = 0;
        if (data4 != null)
        {
            tempMarble = int.Parse(data4);
        }
        m_BallCount += PriceManager.Shared.m_Marble_BonusCount[tempMarble];

        m_BallCountLabel.text = m_BallCount.ToString();
        m_BallCountLabelShadow.text = m_BallCountLabel.text;

        StartCoroutine("Gage_Loop");
    }

    IEnumerator Gage_Loop()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.01f);
            // 게이지가 찬 상태가 아니면
            if (m_Gage.fillAmount < 1.0f)
            {
                // 미니게임이면
                if(InGame_Manager.Shared.m_isMiniGame)
                {
                    // Step priority: mini game first, then speed-up, then speed-down, then the
                    // base step plus the upgrade bonus.
                    m_GageSize = 0.05f;
                }
                // 속도증가
                else if(m_isSpeedUp)
                {
                    m_GageSize = 0.07f;
                }
                else if(m_isSpeedDown)
                {
                    m_GageSize = 0.01f;
                }
                else
                {
                    m_GageSize = 0.015f + m_AddGage;
                }
                
                m_Gage.fillAmount += m_GageSize;

                // Clamping to 1.0 stops the outer check, so Set_Ready_Ball runs once per fill
                // until Set_Ready empties the gauge again.
                if (m_Gage.fillAmount >= 1.0f)
                {
                    m_Gage.fillAmount = 1.0f;

                    m_isReady = true;

                    if (m_BallController == null)
                    {
                        m_BallController = BallController.Shared;
                    }
                    // With no balls left, the gauge stays full and ready but no ball is prepared;
                    // Add_Ball covers that case.
                    if (m_BallCount > 0)
                    {
                        m_BallController.Set_Ready_Ball();
                    }
                }

                m_GageShadow.fillAmount = m_Gage.fillAmount;
                if (m_isSpeedUp)
                {
                    // Only the active effect overlay follows the gauge fill.
                    m_EffectObject[0].fillAmount = m_Gage.fillAmount;
                }
                else if(m_isSpeedDown)
                {
                    m_EffectObject[1].fillAmount = m_Gage.fillAmount;
                }
            }
        }
    }
	

    // 남은 공의 갯수를 넘겨주기
    public int Get_BallCount()
    {

        return m_BallCount;
    }

    // 게이지 활성화 하기
    public void Set_Ready()
    {
        // 일단 상태를 준비되기 전으로 설정
        m_isReady = false;

        // 게이지 0 으로 만들기
        m_Gage.fillAmount = 0.0f;
        m_GageShadow.fillAmount = m_Gage.fillAmount;
        
        
        // The count never drops below zero, while the gauge is emptied even when no ball is left.
        if (m_BallCount > 0)
        {
            m_BallCount--;

            m_BallCountLabel.text = m_BallCount.ToString();
            m_BallCountLabelShadow.text = m_BallCountLabel.text;
        }
    }

    public void Add_Ball(int _count = 1, bool _isUseItem = false)
    {
        if(m_BallController == null)
        {
            m_BallController = BallController.Shared;
        }
        m_BallCount += _count;

        m_BallCountLabel.text = m_BallCount.ToString();
        m_BallCountLabelShadow.text = m_BallCountLabel.text;

        // A count of exactly 1 means it was 0 before, so the full gauge had no ball prepared.
        // Example: with 0 balls and a full gauge, Add_Ball() prepares one. Adding 10 at once also
        // prepares one, and item use skips both cases.
        if (m_BallCount == 1)
        {
            if (m_Gage.fillAmount == 1.0f && _isUseItem == false)
            {
                m_BallController.Set_Ready_Ball();
            }
        }
        else if (_count == 10)
        {
            if (m_Gage.fillAmount == 1.0f && _isUseItem == false)
            {
                m_BallController.Set_Ready_Ball();
            }
        }
    }

   // 게이지가 준비 되어있는지 확인하는 코드
    public bool Get_Ready()
    {
        return m_isReady;
    }

    public void Set_SpeedUP()
    {
        m_isSpeedUp = true;
        m_isSpeedDown = false;

        // Speed-up and speed-down are exclusive; whichever is called last wins.
        m_Gage.sprite2D = m_EffectSprite[1];
        // 효과
        m_EffectObject[0].gameObject.SetActive(true);
        m_EffectObject[1].gameObject.SetActive(false);
        // 속도 증가 
        // 색 변경 해주기

        CancelInvoke("SpeedEnd");
        // Canceling first restarts the 10-second timer, so a repeat pickup extends the effect
        // instead of ending it early.
        Invoke("SpeedEnd", 10f);
    }

    public void Set_SpeedDown()
    {
        m_isSpeedUp = false;
        m_isSpeedDown = true;

        m_Gage.sprite2D = m_EffectSprite[2];
        // 효과
        m_EffectObject[0].gameObject.SetActive(false);
        m_EffectObject[1].gameObject.SetActive(true);
        // 속도 감소 

        CancelInvoke("SpeedEnd");
        Invoke("SpeedEnd", 10f);
    }

    void SpeedEnd()
    {
        m_isSpeedUp = false;
        m_isSpeedDown = false;
        m_Gage.sprite2D = m_EffectSprite[0];
        // 효과
        m_EffectObject[0].gameObject.SetActive(false);
        m_EffectObject[1].gameObject.SetActive(false);
        // 속도 원래대로
    }

    public void Set_MiniGame()
    {
        // Stops the grandparent's Animator and resets the parent's scale so the gauge stays at
        // normal size during the mini game.
        transform.parent.transform.parent.GetComponent<Animator>().enabled = false;
        transform.parent.transform.localScale = Vector3.one;

        m_Ball.sprite2D =m_MiniGameBall;
        // The ball count becomes the lucky coins collected so far.
        m_BallCount = InGame_Manager.Shared.m_CurLuckyCoin;
        m_BallCountLabel.text = m_BallCount.ToString();
        m_BallCountLabelShadow.text = m_BallCountLabel.text;

        if (m_BallController == null)
        {
            m_BallController = BallController.Shared;
        }
        // A ball is prepared at once, whatever the gauge fill, and any speed effect is cleared.
        m_BallController.Set_Ready_Ball();
        SpeedEnd();
    }
}
