/*
 * Trigger handler that plays a hit effect on each Block_Normal-tagged block it touches and
 * collects any lucky coin it overlaps.
 */
using UnityEngine;

public class Effect_Nova : MonoBehaviour
{
    private Effect_Controller m_Effect_Controller;

    private void OnDestroy()
    {
        m_Effect_Controller = null;
    }

    private void OnTriggerEnter2D(Collider2D _target)
    {
        if (m_Effect_Controller == null)
        {
            m_Effect_Controller = Effect_Controller.Shared;
        }

        GameObject target = _target.gameObject;

        if (target.tag.Equals("Block_Normal"))
        {
            Block block = _target.GetComponent<Block>();
            COMMON.eBlockType blockType = block.Get_BlockType();
            COMMON.eBlockDetailType blockDetailType = block.Get_BlockDetailType();
            m_Effect_Controller.Set_BlockEffect(blockType, _target.transform.position, blockDetailType);
            // The effect and sound play before this check. The block is deactivated only when
            // Get_Life(99) returns 0.
            if (block.Get_Life(99) == 0)
            {
                _target.gameObject.SetActive(false);
            }
        }
        else if (target.tag.Equals("LuckyCoin"))
        {
            InGame_LuckyCoin luckyCoin = _target.GetComponent<InGame_LuckyCoin>();
            luckyCoin.Get_LuckyCoin();
        }
    }
}
