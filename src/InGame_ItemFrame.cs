/*
 * Shows the item a block has dropped in an animated frame and lets the player spend it once.
 * Set_Item stores the block type and picks the matching icon from one of two sprite lists. It
 * copies that icon to the shadow icon and, for the first few items ever shown, turns on a tutorial
 * hint. Use_Item first checks the ball controller and the manager, then hands the stored type to
 * the ball controller and pauses touch input. The m_isItemUse flag links the two methods: Use_Item
 * sets it, and Set_Item clears it only when the gauge has no balls left.
 */
using UnityEngine;
using System.Collections.Generic;

public class InGame_ItemFrame : MonoBehaviour
{
    public Animator m_Animator = null;
    public UI2DSprite m_ItemIcon = null;
    public UI2DSprite m_ItemShadowIcon = null;
    /// <summary>
    /// Banana list indices 0 to 6 are banana, boomerang, apple, chicken, watermelon, magic cap and
    /// note, so the list needs at least seven sprites.
    /// </summary>
    public List<Sprite> m_BananaSpriteList = new List<Sprite>();
    /// <summary>
    /// Bomb list indices 0 to 6 are bomb, balloon, box, dynamite, bear hand, dog skull and
    /// football, so the list needs at least seven sprites.
    /// </summary>
    public List<Sprite> m_BombSpriteList = new List<Sprite>();

    /// <summary>
    /// Type stored by the last Set_Item call; while it is eBlock_Non, Use_Item only plays the hide
    /// animation and spends nothing.
    /// </summary>
    COMMON.eBlockDetailType m_BlockDetailType = COMMON.eBlockDetailType.eBlock_Non;

    public GameObject m_TutoItem = null;

    BallController m_BallController = null;
    InGame_Gage m_InGame_Gage = null;
    InGame_Manager m_InGame_Manager = null;
    InGame_GetBall m_InGame_GetBall = null;
    TouchController m_TouchController = null;
    /// <summary>
    /// Becomes true once the held item has been spent, and then blocks a second use until Set_Item
    /// clears it.
    /// </summary>
    public bool m_isItemUse = false;

    /// <summary>
    /// Single instance reachable through Shared; the last frame to run Awake wins, and OnDestroy
    /// clears it without checking that it still points to this frame.
    /// </summary>
    static InGame_ItemFrame m_Instance = null;
    public static InGame_ItemFrame Shared
    {
        get { return m_Instance; }
    }


    /// <summary>
    /// Makes the saved tutorial counter step at most once per frame instance, on its first Set_Item
    /// call.
    /// </summary>
    bool _isTuto = false;

    private void OnDestroy()
    {
        m_Animator = null;
        m_ItemIcon = null;
        m_ItemShadowIcon = null;
        m_BananaSpriteList.Clear();
        m_BananaSpriteList = null;
        m_BombSpriteList.Clear();
        m_BombSpriteList = null;
        m_TutoItem = null;

        m_BallController = null;
        m_InGame_Gage = null;
        m_InGame_Manager = null;
        m_InGame_GetBall = null;
        m_TouchController = null;

        m_Instance = null;
    }

    /// <summary>
    /// Unity does not order Awake across objects, so the other singletons may still be null here;
    /// that is why the methods below re-fetch any cached reference that is still null.
    /// </summary>
    void Awake()
    {
        m_Instance = this;

        m_BallController = BallController.Shared;
        m_InGame_Gage = InGame_Gage.Shared;
        m_InGame_Manager = InGame_Manager.Shared;
        m_InGame_GetBall = InGame_GetBall.Shared;
        m_TouchController = TouchController.Shared;
    }

