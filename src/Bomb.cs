/*
 * Acts as a blast area that Bomb_Controller places, scales and enables, and it hides itself 0.5 s
 * after each enable. While active, it removes any block tagged Block_Normal that it collides with
 * and spawns that block's effect. If the block's detail type is eBlock_Bomb, it asks
 * Bomb_Controller for another blast at that spot, so bombs can chain. An object tagged LuckyCoin
 * is collected instead.
 */
using UnityEngine;

public class Bomb : MonoBehaviour
{
    Effect_Controller m_Effect_Controller;
    Bomb_Controller m_Bomb_Controller;

    void OnDestroy()
    {
        m_Effect_Controller = null;
        m_Bomb_Controller = null;

        // NOTE : 이 오브젝트의 스크립트 멤버 중 레퍼런스 타입의 변수가 있다면
        // 이곳에 null 처리해주세요.
    }

    // Use this for initialization
    void Start()
    {
        m_Effect_Controller = Effect_Controller.Shared;
        m_Bomb_Controller = Bomb_Controller.Shared;
    }

    private void OnEnable()
    {
        // Scheduled on every enable, so a pooled bomb reused later gets a fresh 0.5 s lifetime.
        Invoke("Del", 0.5f);
    }

    void Del()
    {
        gameObject.SetActive(false);
    }

    void OnCollisionEnter2D(Collision2D _target)
    {
        // The references are fetched again here in case they are still null when a collision
        // arrives.
        if (m_Effect_Controller == null)
        {
            m_Effect_Controller = Effect_Controller.Shared;
        }

        if (m_Bomb_Controller == null)
        {
            m_Bomb_Controller = Bomb_Controller.Shared;
        }

        GameObject l_CrushObj = _target.gameObject;
        if (l_CrushObj.tag.Equals("Block_Normal"))
        {
            Block l_Block = l_CrushObj.GetComponent<Block>();
            COMMON.eBlockType l_Type = l_Block.Get_BlockType();
            COMMON.eBlockDetailType l_DetailType = l_Block.Get_BlockDetailType();
            m_Effect_Controller.Set_BlockEffect(l_Type, _target.transform.position, l_DetailType);
            // The block is deactivated before any chained bomb is placed, so the new blast cannot
            // hit it again.
            l_CrushObj.SetActive(false);

            if (l_DetailType == COMMON.eBlockDetailType.eBlock_Bomb)
            {
                // Each chained blast enables another pooled Bomb, whose own collisions may chain
                // further.
                m_Bomb_Controller.Set_Bomb(l_Type, l_CrushObj.transform.position);
            }
        }
        else if (l_CrushObj.tag.Equals("LuckyCoin"))
        {
            InGame_LuckyCoin l_LuckyCoin = l_CrushObj.GetComponent<InGame_LuckyCoin>();
            l_LuckyCoin.Get_LuckyCoin();
        }
    }
}
