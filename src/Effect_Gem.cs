/*
 * Flies one pooled icon for a collected gem, ball or item from a world position to a UI anchor,
 * then credits the pickup. Set_Gem, Set_Ball and Set_Item each set the sprite, trail colour and
 * kind fields and place the object at the start point. If the matching anchor exists, they start
 * Get_GemLoop. The loop bends the path around a randomly offset midpoint until the icon is within
 * 0.2 units of the anchor. Set_Die then hides the icon and reports to the ball, gem or item
 * counter, and Die deactivates it 0.5 seconds later so the pool can reuse it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Effect_Gem : MonoBehaviour {

    public SpriteRenderer m_GemSprite;
    public SpriteRenderer m_ShadowSprite;
    public TrailRenderer m_TrailRenderer;

    private Effect_Gem_Controller m_Effect_Gem_Controller;
    private BlockList_Controller m_BlockList_Controller;
    private InGame_GetBall m_InGame_GetBall;
    private InGame_GetGem m_InGame_GetGem;
    private InGame_ItemFrame m_InGame_ItemFrame;

    private Vector3 m_TargetPos;
    /// <summary>
    /// m_Gem and m_Ball hold the value passed at launch and are read only by Set_Die.
    /// m_RandDirection is 0 or 1 and picks whether the arc bends up or down.
    /// </summary>
    private int m_RandDirection, m_Gem, m_Ball;
    private float m_RandCenterY;
    private bool m_isBall;
    /// <summary>
    /// eBlock_Non marks a gem or ball flight. Any other value makes Set_Die report an item instead.
    /// </summary>
    private COMMON.eBlockDetailType m_BlockDetailType = COMMON.eBlockDetailType.eBlock_Non;

    private void OnDestroy()
    {
        StopAllCoroutines();
        CancelInvoke();
        m_GemSprite = null;
        m_ShadowSprite = null;
        m_TrailRenderer = null;
        m_Effect_Gem_Controller = null;
        m_BlockList_Controller = null;
        m_InGame_GetBall = null;
        m_InGame_GetGem = null;
        m_InGame_ItemFrame = null;
    }

    private void Start()
    {
        m_Effect_Gem_Controller = Effect_Gem_Controller.Shared;
        m_BlockList_Controller = BlockList_Controller.Shared;
        m_InGame_GetBall = InGame_GetBall.Shared;
        m_InGame_GetGem = InGame_GetGem.Shared;
        m_InGame_ItemFrame = InGame_ItemFrame.Shared;
    }

    /// <summary>
    /// _targetPos is used as the starting point, and the destination is the controller's UI_GemPos.
    /// _gem is 1-based, so gem 1 uses m_GemSpriteList[0]. Values other than 1–3 keep the trail
    /// start colour from the previous flight.
    /// </summary>
    public void Set_Gem (int _gem, Vector3 _targetPos) {
        if (m_Effect_Gem_Controller == null)
        {
            m_Effect_Gem_Controller = Effect_Gem_Controller.Shared;
        }

        m_isBall = false;
        m_BlockDetailType = COMMON.eBlockDetailType.eBlock_Non;
        m_Gem = _gem;
        m_GemSprite.sprite = m_Effect_Gem_Controller.m_GemSpriteList[_gem - 1];
        m_ShadowSprite.sprite = m_GemSprite.sprite;

        if (_gem == 1) //   짙은 하늘색
        {
            m_TrailRenderer.startColor = new Color(0.0f, 223.0f / 255.0f, 1.0f, 110.0f / 255.0f);
        }
        else if (_gem == 2) //   초록색
        {
            m_TrailRenderer.startColor = new Color(0.0f, 1.0f, 33.0f / 255.0f, 110.0f / 255.0f);
        }
        else if (_gem == 3) //   빨간색
        {
            m_TrailRenderer.startColor = new Color(1.0f, 0.0f, 0.0f, 110.0f / 255.0f);
        }
        // The end colour copies the start RGB with alpha 0, so the trail fades out along its
        // length.
        m_TrailRenderer.endColor = new Color(m_TrailRenderer.startColor.r, m_TrailRenderer.startColor.g, m_TrailRenderer.startColor.b, 0.0f);


        transform.position = _targetPos;

        // Without a gem anchor, the icon is positioned but not activated or moved, and nothing is
        // credited.
        if (m_Effect_Gem_Controller.UI_GemPos == null) { return; }

        m_TargetPos = m_Effect_Gem_Controller.UI_GemPos.position;
        gameObject.SetActive(true);
        // The int overload of Random.Range excludes its maximum, so this yields 0 or 1. The arc
        // height is drawn from 3 to 7.
        m_RandDirection = Random.Range(0, 2);
        m_RandCenterY = Random.Range(3.0f, 7.0f);
        m_TrailRenderer.time = 0.3f;
        StartCoroutine("Get_GemLoop");
    }

    public void Set_Ball(int _ball, Vector3 _targetPos)
    {
        if (m_BlockList_Controller == null)
        {
            m_BlockList_Controller = BlockList_Controller.Shared;
        }

        if (m_Effect_Gem_Controller == null)
        {
            m_Effect_Gem_Controller = Effect_Gem_Controller.Shared;
        }

        m_isBall = true;
        m_BlockDetailType = COMMON.eBlockDetailType.eBlock_Non;
        m_Ball = _ball;
        m_GemSprite.sprite = m_BlockList_Controller.m_BallSprite;
        m_ShadowSprite.sprite = m_GemSprite.sprite;

        m_TrailRenderer.startColor = new Color(90.0f / 255.0f, 90.0f / 255.0f, 90.0f / 255.0f, 110.0f / 255.0f);

        m_TrailRenderer.endColor = new Color(m_TrailRenderer.startColor.r, m_TrailRenderer.startColor.g, m_TrailRenderer.startColor.b, 0.0f);


        transform.position = _targetPos;

        if (m_Effect_Gem_Controller.UI_BallPos == null) { return; }

        m_TargetPos = m_Effect_Gem_Controller.UI_BallPos.position;
        gameObject.SetActive(true);
        m_RandDirection = Random.Range(0, 2);
        m_RandCenterY = Random.Range(3.0f, 7.0f);
        m_TrailRenderer.time = 0.3f;
        StartCoroutine("Get_GemLoop");
    }

    public void Set_Item(COMMON.eBlockDetailType _blockDetailType, Vector3 _targetPos)
    {
        if (m_Effect_Gem_Controller == null)
        {
            m_Effect_Gem_Controller = Effect_Gem_Controller.Shared;
        }

        m_isBall = false;
        m_BlockDetailType = _blockDetailType;

        // The sprite index is the offset from the first type in the range. For example, eBlock_Item_Banana + 2
        // selects m_BananaSpriteList[2]. Types outside both ranges keep the previous sprite and
        // trail colour.
        if (_blockDetailType >= COMMON.eBlockDetailType.eBlock_Item_Banana && _blockDetailType <= COMMON.eBlockDetailType.eBlock_Item_Note)
        {
            m_GemSprite.sprite = m_Effect_Gem_Controller.m_BananaSpriteList[_blockDetailType - COMMON.eBlockDetailType.eBlock_Item_Banana];
            m_TrailRenderer.startColor = new Color(1.0f, 1.0f, 0.0f, 110.0f / 255.0f); //   노란색
        }
        else if (_blockDetailType >= COMMON.eBlockDetailType.eBlock_Item_Bomb && _blockDetailType <= COMMON.eBlockDetailType.eBlock_Item_FootBall)
        {
            m_GemSprite.sprite = m_Effect_Gem_Controller.m_BombSpriteList[_blockDetailType - COMMON.eBlockDetailType.eBlock_Item_Bomb];
            m_TrailRenderer.startColor = new Color(1.0f, 173.0f / 255.0f, 1.0f, 110.0f / 255.0f); //   연분홍색
        }
        m_ShadowSprite.sprite = m_GemSprite.sprite;
        m_TrailRenderer.endColor = new Color(m_TrailRenderer.startColor.r, m_TrailRenderer.startColor.g, m_TrailRenderer.startColor.b, 0.0f);

        transform.position = _targetPos;
        if (m_Effect_Gem_Controller.UI_ItemPos == null) { return; }

        m_TargetPos = m_Effect_Gem_Controller.UI_ItemPos.position;
        gameObject.SetActive(true);
        m_RandDirection = Random.Range(0, 2);
        m_RandCenterY = Random.Range(3.0f, 7.0f);
        m_TrailRenderer.time = 0.3f;
        StartCoroutine("Get_GemLoop");
    }

    /// <summary>
    /// About every 0.01 s, and at most once per frame, the path is recomputed. The midpoint of the
    /// current position and the target is pushed up or down by m_RandCenterY, and both points are
    /// taken relative to it. Slerp then moves a random 3–15% of the way between those vectors
    /// before the centre is added back. For example, from (0,0) to (10,0) with an upward offset of
    /// 5, the centre is (5,5), the vectors are (-5,-5) and (5,-5), and t = 0.1 turns about 9° along
    /// the arc.
    /// </summary>
    IEnumerator Get_GemLoop()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.01f);

            Vector3 center = (transform.position + m_TargetPos) * 0.5f;
            if (m_RandDirection == 0)
            {
                center += new Vector3(0, m_RandCenterY, 0);
            }
            else
            {
                center -= new Vector3(0, m_RandCenterY, 0);
            }
            Vector3 riseRelCenter = transform.position - center;
            Vector3 setRelCenter = m_TargetPos - center;
            transform.position = Vector3.Slerp(riseRelCenter, setRelCenter, Random.Range(0.03f, 0.15f));
            transform.position += center;
            Vector3 pos = transform.position;
            transform.position = new Vector3(pos.x, pos.y, -5f);

            if (Vector3.Distance(transform.position, m_TargetPos) < 0.2f)
            {
                // Credit is given at once, but the object stays active for another 0.5 s before
                // Die returns it to the pool.
                Set_Die();
                Invoke("Die", 0.5f);
                break;
            }
        }
    }



    public void Set_Die()
    {
        if (m_InGame_GetBall == null)
        {
            m_InGame_GetBall = InGame_GetBall.Shared;
        }
        if (m_InGame_GetGem == null)
        {
            m_InGame_GetGem = InGame_GetGem.Shared;
        }
        if (m_InGame_ItemFrame == null)
        {
            m_InGame_ItemFrame = InGame_ItemFrame.Shared;
        }

        // Zeroing the trail time clears the trail, so nothing streaks when the icon jumps to local
        // y = -1000, out of view.
        m_TrailRenderer.time = 0.0f;
        transform.localPosition = new Vector3(0, -1000f, 0);
        // Set_Gem and Set_Ball reset the detail type to eBlock_Non, so this test alone separates
        // items from gems and balls. m_isBall then chooses between ball and gem.
        if (m_BlockDetailType == COMMON.eBlockDetailType.eBlock_Non)
        {
            if (m_isBall)
            {
                m_InGame_GetBall.Get_Ball(m_Ball, false);
            }
            else
            {
                m_InGame_GetGem.Get_Gem(m_Gem);
            }
        }
        else
        {
            m_InGame_ItemFrame.Set_Item(m_BlockDetailType);
        }
    }

    /// <summary>
    /// Resets the local position that Set_Die moved away and deactivates the icon, which is its
    /// idle state in the pool.
    /// </summary>
    private void Die()
    {
        transform.localPosition = Vector3.zero;
        gameObject.SetActive(false);
    }
}