    public void Set_Item(COMMON.eBlockDetailType _blockDetailType)
    {
        m_BlockDetailType = _blockDetailType;

        m_Animator.SetTrigger("_isShow");
               
        // A type that matches none of the branches leaves the previous icon in place. Width and
        // height come from the sprite's texture rect, so the widget shows the sprite at its native
        // pixel size.
        if (_blockDetailType == COMMON.eBlockDetailType.eBlock_Item_Banana)
        {
            m_ItemIcon.sprite2D = m_BananaSpriteList[0];
            m_ItemIcon.width = (int)m_BananaSpriteList[0].textureRect.width;
            m_ItemIcon.height = (int)m_BananaSpriteList[0].textureRect.height;
        }
        else if (_blockDetailType == COMMON.eBlockDetailType.eBlock_Item_Boomerang)
        {
            m_ItemIcon.sprite2D = m_BananaSpriteList[1];
            m_ItemIcon.width = (int)m_BananaSpriteList[1].textureRect.width;
            m_ItemIcon.height = (int)m_BananaSpriteList[1].textureRect.height;
        }
        else if (_blockDetailType == COMMON.eBlockDetailType.eBlock_Item_Apple)
        {
            m_ItemIcon.sprite2D = m_BananaSpriteList[2];
            m_ItemIcon.width = (int)m_BananaSpriteList[2].textureRect.width;
            m_ItemIcon.height = (int)m_BananaSpriteList[2].textureRect.height;
        }
        else if (_blockDetailType == COMMON.eBlockDetailType.eBlock_Item_Chicken)
        {
            m_ItemIcon.sprite2D = m_BananaSpriteList[3];
            m_ItemIcon.width = (int)m_BananaSpriteList[3].textureRect.width;
            m_ItemIcon.height = (int)m_BananaSpriteList[3].textureRect.height;
        }
        else if (_blockDetailType == COMMON.eBlockDetailType.eBlock_Item_WaterMelon)
        {
            m_ItemIcon.sprite2D = m_BananaSpriteList[4];
            m_ItemIcon.width = (int)m_BananaSpriteList[4].textureRect.width;
            m_ItemIcon.height = (int)m_BananaSpriteList[4].textureRect.height;
        }
        else if (_blockDetailType == COMMON.eBlockDetailType.eBlock_Item_MagicCap)
        {
            m_ItemIcon.sprite2D = m_BananaSpriteList[5];
            m_ItemIcon.width = (int)m_BananaSpriteList[5].textureRect.width;
            m_ItemIcon.height = (int)m_BananaSpriteList[5].textureRect.height;
        }
        else if (_blockDetailType == COMMON.eBlockDetailType.eBlock_Item_Note)
        {
            m_ItemIcon.sprite2D = m_BananaSpriteList[6];
            m_ItemIcon.width = (int)m_BananaSpriteList[6].textureRect.width;
            m_ItemIcon.height = (int)m_BananaSpriteList[6].textureRect.height;
        }
        else if (_blockDetailType == COMMON.eBlockDetailType.eBlock_Item_Bomb)
        {
            m_ItemIcon.sprite2D = m_BombSpriteList[0];
            m_ItemIcon.width = (int)m_BombSpriteList[0].textureRect.width;
            m_ItemIcon.height = (int)m_BombSpriteList[0].textureRect.height;
        }
        else if (_blockDetailType == COMMON.eBlockDetailType.eBlock_Item_Balloon)
        {
            m_ItemIcon.sprite2D = m_BombSpriteList[1];
            m_ItemIcon.width = (int)m_BombSpriteList[1].textureRect.width;
            m_ItemIcon.height = (int)m_BombSpriteList[1].textureRect.height;
        }
        else if (_blockDetailType == COMMON.eBlockDetailType.eBlock_Item_Box)
        {
            m_ItemIcon.sprite2D = m_BombSpriteList[2];
            m_ItemIcon.width = (int)m_BombSpriteList[2].textureRect.width;
            m_ItemIcon.height = (int)m_BombSpriteList[2].textureRect.height;
        }
        else if (_blockDetailType == COMMON.eBlockDetailType.eBlock_Item_Dynamite)
        {
            m_ItemIcon.sprite2D = m_BombSpriteList[3];
            m_ItemIcon.width = (int)m_BombSpriteList[3].textureRect.width;
            m_ItemIcon.height = (int)m_BombSpriteList[3].textureRect.height;
        }
        else if (_blockDetailType == COMMON.eBlockDetailType.eBlock_Item_BearHand)
        {
            m_ItemIcon.sprite2D = m_BombSpriteList[4];
            m_ItemIcon.width = (int)m_BombSpriteList[4].textureRect.width;
            m_ItemIcon.height = (int)m_BombSpriteList[4].textureRect.height;
        }
        else if (_blockDetailType == COMMON.eBlockDetailType.eBlock_Item_DogSkull)
        {
            m_ItemIcon.sprite2D = m_BombSpriteList[5];
            m_ItemIcon.width = (int)m_BombSpriteList[5].textureRect.width;
            m_ItemIcon.height = (int)m_BombSpriteList[5].textureRect.height;
        }
        else if (_blockDetailType == COMMON.eBlockDetailType.eBlock_Item_FootBall)
        {
            m_ItemIcon.sprite2D = m_BombSpriteList[6];
            m_ItemIcon.width = (int)m_BombSpriteList[6].textureRect.width;
            m_ItemIcon.height = (int)m_BombSpriteList[6].textureRect.height;
        }

        // The shadow copies the chosen sprite and size, so it matches the main icon after every
        // call.
        m_ItemShadowIcon.sprite2D = m_ItemIcon.sprite2D;
        m_ItemShadowIcon.width = m_ItemIcon.width;
        m_ItemShadowIcon.height = m_ItemIcon.height;

        if (m_InGame_Gage == null)
        {
            m_InGame_Gage = InGame_Gage.Shared;
        }

        // The use flag is cleared only when no balls are left; otherwise an item that was already
        // spent stays unusable.
        if (m_InGame_Gage.Get_BallCount() == 0)
        {
            m_isItemUse = false;
        }

        if (!_isTuto)
        {
            // Saved count example: when nothing is saved, the hint shows and 1 is stored; a stored
            // 1 through 5 shows it and stores 2 through 6; at 6 it stops, so the hint appears six
            // times in total. A non-numeric stored value would make int.Parse throw.
            string _isTutoPlay = DataManager.Shard.Load_Data("ItemCount");
            if (_isTutoPlay == null)
            {
                m_TutoItem.SetActive(true);
                DataManager.Shard.Save_Data("ItemCount", "1");
            }
            else
            {
                int _count = int.Parse(_isTutoPlay);
                if (_count <= 5)
                {
                    m_TutoItem.SetActive(true);
                    _count++;
                    DataManager.Shard.Save_Data("ItemCount", _count.ToString());
                }
            }
            _isTuto = true;
        }
    }

    public void Use_Item()
    {
        if (m_BallController == null)
        {
            m_BallController = BallController.Shared;
        }

        if (m_InGame_Gage == null)
        {
            m_InGame_Gage = InGame_Gage.Shared;
        }

        // Refuses to act while a ball is loaded and ready.
        COMMON.eBallType _curBallType = m_BallController.Get_Current_Ready_Ball();
        if (_curBallType != COMMON.eBallType.eBall_Non)
        {
            return;
        }

        if (m_InGame_Manager == null)
        {
            m_InGame_Manager = InGame_Manager.Shared;
        }

        // Items cannot be used during fever mode.
        if (m_InGame_Manager.Get_FeverMode())
        {
            return;
        }

        if (m_isItemUse == false)
        {
            // The frame plays its hide animation even when no item type is held.
            m_Animator.SetTrigger("_isHide");

            if (m_BlockDetailType != COMMON.eBlockDetailType.eBlock_Non)
            {
                m_isItemUse = true;

                if (m_InGame_GetBall == null)
                {
                    m_InGame_GetBall = InGame_GetBall.Shared;
                }

                // Spends one ball through the getter; the controller then builds the held item,
                // and touch input is paused for it.
                m_InGame_GetBall.Get_Ball(1, true);
                m_BallController.Set_CreateItem(m_BlockDetailType);

                if (m_TouchController == null)
                {
                    m_TouchController = TouchController.Shared;
                }

                m_TouchController.ItemUse_TouchStop();
            }
        }
        else
        {
            if (_curBallType == COMMON.eBallType.eBall_Non || m_InGame_Gage.Get_BallCount() == 0)
            {
                m_isItemUse = true;
            }
        }
    }

    /// <summary>
    /// Returns true while the frame's x scale is below one, for example after Set_MiniGame_Reset
    /// has scaled it to zero.
    /// </summary>
    public bool Get_GameOverCheck()
    {
        if (this.transform.localScale.x < 1)
        {
            return true;
        }

        return false;
    }

    public void Set_MiniGame_Reset()
    {
        // With the animator disabled it stops updating, and the zero scale set next makes
        // Get_GameOverCheck return true.
        m_Animator.enabled = false;
        this.transform.localScale = Vector3.zero;
    }
}
