/*
 * Configures and pays out one reusable breakable block. Set_Block picks the shape, sprites,
 * collision outline and hit points from the current level, rolls a gem or extra-ball pickup, and
 * then activates the object. Get_Life and Set_Life change the remaining hits and the number sprite
 * drawn on the block, and Get_Life hands a bomb block to the bomb controller when its hits run
 * out. Deactivating the object is what pays out: OnDisable awards score and fever, releases any
 * gem or ball pickup, and fires item or object effects. Shared controllers are fetched lazily in
 * several methods because Set_Block, Get_Life and OnDisable can run before Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class Block : MonoBehaviour
{
    /// <summary>
    /// Shape of the block. Set_Block writes it after the pickup roll and uses it to pick the
    /// collider outline, life range and body sprite list. OnDisable reads it as the size multiplier
    /// for the score.
    /// </summary>
    public COMMON.eBlockType    m_BlockType;

    /// <summary>
    /// Finer kind of the block: colour family, item, object, box or bomb. Set_Block stores it.
    /// Get_Life reads it for the bomb trigger, and OnDisable reads it for the score, box rewards
    /// and effects.
    /// </summary>
    COMMON.eBlockDetailType     m_BlockDetailType;
    /// <summary>
    /// Main body sprite. Set_Block swaps it per shape and kind, and at the end of Set_Block the
    /// shadow renderer receives the same sprite.
    /// </summary>
    public SpriteRenderer       m_SpriteRenderer;
    public SpriteRenderer       m_SpriteShadow;
    /// <summary>
    /// Shows the remaining hit count, using a sprite from the ball controller's number list at
    /// index m_Life - 1.
    /// </summary>
    public SpriteRenderer       m_LifeSprite;
    /// <summary>
    /// One renderer shared by whatever sits on the block: a gem, an extra ball, or an item or
    /// object icon. Each Set_Block call hides it first and shows it again only if something is
    /// placed.
    /// </summary>
    public SpriteRenderer       m_GemSprite;
    /// <summary>
    /// Optional. When it is null, the pickup sprite is still shown, but neither the shadow nor the
    /// pickup's scale is updated, because every scale change in Set_Block sits inside the shadow
    /// check.
    /// </summary>
    public SpriteRenderer       m_GemShadowSprite;
    /// <summary>
    /// Effect object handed in through Set_LightningEffect. It is destroyed when a Lightning block
    /// is disabled while the game is not over.
    /// </summary>
    GameObject                  m_LightningEffect;
    /// <summary>
    /// Transform of m_LifeSprite, cached on the first Set_Block. The middle and big shapes move and
    /// enlarge it so the number fits the larger body.
    /// </summary>
    Transform                   m_LifeTF;
    /// <summary>
    /// Remaining hits. Set_Block fills it from the level, Get_Life lowers it and clamps it at 0,
    /// and Set_Life overwrites it. While a number is shown, m_Life - 1 indexes the number list, so
    /// values from 1 up to that list's length are the valid range.
    /// </summary>
    int                         m_Life = 1;
    /// <summary>
    /// 0 when no gem was rolled, otherwise the gem sprite index plus one (1 to 3). OnDisable passes
    /// it on as the gem amount.
    /// </summary>
    int                         m_GemNum;
    /// <summary>
    /// 1 when the extra-ball pickup was rolled, else 0. OnDisable only checks it when m_GemNum is
    /// 0.
    /// </summary>
    int                         m_BallNum;
    /// <summary>
    /// Its first path is replaced with a four-point outline on every Set_Block. A null collider
    /// makes Set_Block return before doing anything.
    /// </summary>
    public PolygonCollider2D    m_Collider;

    /// <summary>
    /// Upgrade levels copied from the manager. Each level raises the gem threshold by 10 per 1000,
    /// the ball threshold by 5 per 1000, and the fever gain by 0.0001.
    /// </summary>
    int                         m_UpGrade_Gem_Appear;
    int                         m_UpGrade_Ball_Appear;
    int                         m_UpGrade_Fever_Appear;

    /// <summary>
    /// Cached shared controllers. Each method that needs one re-fetches it when it is null, because
    /// Set_Block, Get_Life and OnDisable can all run before Start has filled these.
    /// </summary>
    BallController              m_BallController;
    InGame_Manager              m_InGame_Manager;
    BlockList_Controller        m_BlockList_Controller;
    Bomb_Controller             m_Bomb_Controller;
    InGame_GetScore             m_InGame_GetScore;
    InGame_GetFeverGage         m_InGame_GetFeverGage;
    Effect_Gem_Controller       m_Effect_Gem_Controller;
    Camera_Controller           m_Camera_Controller;
    InGame_Gage                 m_InGame_Gage;
    SoundManager                m_SoundManager;

    /// <summary>
    /// Drops the cached references when the component is destroyed. If an active block is
    /// destroyed, Unity runs OnDisable before OnDestroy, so the payout there still sees these
    /// references.
    /// </summary>
    void OnDestroy()
    {
        m_SpriteRenderer    = null;
        m_SpriteShadow      = null;
        m_LifeSprite        = null;
        m_GemSprite         = null;
        m_GemShadowSprite   = null;
        m_LightningEffect   = null;
        m_LifeTF            = null;
        m_Collider          = null;
        m_BallController    = null;
        m_InGame_Manager            = null;
        m_BlockList_Controller      = null;
        m_Bomb_Controller           = null;
        m_InGame_GetScore           = null;
        m_InGame_GetFeverGage       = null;
        m_Effect_Gem_Controller     = null;
        m_Camera_Controller         = null;
        m_InGame_Gage               = null;
        m_SoundManager              = null;
    }

    // Use this for initialization
    void Start()
    {
        // Start runs only once the object is active and about to get its first frame. A block set
        // up through Set_Block may already have fetched some of these controllers, and assigning
        // them again here gives the same shared instances.
        m_BallController            = BallController.Shared;
        m_InGame_Manager            = InGame_Manager.Shared;
        m_BlockList_Controller      = BlockList_Controller.Shared;
        m_Bomb_Controller            = Bomb_Controller.Shared;
        m_InGame_GetScore           = InGame_GetScore.Shared;
        m_InGame_GetFeverGage       = InGame_GetFeverGage.Shared;
        m_Effect_Gem_Controller     = Effect_Gem_Controller.Shared;
        m_Camera_Controller         = Camera_Controller.Shared;
        m_InGame_Gage               = InGame_Gage.Shared;
        m_SoundManager              = SoundManager.GetInstance();

        // Overwrites the copies Set_Block may have taken. They come from the same manager fields,
        // so the values only differ if the manager's levels changed in between.
        m_UpGrade_Gem_Appear        = m_InGame_Manager.m_UpGrade_Gem_Appear;
        m_UpGrade_Ball_Appear       = m_InGame_Manager.m_UpGrade_Ball_Appear;
        m_UpGrade_Fever_Appear      = m_InGame_Manager.m_UpGrade_Fever_Appear;
    }

    /// <summary>
    /// Prepares the block for a new use and shows it, in this order: pickup reset and roll, then
    /// shape outline and hit points, then body sprite, then collider, position and number sprite.
    /// _pos is a position relative to the parent, and the detail type defaults to a plain Normal
    /// block. The gem, ball and life rolls use UnityEngine.Random, so two calls with the same
    /// arguments can give different blocks.
    /// </summary>
    public void Set_Block(COMMON.eBlockType _blockType, Vector3 _pos, COMMON.eBlockDetailType _blockDetailType=COMMON.eBlockDetailType.eBlock_Normal)
    {
        // Returns with nothing changed when no collider is assigned, leaving the object's active
        // state as it was.
        if (m_Collider == null)
            return;
        // Cached once; every later call reuses the same transform.
        if (m_LifeTF == null)
            m_LifeTF = m_LifeSprite.transform;

        // Clears the previous use's pickup by hiding the shared renderer and zeroing both counts.
        // As a result, a block that rolls nothing shows nothing and pays no gem or ball in
        // OnDisable.
        m_GemSprite.gameObject.SetActive(false);
        m_GemNum = 0;
        m_BallNum = 0;

        if(m_InGame_Manager == null)
        {
            // The first use comes before Start, so the upgrade levels are copied here as well.
            m_InGame_Manager = InGame_Manager.Shared;
            m_UpGrade_Gem_Appear        = m_InGame_Manager.m_UpGrade_Gem_Appear;
            m_UpGrade_Ball_Appear       = m_InGame_Manager.m_UpGrade_Ball_Appear;
            m_UpGrade_Fever_Appear      = m_InGame_Manager.m_UpGrade_Fever_Appear;
        }
        // Needed below for every sprite list lookup.
        if(m_BlockList_Controller == null)
        {
            m_BlockList_Controller = BlockList_Controller.Shared;
        }
        // Needed at the end for the number sprite list.
        if(m_BallController == null)
        {
            m_BallController = BallController.Shared;
        }

        // Item and object blocks get a fixed icon and skip the gem and ball roll entirely. Kinds
        // drawn from m_Item_Banana_Sprite_List use scale 1.32, kinds from m_Item_Bomb_Sprite_List
        // use 1.85, and objects and buffs use per-kind scales from 1.2 to 1.85.
        if (_blockDetailType >= COMMON.eBlockDetailType.eBlock_Item_Banana && _blockDetailType <= COMMON.eBlockDetailType.eBlock_Object_Lightning)
        {
            if(_blockDetailType == COMMON.eBlockDetailType.eBlock_Item_Banana)
            {
                // Every branch follows the same pattern. It picks the sprite, mirrors it on the
                // shadow and sets the scale only when a shadow renderer exists, then shows the
                // pickup renderer.
                m_GemSprite.sprite = m_BlockList_Controller.m_Item_Banana_Sprite_List[0];
                if (m_GemShadowSprite != null)
                {
                    m_GemShadowSprite.sprite = m_GemSprite.sprite;
                    m_GemSprite.transform.localScale = new Vector3(1.32f, 1.32f, 1f);
                }
                m_GemSprite.gameObject.SetActive(true);
            }
            else if (_blockDetailType == COMMON.eBlockDetailType.eBlock_Item_Boomerang)
            {
                m_GemSprite.sprite = m_BlockList_Controller.m_Item_Banana_Sprite_List[1];
                if (m_GemShadowSprite != null)
                {
                    m_GemShadowSprite.sprite = m_GemSprite.sprite;
                    m_GemSprite.transform.localScale = new Vector3(1.32f, 1.32f, 1f);
                }
                m_GemSprite.gameObject.SetActive(true);
            }
            else if (_blockDetailType == COMMON.eBlockDetailType.eBlock_Item_Apple)
            {
                m_GemSprite.sprite = m_BlockList_Controller.m_Item_Banana_Sprite_List[2];
                if (m_GemShadowSprite != null)
                {
                    m_GemShadowSprite.sprite = m_GemSprite.sprite;
                    m_GemSprite.transform.localScale = new Vector3(1.32f, 1.32f, 1f);
                }
                m_GemSprite.gameObject.SetActive(true);
            }
            else if (_blockDetailType == COMMON.eBlockDetailType.eBlock_Item_Chicken)
            {
                m_GemSprite.sprite = m_BlockList_Controller.m_Item_Banana_Sprite_List[3];
                if (m_GemShadowSprite != null)
                {
                    m_GemShadowSprite.sprite = m_GemSprite.sprite;
                    m_GemSprite.transform.localScale = new Vector3(1.32f, 1.32f, 1f);
                }
                m_GemSprite.gameObject.SetActive(true);
            }
            else if (_blockDetailType == COMMON.eBlockDetailType.eBlock_Item_WaterMelon)
            {
                m_GemSprite.sprite = m_BlockList_Controller.m_Item_Banana_Sprite_List[4];
                if (m_GemShadowSprite != null)
                {
                    m_GemShadowSprite.sprite = m_GemSprite.sprite;
                    m_GemSprite.transform.localScale = new Vector3(1.32f, 1.32f, 1f);
                }
                m_GemSprite.gameObject.SetActive(true);
            }
            else if (_blockDetailType == COMMON.eBlockDetailType.eBlock_Item_MagicCap)
            {
                m_GemSprite.sprite = m_BlockList_Controller.m_Item_Banana_Sprite_List[5];
                if (m_GemShadowSprite != null)
                {
                    m_GemShadowSprite.sprite = m_GemSprite.sprite;
                    m_GemSprite.transform.localScale = new Vector3(1.32f, 1.32f, 1f);
                }
                m_GemSprite.gameObject.SetActive(true);
            }
            else if (_blockDetailType == COMMON.eBlockDetailType.eBlock_Item_Note)
            {
                m_GemSprite.sprite = m_BlockList_Controller.m_Item_Banana_Sprite_List[6];
                if (m_GemShadowSprite != null)
                {
                    m_GemShadowSprite.sprite = m_GemSprite.sprite;
                    m_GemSprite.transform.localScale = new Vector3(1.32f, 1.32f, 1f);
                }
                m_GemSprite.gameObject.SetActive(true);
            }
            else if (_blockDetailType == COMMON.eBlockDetailType.eBlock_Item_Bomb)
            {
                m_GemSprite.sprite = m_BlockList_Controller.m_Item_Bomb_Sprite_List[0];
                if (m_GemShadowSprite != null)
                {
                    m_GemShadowSprite.sprite = m_GemSprite.sprite;
                    m_GemSprite.transform.localScale = new Vector3(1.85f, 1.85f, 1f);
                }
                m_GemSprite.gameObject.SetActive(true);
            }
            else if (_blockDetailType == COMMON.eBlockDetailType.eBlock_Item_Balloon)
            {
                m_GemSprite.sprite = m_BlockList_Controller.m_Item_Bomb_Sprite_List[1];
                if (m_GemShadowSprite != null)
                {
                    m_GemShadowSprite.sprite = m_GemSprite.sprite;
                    m_GemSprite.transform.localScale = new Vector3(1.85f, 1.85f, 1f);
                }
                m_GemSprite.gameObject.SetActive(true);
            }
            else if (_blockDetailType == COMMON.eBlockDetailType.eBlock_Item_Box)
            {
                m_GemSprite.sprite = m_BlockList_Controller.m_Item_Bomb_Sprite_List[2];
                if (m_GemShadowSprite != null)
                {
                    m_GemShadowSprite.sprite = m_GemSprite.sprite;
                    m_GemSprite.transform.localScale = new Vector3(1.85f, 1.85f, 1f);
                }
                m_GemSprite.gameObject.SetActive(true);
            }
            else if (_blockDetailType == COMMON.eBlockDetailType.eBlock_Item_Dynamite)
            {
                m_GemSprite.sprite = m_BlockList_Controller.m_Item_Bomb_Sprite_List[3];
                if (m_GemShadowSprite != null)
                {
                    m_GemShadowSprite.sprite = m_GemSprite.sprite;
                    m_GemSprite.transform.localScale = new Vector3(1.85f, 1.85f, 1f);
                }
                m_GemSprite.gameObject.SetActive(true);
            }
            else if (_blockDetailType == COMMON.eBlockDetailType.eBlock_Item_BearHand)
            {
                m_GemSprite.sprite = m_BlockList_Controller.m_Item_Bomb_Sprite_List[4];
                if (m_GemShadowSprite != null)
                {
                    m_GemShadowSprite.sprite = m_GemSprite.sprite;
                    m_GemSprite.transform.localScale = new Vector3(1.85f, 1.85f, 1f);
                }
                m_GemSprite.gameObject.SetActive(true);
            }
            else if (_blockDetailType == COMMON.eBlockDetailType.eBlock_Item_DogSkull)
            {
                m_GemSprite.sprite = m_BlockList_Controller.m_Item_Bomb_Sprite_List[5];
                if (m_GemShadowSprite != null)
                {
                    m_GemShadowSprite.sprite = m_GemSprite.sprite;
                    m_GemSprite.transform.localScale = new Vector3(1.85f, 1.85f, 1f);
                }
                m_GemSprite.gameObject.SetActive(true);
            }
            else if (_blockDetailType == COMMON.eBlockDetailType.eBlock_Item_FootBall)
            {
                m_GemSprite.sprite = m_BlockList_Controller.m_Item_Bomb_Sprite_List[6];
                if (m_GemShadowSprite != null)
                {
                    m_GemShadowSprite.sprite = m_GemSprite.sprite;
                    m_GemSprite.transform.localScale = new Vector3(1.85f, 1.85f, 1f);
                }
                m_GemSprite.gameObject.SetActive(true);
            }
            else if (_blockDetailType == COMMON.eBlockDetailType.eBlock_Object_BlackHole)
            {
                m_GemSprite.sprite = m_BlockList_Controller.m_Item_BlackHole_Sprite_List[0];
                if (m_GemShadowSprite != null)
                {
                    m_GemShadowSprite.sprite = m_GemSprite.sprite;
                    m_GemSprite.transform.localScale = new Vector3(1.35f, 1.35f, 1f);
                }
                m_GemSprite.gameObject.SetActive(true);
            }
            else if (_blockDetailType == COMMON.eBlockDetailType.eBlock_Object_BlockUp_1)
            {
                m_GemSprite.sprite = m_BlockList_Controller.m_Item_BlackHole_Sprite_List[1];
                if (m_GemShadowSprite != null)
                {
                    m_GemShadowSprite.sprite = m_GemSprite.sprite;
                    // Same sprite index as BlockUp_3 below, drawn smaller: 1.2 against 1.85.
                    m_GemSprite.transform.localScale = new Vector3(1.2f, 1.2f, 1f);
                }
                m_GemSprite.gameObject.SetActive(true);
            }
            else if (_blockDetailType == COMMON.eBlockDetailType.eBlock_Object_BlockUp_3)
            {
                m_GemSprite.sprite = m_BlockList_Controller.m_Item_BlackHole_Sprite_List[1];
                if (m_GemShadowSprite != null)
                {
                    m_GemShadowSprite.sprite = m_GemSprite.sprite;
                    m_GemSprite.transform.localScale = new Vector3(1.85f, 1.85f, 1f);
                }
                m_GemSprite.gameObject.SetActive(true);
            }
            else if (_blockDetailType == COMMON.eBlockDetailType.eBlock_Object_ScreenDust)
            {
                m_GemSprite.sprite = m_BlockList_Controller.m_Item_BlackHole_Sprite_List[2];
                if (m_GemShadowSprite != null)
                {
                    m_GemShadowSprite.sprite = m_GemSprite.sprite;
                    m_GemSprite.transform.localScale = new Vector3(1.85f, 1.85f, 1f);
                }
                m_GemSprite.gameObject.SetActive(true);
            }
            else if (_blockDetailType == COMMON.eBlockDetailType.eBlock_Object_BallSpeedDown)
            {
                m_GemSprite.sprite = m_BlockList_Controller.m_Item_BlackHole_Sprite_List[3];
                if (m_GemShadowSprite != null)
                {
                    m_GemShadowSprite.sprite = m_GemSprite.sprite;
                    m_GemSprite.transform.localScale = new Vector3(1.85f, 1.85f, 1f);
                }
                m_GemSprite.gameObject.SetActive(true);
            }
            else if (_blockDetailType == COMMON.eBlockDetailType.eBlock_Object_DirectionRevers)
            {
                m_GemSprite.sprite = m_BlockList_Controller.m_Item_BlackHole_Sprite_List[4];
                if (m_GemShadowSprite != null)
                {
                    m_GemShadowSprite.sprite = m_GemSprite.sprite;
                    m_GemSprite.transform.localScale = new Vector3(1.75f, 1.75f, 1f);
                }
                m_GemSprite.gameObject.SetActive(true);
            }
            else if (_blockDetailType == COMMON.eBlockDetailType.eBlock_Object_BlockLife_9)
            {
                m_GemSprite.sprite = m_BlockList_Controller.m_Item_BlackHole_Sprite_List[5];
                if (m_GemShadowSprite != null)
                {
                    m_GemShadowSprite.sprite = m_GemSprite.sprite;
                    m_GemSprite.transform.localScale = new Vector3(1.65f, 1.65f, 1f);
                }
                m_GemSprite.gameObject.SetActive(true);
            }
            else if (_blockDetailType == COMMON.eBlockDetailType.eBlock_Object_Lightning)
            {
                m_GemSprite.sprite = m_BlockList_Controller.m_Item_BlackHole_Sprite_List[6];
                if (m_GemShadowSprite != null)
                {
                    m_GemShadowSprite.sprite = m_GemSprite.sprite;
                    m_GemSprite.transform.localScale = new Vector3(1.65f, 1.65f, 1f);
                }
                m_GemSprite.gameObject.SetActive(true);
            }
            else if (_blockDetailType == COMMON.eBlockDetailType.eBlock_Object_BallSpeedUp)
            {
                // These three kinds read the buff list from index 1 upward; index 0 of that list
                // is not read here.
                m_GemSprite.sprite = m_BlockList_Controller.m_Item_Buff_Sprite_List[1];
                if (m_GemShadowSprite != null)
                {
                    m_GemShadowSprite.sprite = m_GemSprite.sprite;
                    m_GemSprite.transform.localScale = new Vector3(1.85f, 1.85f, 1f);
                }
                m_GemSprite.gameObject.SetActive(true);
            }
            else if (_blockDetailType == COMMON.eBlockDetailType.eBlock_Object_BlockLife_1)
            {
                m_GemSprite.sprite = m_BlockList_Controller.m_Item_Buff_Sprite_List[2];
                if (m_GemShadowSprite != null)
                {
                    m_GemShadowSprite.sprite = m_GemSprite.sprite;
                    m_GemSprite.transform.localScale = new Vector3(1.85f, 1.85f, 1f);
                }
                m_GemSprite.gameObject.SetActive(true);
            }
            else if (_blockDetailType == COMMON.eBlockDetailType.eBlock_Object_PowerBall)
            {
                m_GemSprite.sprite = m_BlockList_Controller.m_Item_Buff_Sprite_List[3];
                if (m_GemShadowSprite != null)
                {
                    m_GemShadowSprite.sprite = m_GemSprite.sprite;
                    m_GemSprite.transform.localScale = new Vector3(1.45f, 1.45f, 1f);
                }
                m_GemSprite.gameObject.SetActive(true);
            }
        }
        else
        {
            // Gem roll. Random.Range(0, 1000) returns 0 to 999, and the test is inclusive, so with
            // no upgrade 101 of 1000 values (about 10.1%) place a gem. Upgrade level 3 raises the
            // threshold to 130, which is 131 values.
            int _random = UnityEngine.Random.Range(0, 1000);
            bool _isGem = false;
            if (_random <= (100 + 10 * m_UpGrade_Gem_Appear))
            {
                _isGem = true;
                // A second roll picks the gem sprite index: 0 to 49 gives 2 (5%), 50 to 299 gives
                // 1 (25%), and 300 to 999 gives 0 (70%). The gem list therefore needs at least
                // three sprites.
                int _gemNum = UnityEngine.Random.Range(0, 1000);
                if (_gemNum < 50)
                {
                    _gemNum = 2;
                }
                else if (_gemNum < 300)
                {
                    _gemNum = 1;
                }
                else if (_gemNum >= 300)
                {
                    _gemNum = 0;
                }

                m_GemSprite.sprite = m_BlockList_Controller.m_GemSprite_List[_gemNum];
                if (m_GemShadowSprite != null)
                {
                    m_GemShadowSprite.sprite = m_GemSprite.sprite;

                    // The gem scale follows the new shape, since m_BlockType still holds the
                    // previous use's until further down; the same applies to the ball scale below.
                    switch (_blockType)
                    {
                        // The three single-cell shapes keep scale 1, while middle and big blocks
                        // scale the pickup by 1.45 and 2.9. Any other shape value keeps whatever
                        // scale the pickup had from its previous use.
                        case COMMON.eBlockType.eBlock_Normal:
                        case COMMON.eBlockType.eBlock_Left_L:
                        case COMMON.eBlockType.eBlock_Right_L:
                            m_GemSprite.transform.localScale = new Vector3(1f, 1f, 1f);
                            break;
                        case COMMON.eBlockType.eBlock_Normal_Middle:
                            m_GemSprite.transform.localScale = new Vector3(1.45f, 1.45f, 1f);
                            break;
                        case COMMON.eBlockType.eBlock_Normal_Big:
                            m_GemSprite.transform.localScale = new Vector3(2.9f, 2.9f, 1f);
                            break;
                        default:
                            break;
                    }
                }
                m_GemSprite.gameObject.SetActive(true);

                // Stored as index + 1 so that 0 can mean no gem; for example, index 2 becomes an
                // amount of 3.
                m_GemNum = _gemNum + 1;
            }
            // The ball roll only runs when no gem was placed, so a block never carries both
            // pickups.
            if(_isGem == false)
            {
                _random = UnityEngine.Random.Range(0, 1000);
                // Inclusive threshold of 50 plus 5 per upgrade level, which is 51 of 1000 values
                // (about 5.1%) at level 0. Because it only applies to the roughly 89.9% of blocks
                // without a gem, the overall ball chance at level 0 is about 4.6%.
                if (_random <= (50 + 5 * m_UpGrade_Ball_Appear))
                {
                    m_GemSprite.sprite = m_BlockList_Controller.m_BallSprite;
                    if (m_GemShadowSprite != null)
                    {
                        m_GemShadowSprite.sprite = m_GemSprite.sprite;

                        switch (_blockType)
                        {
                            case COMMON.eBlockType.eBlock_Normal:
                            case COMMON.eBlockType.eBlock_Left_L:
                            case COMMON.eBlockType.eBlock_Right_L:
                                m_GemSprite.transform.localScale = new Vector3(1f, 1f, 1f);
                                break;
                            case COMMON.eBlockType.eBlock_Normal_Middle:
                                m_GemSprite.transform.localScale = new Vector3(1.45f, 1.45f, 1f);
                                break;
                            case COMMON.eBlockType.eBlock_Normal_Big:
                                m_GemSprite.transform.localScale = new Vector3(2.9f, 2.9f, 1f);
                                break;
                            default:
                                break;
                        }
                    }
                    m_GemSprite.gameObject.SetActive(true);

                    // OnDisable hands this count to the ball pickup effect.
                    m_BallNum = 1;
                }
            }
        }

        // Collider outline in local space. It stays as four zero points if the shape matches no
        // case below.
        Vector2[] _newPos = new Vector2[4];

        // Type and detail are stored only after the gem and ball roll, which is why the scales
        // above read _blockType.
        m_BlockType = _blockType;
        m_BlockDetailType = _blockDetailType;

        // The current level selects the hit-point range in every shape case.
        int _level = m_InGame_Manager.Get_Level();

        switch (m_BlockType)
        {
            case COMMON.eBlockType.eBlock_Normal:
                #region COMMON.eBlockType.eBlock_Normal
                // A 0.28 by 0.15 rectangle, with corners listed top-left, bottom-left,
                // bottom-right, top-right.
                _newPos[0] = new Vector2(-0.14f, 0.05f);
                _newPos[1] = new Vector2(-0.14f, -0.1f);
                _newPos[2] = new Vector2(0.14f, -0.1f);
                _newPos[3] = new Vector2(0.14f, 0.05f);

                // Random.Range with ints excludes the upper bound, so (1, 3) yields 1 or 2 and (3,
                // 6) yields 3 to 5. Level 15 is caught by the 11 to 15 branch first, so the next
                // branch acts for 16 to 20. A level below 1 matches no branch, and m_Life keeps
                // its previous value.
                if(_level >= 1 && _level <= 5)
                {
                    m_Life = 1;
                }
                else if (_level >= 6 && _level <= 10)
                {
                    m_Life = UnityEngine.Random.Range(1, 3);
                }
                else if (_level >= 11 && _level <= 15)
                {
                    m_Life = UnityEngine.Random.Range(2, 4);
                }
                else if (_level >= 15 && _level <= 20)
                {
                    m_Life = UnityEngine.Random.Range(2, 5);
                }
                else if (_level >= 21 && _level <= 25)
                {
                    m_Life = UnityEngine.Random.Range(3, 5);
                }
                else if (_level >= 26)
                {
                    m_Life = UnityEngine.Random.Range(3, 6);
                }

                // On this shape, Lightning blocks always take exactly 3 hits, whatever the level
                // roll gave.
                if (_blockDetailType == COMMON.eBlockDetailType.eBlock_Object_Lightning)
                    m_Life = 3;

                // Boxes get special sprite 1 and objects get special sprite 0. These checks run
                // before the colour families, and a kind matching none of the branches keeps the
                // body sprite from the previous use.
                if (_blockDetailType >= COMMON.eBlockDetailType.eBlock_SilverBox && _blockDetailType <= COMMON.eBlockDetailType.eBlock_GoldBox)
                {
                    m_SpriteRenderer.sprite = m_BlockList_Controller.m_SpecialBlockSprite_1x1_List[1];
                }
                else if (_blockDetailType >= COMMON.eBlockDetailType.eBlock_Object_BlackHole && _blockDetailType <= COMMON.eBlockDetailType.eBlock_Object_Lightning)
                {
                    m_SpriteRenderer.sprite = m_BlockList_Controller.m_SpecialBlockSprite_1x1_List[0];
                }
                else if (_blockDetailType >= COMMON.eBlockDetailType.eBlock_Normal && _blockDetailType <= COMMON.eBlockDetailType.eBlock_Normal + 4)
                {
                    // Each colour family occupies five consecutive enum values and five
                    // consecutive sprite slots: Normal uses 0..4, Heart 5..9, Glass 10..14, Iron
                    // 15..19, Jewel 20..24. Indexing Normal directly by its enum value assumes
                    // eBlock_Normal is 0.
                    m_SpriteRenderer.sprite = m_BlockList_Controller.m_BlockSprite_1_List[(int)_blockDetailType];
                }
                else if (_blockDetailType >= COMMON.eBlockDetailType.eBlock_Heart && _blockDetailType <= COMMON.eBlockDetailType.eBlock_Heart + 4)
                {
                    // Example: eBlock_Heart + 2 maps to sprite index 2 + 5 = 7.
                    m_SpriteRenderer.sprite = m_BlockList_Controller.m_BlockSprite_1_List[(int)_blockDetailType - (int)COMMON.eBlockDetailType.eBlock_Heart + 5];
                }
                else if (_blockDetailType >= COMMON.eBlockDetailType.eBlock_Glass && _blockDetailType <= COMMON.eBlockDetailType.eBlock_Glass + 4)
                {
                    // For example, eBlock_Glass + 3 maps to 3 + 10 = 13.
                    m_SpriteRenderer.sprite = m_BlockList_Controller.m_BlockSprite_1_List[(int)_blockDetailType - (int)COMMON.eBlockDetailType.eBlock_Glass + 10];
                }
                else if (_blockDetailType >= COMMON.eBlockDetailType.eBlock_Iron && _blockDetailType <= COMMON.eBlockDetailType.eBlock_Iron + 4)
                {
                    // For example, eBlock_Iron + 1 maps to 1 + 15 = 16.
                    m_SpriteRenderer.sprite = m_BlockList_Controller.m_BlockSprite_1_List[(int)_blockDetailType - (int)COMMON.eBlockDetailType.eBlock_Iron + 15];
                }
                else if (_blockDetailType >= COMMON.eBlockDetailType.eBlock_Jewel && _blockDetailType <= COMMON.eBlockDetailType.eBlock_Jewel + 4)
                {
                    // eBlock_Jewel + 4 maps to 24, the last slot, so each block sprite list needs
                    // 25 entries for all families to resolve.
                    m_SpriteRenderer.sprite = m_BlockList_Controller.m_BlockSprite_1_List[(int)_blockDetailType - (int)COMMON.eBlockDetailType.eBlock_Jewel + 20];
                }

                #endregion
                break;
            case COMMON.eBlockType.eBlock_Left_L:
                #region COMMON.eBlockType.eBlock_Left_L
                // Left L outline. The bottom edge runs from -0.14 to 0.14 at y -0.07, while the
                // top slopes from 0.1 on the left down to -0.045 on the right.
                _newPos[0] = new Vector2(0.14f, -0.045f);
                _newPos[1] = new Vector2(0.14f, -0.07f);
                _newPos[2] = new Vector2(-0.14f, -0.07f);
                _newPos[3] = new Vector2(-0.14f, 0.1f);

                // Same level bands and ranges as the single-cell block.
                if (_level >= 1 && _level <= 5)
                {
                    m_Life = 1;
                }
                else if (_level >= 6 && _level <= 10)
                {
                    m_Life = UnityEngine.Random.Range(1, 3);
                }
                else if (_level >= 11 && _level <= 15)
                {
                    m_Life = UnityEngine.Random.Range(2, 4);
                }
                else if (_level >= 15 && _level <= 20)
                {
                    m_Life = UnityEngine.Random.Range(2, 5);
                }
                else if (_level >= 21 && _level <= 25)
                {
                    m_Life = UnityEngine.Random.Range(3, 5);
                }
                else if (_level >= 26)
                {
                    m_Life = UnityEngine.Random.Range(3, 6);
                }

                // Only the five colour families have sprites for this shape. A kind outside all
                // five ranges leaves the body sprite from the previous use.
                if (_blockDetailType >= COMMON.eBlockDetailType.eBlock_Normal && _blockDetailType <= COMMON.eBlockDetailType.eBlock_Normal + 4)
                {
                    // Same five-slots-per-family layout as the single-cell list, held in a
                    // separate list for this shape.
                    m_SpriteRenderer.sprite = m_BlockList_Controller.m_BlockSprite_1_Left_L_List[(int)_blockDetailType];
                }
                else if (_blockDetailType >= COMMON.eBlockDetailType.eBlock_Heart && _blockDetailType <= COMMON.eBlockDetailType.eBlock_Heart + 4)
                {
                    m_SpriteRenderer.sprite = m_BlockList_Controller.m_BlockSprite_1_Left_L_List[(int)_blockDetailType - (int)COMMON.eBlockDetailType.eBlock_Heart + 5];
                }
                else if (_blockDetailType >= COMMON.eBlockDetailType.eBlock_Glass && _blockDetailType <= COMMON.eBlockDetailType.eBlock_Glass + 4)
                {
                    m_SpriteRenderer.sprite = m_BlockList_Controller.m_BlockSprite_1_Left_L_List[(int)_blockDetailType - (int)COMMON.eBlockDetailType.eBlock_Glass + 10];
                }
                else if (_blockDetailType >= COMMON.eBlockDetailType.eBlock_Iron && _blockDetailType <= COMMON.eBlockDetailType.eBlock_Iron + 4)
                {
                    m_SpriteRenderer.sprite = m_BlockList_Controller.m_BlockSprite_1_Left_L_List[(int)_blockDetailType - (int)COMMON.eBlockDetailType.eBlock_Iron + 15];
                }
                else if (_blockDetailType >= COMMON.eBlockDetailType.eBlock_Jewel && _blockDetailType <= COMMON.eBlockDetailType.eBlock_Jewel + 4)
                {
                    m_SpriteRenderer.sprite = m_BlockList_Controller.m_BlockSprite_1_Left_L_List[(int)_blockDetailType - (int)COMMON.eBlockDetailType.eBlock_Jewel + 20];
                }
                #endregion
                break;
            case COMMON.eBlockType.eBlock_Right_L:
                #region COMMON.eBlockType.eBlock_Right_L
                // Mirror of the left L: the top slopes from 0.1 on the right down to -0.045 on the
                // left.
                _newPos[0] = new Vector2(0.14f, 0.1f);
                _newPos[1] = new Vector2(0.14f, -0.07f);
                _newPos[2] = new Vector2(-0.14f, -0.07f);
                _newPos[3] = new Vector2(-0.14f, -0.045f);

                if (_level >= 1 && _level <= 5)
                {
                    m_Life = 1;
                }
                else if (_level >= 6 && _level <= 10)
                {
                    m_Life = UnityEngine.Random.Range(1, 3);
                }
                else if (_level >= 11 && _level <= 15)
                {
                    m_Life = UnityEngine.Random.Range(2, 4);
                }
                else if (_level >= 15 && _level <= 20)
                {
                    m_Life = UnityEngine.Random.Range(2, 5);
                }
                else if (_level >= 21 && _level <= 25)
                {
                    m_Life = UnityEngine.Random.Range(3, 5);
                }
                else if (_level >= 26)
                {
                    m_Life = UnityEngine.Random.Range(3, 6);
                }

                // Same family layout as the left L, read from the right L sprite list.
                if (_blockDetailType >= COMMON.eBlockDetailType.eBlock_Normal && _blockDetailType <= COMMON.eBlockDetailType.eBlock_Normal + 4)
                {
                    m_SpriteRenderer.sprite = m_BlockList_Controller.m_BlockSprite_2_Right_L_List[(int)_blockDetailType];
                }
                else if (_blockDetailType >= COMMON.eBlockDetailType.eBlock_Heart && _blockDetailType <= COMMON.eBlockDetailType.eBlock_Heart + 4)
                {
                    m_SpriteRenderer.sprite = m_BlockList_Controller.m_BlockSprite_2_Right_L_List[(int)_blockDetailType - (int)COMMON.eBlockDetailType.eBlock_Heart + 5];
                }
                else if (_blockDetailType >= COMMON.eBlockDetailType.eBlock_Glass && _blockDetailType <= COMMON.eBlockDetailType.eBlock_Glass + 4)
                {
                    m_SpriteRenderer.sprite = m_BlockList_Controller.m_BlockSprite_2_Right_L_List[(int)_blockDetailType - (int)COMMON.eBlockDetailType.eBlock_Glass + 10];
                }
                else if (_blockDetailType >= COMMON.eBlockDetailType.eBlock_Iron && _blockDetailType <= COMMON.eBlockDetailType.eBlock_Iron + 4)
                {
                    m_SpriteRenderer.sprite = m_BlockList_Controller.m_BlockSprite_2_Right_L_List[(int)_blockDetailType - (int)COMMON.eBlockDetailType.eBlock_Iron + 15];
                }
                else if (_blockDetailType >= COMMON.eBlockDetailType.eBlock_Jewel && _blockDetailType <= COMMON.eBlockDetailType.eBlock_Jewel + 4)
                {
                    m_SpriteRenderer.sprite = m_BlockList_Controller.m_BlockSprite_2_Right_L_List[(int)_blockDetailType - (int)COMMON.eBlockDetailType.eBlock_Jewel + 20];
                }
                #endregion
                break;
            case COMMON.eBlockType.eBlock_Normal_Middle:
                #region COMMON.eBlockType.eBlock_Normal_Middle
                // A 0.56 by 0.3 rectangle, twice the single cell's width and height, with its top
                // at 0.125 and bottom at -0.175.
                _newPos[0] = new Vector2(-0.28f, 0.125f);
                _newPos[1] = new Vector2(-0.28f, -0.175f);
                _newPos[2] = new Vector2(0.28f, -0.175f);
                _newPos[3] = new Vector2(0.28f, 0.125f);

                if (_level >= 1 && _level <= 5)
                {
                    m_Life = 1;
                }
                else if (_level >= 6 && _level <= 10)
                {
                    // Range(2, 3) can only return 2, so levels 6 to 10 always give this shape 2
                    // hits. From level 26, Range(5, 7) gives 5 or 6.
                    m_Life = UnityEngine.Random.Range(2, 3);
                }
                else if (_level >= 11 && _level <= 15)
                {
                    m_Life = UnityEngine.Random.Range(2, 5);
                }
                else if (_level >= 15 && _level <= 20)
                {
                    m_Life = UnityEngine.Random.Range(3, 6);
                }
                else if (_level >= 21 && _level <= 25)
                {
                    m_Life = UnityEngine.Random.Range(4, 6);
                }
                else if (_level >= 26)
                {
                    m_Life = UnityEngine.Random.Range(5, 7);
                }

                // The number sits just above centre and is drawn 1.5 times larger on this body;
                // the bomb branch below overrides both values.
                m_LifeTF.localPosition = new Vector3(0f, 0.027f, -0.03f);
                m_LifeTF.localScale = new Vector3(1.5f, 1.5f, 1f);

                // Branch order matters. SilverBox is tested before the SilverBox to GoldBox range,
                // so it gets sprite 5 while the rest of that range gets sprite 4.
                if (_blockDetailType == COMMON.eBlockDetailType.eBlock_Bomb)
                {
                    m_SpriteRenderer.sprite = m_BlockList_Controller.m_SpecialBlockSprite_2x2_List[0];
                    m_LifeTF.localPosition = new Vector3(-0.008f, 0.007f, -0.03f);
                    m_LifeTF.localScale = new Vector3(1.3f, 1.3f, 1f);
                }
                else if (_blockDetailType == COMMON.eBlockDetailType.eBlock_SilverBox)
                {
                    m_SpriteRenderer.sprite = m_BlockList_Controller.m_SpecialBlockSprite_2x2_List[5];
                }
                else if (_blockDetailType >= COMMON.eBlockDetailType.eBlock_Item_Banana && _blockDetailType <= COMMON.eBlockDetailType.eBlock_Item_Note)
                {
                    // Items Banana to Note share body 1, items Bomb to FootBall share body 2, and
                    // objects use body 3.
                    m_SpriteRenderer.sprite = m_BlockList_Controller.m_SpecialBlockSprite_2x2_List[1];
                }
                else if (_blockDetailType >= COMMON.eBlockDetailType.eBlock_Item_Bomb && _blockDetailType <= COMMON.eBlockDetailType.eBlock_Item_FootBall)
                {
                    m_SpriteRenderer.sprite = m_BlockList_Controller.m_SpecialBlockSprite_2x2_List[2];
                }
                else if (_blockDetailType >= COMMON.eBlockDetailType.eBlock_SilverBox && _blockDetailType <= COMMON.eBlockDetailType.eBlock_GoldBox)
                {
                    m_SpriteRenderer.sprite = m_BlockList_Controller.m_SpecialBlockSprite_2x2_List[4];
                }
                else if (_blockDetailType >= COMMON.eBlockDetailType.eBlock_Object_BlackHole && _blockDetailType <= COMMON.eBlockDetailType.eBlock_Object_Lightning)
                {
                    m_SpriteRenderer.sprite = m_BlockList_Controller.m_SpecialBlockSprite_2x2_List[3];
                }
                else if (_blockDetailType >= COMMON.eBlockDetailType.eBlock_Normal && _blockDetailType <= COMMON.eBlockDetailType.eBlock_Normal + 4)
                {
                    m_SpriteRenderer.sprite = m_BlockList_Controller.m_BlockSprite_2x2_List[(int)_blockDetailType];
                }
                else if (_blockDetailType >= COMMON.eBlockDetailType.eBlock_Heart && _blockDetailType <= COMMON.eBlockDetailType.eBlock_Heart + 4)
                {
                    m_SpriteRenderer.sprite = m_BlockList_Controller.m_BlockSprite_2x2_List[(int)_blockDetailType - (int)COMMON.eBlockDetailType.eBlock_Heart + 5];
                }
                else if (_blockDetailType >= COMMON.eBlockDetailType.eBlock_Glass && _blockDetailType <= COMMON.eBlockDetailType.eBlock_Glass + 4)
                {
                    m_SpriteRenderer.sprite = m_BlockList_Controller.m_BlockSprite_2x2_List[(int)_blockDetailType - (int)COMMON.eBlockDetailType.eBlock_Glass + 10];
                }
                else if (_blockDetailType >= COMMON.eBlockDetailType.eBlock_Iron && _blockDetailType <= COMMON.eBlockDetailType.eBlock_Iron + 4)
                {
                    m_SpriteRenderer.sprite = m_BlockList_Controller.m_BlockSprite_2x2_List[(int)_blockDetailType - (int)COMMON.eBlockDetailType.eBlock_Iron + 15];
                }
                else if (_blockDetailType >= COMMON.eBlockDetailType.eBlock_Jewel && _blockDetailType <= COMMON.eBlockDetailType.eBlock_Jewel + 4)
                {
                    m_SpriteRenderer.sprite = m_BlockList_Controller.m_BlockSprite_2x2_List[(int)_blockDetailType - (int)COMMON.eBlockDetailType.eBlock_Jewel + 20];
                }
                #endregion
                break;
            case COMMON.eBlockType.eBlock_Normal_Big:
                #region COMMON.eBlockType.eBlock_Normal_Big
                // A 0.84 by 0.45 rectangle, three times the single cell's width and height.
                _newPos[0] = new Vector2(-0.42f, 0.2f);
                _newPos[1] = new Vector2(-0.42f, -0.25f);
                _newPos[2] = new Vector2(0.42f, -0.25f);
                _newPos[3] = new Vector2(0.42f, 0.2f);

                // Big blocks start at 2 hits. From level 26 they reach 6 to 8, since Range(6, 9)
                // excludes 9, so the number list must hold at least 8 sprites.
                if (_level >= 1 && _level <= 5)
                {
                    m_Life = 2;
                }
                else if (_level >= 6 && _level <= 10)
                {
                    m_Life = UnityEngine.Random.Range(2, 4);
                }
                else if (_level >= 11 && _level <= 15)
                {
                    m_Life = UnityEngine.Random.Range(3, 5);
                }
                else if (_level >= 15 && _level <= 20)
                {
                    m_Life = UnityEngine.Random.Range(4, 6);
                }
                else if (_level >= 21 && _level <= 25)
                {
                    m_Life = UnityEngine.Random.Range(5, 7);
                }
                else if (_level >= 26)
                {
                    m_Life = UnityEngine.Random.Range(6, 9);
                }

                // The number is drawn at twice its size here. The bomb body moves it slightly left
                // and down and uses 1.8 instead.
                m_LifeTF.localPosition = new Vector3(0f, 0.027f, -0.03f);
                m_LifeTF.localScale = new Vector3(2f, 2f, 1f);

                // Only Bomb, GoldBox and BlackHole have big special bodies. Any kind matching none
                // of these branches keeps the previous body sprite.
                if (_blockDetailType == COMMON.eBlockDetailType.eBlock_Bomb)
                {
                    m_SpriteRenderer.sprite = m_BlockList_Controller.m_SpecialBlockSprite_3x3_List[0];
                    m_LifeTF.localPosition = new Vector3(-0.012f, -0.004f, -0.03f);
                    m_LifeTF.localScale = new Vector3(1.8f, 1.8f, 1f);
                }
                else if (_blockDetailType == COMMON.eBlockDetailType.eBlock_GoldBox)
                {
                    m_SpriteRenderer.sprite = m_BlockList_Controller.m_SpecialBlockSprite_3x3_List[2];
                }
                else if (_blockDetailType == COMMON.eBlockDetailType.eBlock_Object_BlackHole)
                {
                    m_SpriteRenderer.sprite = m_BlockList_Controller.m_SpecialBlockSprite_3x3_List[1];
                }
                else if (_blockDetailType >= COMMON.eBlockDetailType.eBlock_Normal && _blockDetailType <= COMMON.eBlockDetailType.eBlock_Normal + 4)
                {
                    m_SpriteRenderer.sprite = m_BlockList_Controller.m_BlockSprite_3x3_List[(int)_blockDetailType];
                }
                else if (_blockDetailType >= COMMON.eBlockDetailType.eBlock_Heart && _blockDetailType <= COMMON.eBlockDetailType.eBlock_Heart + 4)
                {
                    m_SpriteRenderer.sprite = m_BlockList_Controller.m_BlockSprite_3x3_List[(int)_blockDetailType - (int)COMMON.eBlockDetailType.eBlock_Heart + 5];
                }
                else if (_blockDetailType >= COMMON.eBlockDetailType.eBlock_Glass && _blockDetailType <= COMMON.eBlockDetailType.eBlock_Glass + 4)
                {
                    m_SpriteRenderer.sprite = m_BlockList_Controller.m_BlockSprite_3x3_List[(int)_blockDetailType - (int)COMMON.eBlockDetailType.eBlock_Glass + 10];
                }
                else if (_blockDetailType >= COMMON.eBlockDetailType.eBlock_Iron && _blockDetailType <= COMMON.eBlockDetailType.eBlock_Iron + 4)
                {
                    m_SpriteRenderer.sprite = m_BlockList_Controller.m_BlockSprite_3x3_List[(int)_blockDetailType - (int)COMMON.eBlockDetailType.eBlock_Iron + 15];
                }
                else if (_blockDetailType >= COMMON.eBlockDetailType.eBlock_Jewel && _blockDetailType <= COMMON.eBlockDetailType.eBlock_Jewel + 4)
                {
                    m_SpriteRenderer.sprite = m_BlockList_Controller.m_BlockSprite_3x3_List[(int)_blockDetailType - (int)COMMON.eBlockDetailType.eBlock_Jewel + 20];
                }
                #endregion
                break;
            // An unknown shape changes neither life nor sprite, and the collider gets the zero
            // outline built above.
            default:
                break;
        }

        // The shadow mirrors the final body sprite, including one carried over from a previous
        // use.
        m_SpriteShadow.sprite = m_SpriteRenderer.sprite;
        // Replaces the whole first path. The points are in the collider's local space, so they
        // move and scale with the block.
        m_Collider.SetPath(0, _newPos);
        // Position is relative to the parent, unlike the world positions OnDisable uses for its
        // effects.
        transform.localPosition = _pos;
        // m_Life must be between 1 and the number list's length here; for example, life 3 shows
        // m_NumList[2].
        m_LifeSprite.sprite = m_BallController.m_NumList[m_Life - 1];
        // Activated only after every field, sprite and the outline are set.
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Applies _damage hits (default 1), updates the number sprite, and returns the hits left,
    /// never below 0. A bomb block passes its shape and world position to the bomb controller when
    /// the result is 0. Because that check runs on every call that ends at 0, a further hit on a
    /// block already at zero passes it again. This method does not deactivate the block.
    /// </summary>
    public int Get_Life(int _damage=1)
    {
        if(m_BallController == null)
        {
            m_BallController = BallController.Shared;
        }
        if(m_Bomb_Controller == null)
        {
            m_Bomb_Controller = Bomb_Controller.Shared;
        }

        // For example, life 3 with damage 5 gives -2, which is clamped to 0 below; life 3 with
        // damage 1 gives 2 and shows m_NumList[1].
        m_Life -= _damage;
        if (m_Life <= 0)
        {
            m_Life = 0;
            // At zero, index 0 of the number list is shown.
            m_LifeSprite.sprite = m_BallController.m_NumList[m_Life];
            if (m_BlockDetailType == COMMON.eBlockDetailType.eBlock_Bomb)
            {
                // Hands over the block's shape and world position, not the local position
                // Set_Block used.
                m_Bomb_Controller.Set_Bomb(m_BlockType, transform.position);
            }
        }
        else
        {
            m_LifeSprite.sprite = m_BallController.m_NumList[m_Life - 1];
        }
        return m_Life;
    }

    /// <summary>
    /// Pays out the block whenever it is deactivated. Unity calls OnDisable when the object or
    /// component is deactivated, and when it is destroyed while enabled, so every such event awards
    /// score and fever, whether or not a hit caused it.
    /// </summary>
    void OnDisable()
    {
        // Each shared instance is fetched again if missing, since the block may be disabled before
        // Start ever ran.
        if (m_InGame_Manager == null)
        {
            m_InGame_Manager = InGame_Manager.Shared;
        }
        if (m_BlockList_Controller == null)
        {
            m_BlockList_Controller = BlockList_Controller.Shared;
        }
        if (m_InGame_GetScore == null)
        {
            m_InGame_GetScore = InGame_GetScore.Shared;
        }
        if (m_InGame_GetFeverGage == null)
        {
            m_InGame_GetFeverGage = InGame_GetFeverGage.Shared;
        }
        if (m_Effect_Gem_Controller == null)
        {
            m_Effect_Gem_Controller = Effect_Gem_Controller.Shared;
        }
        if (m_Camera_Controller == null)
        {
            m_Camera_Controller = Camera_Controller.Shared;
        }
        if (m_InGame_Gage == null)
        {
            m_InGame_Gage = InGame_Gage.Shared;
        }
        if (m_SoundManager == null)
        {
            m_SoundManager = SoundManager.GetInstance();
        }
        
        // If any shared instance still can't be found, nothing at all is awarded.
        if (m_InGame_Manager == null ||
            m_BlockList_Controller == null ||
            m_InGame_GetScore == null ||
            m_InGame_GetFeverGage == null ||
            m_Effect_Gem_Controller == null ||
            m_Camera_Controller == null ||
            m_InGame_Gage == null ||
            m_SoundManager == null)
        {
            return;
        }

        // Base score by colour family: Normal 1, Heart 2, Glass and item/object blocks 3, Iron 4,
        // Jewel 5; others score 1.
        int _getScore = 1;

        // Kinds outside every listed range keep the starting value of 1.
        if (m_BlockDetailType >= COMMON.eBlockDetailType.eBlock_Normal && m_BlockDetailType <= COMMON.eBlockDetailType.eBlock_Normal + 4)
        {
            _getScore = 1;
        }
        else if (m_BlockDetailType >= COMMON.eBlockDetailType.eBlock_Heart && m_BlockDetailType <= COMMON.eBlockDetailType.eBlock_Heart + 4)
        {
            _getScore = 2;
        }
        else if (m_BlockDetailType >= COMMON.eBlockDetailType.eBlock_Glass && m_BlockDetailType <= COMMON.eBlockDetailType.eBlock_Glass + 4 || m_BlockDetailType >= COMMON.eBlockDetailType.eBlock_Item_Banana && m_BlockDetailType <= COMMON.eBlockDetailType.eBlock_Object_Lightning)
        {
            // Item and object blocks share the Glass score of 3.
            _getScore = 3;
        }
        else if (m_BlockDetailType >= COMMON.eBlockDetailType.eBlock_Iron && m_BlockDetailType <= COMMON.eBlockDetailType.eBlock_Iron + 4)
        {
            _getScore = 4;
        }
        else if (m_BlockDetailType >= COMMON.eBlockDetailType.eBlock_Jewel && m_BlockDetailType <= COMMON.eBlockDetailType.eBlock_Jewel + 4)
        {
            _getScore = 5;
        }

        // Scaled by size: single-cell and L shapes x1, middle x2, big x3, e.g. a big Iron block
        // gives 12.
        if(m_BlockType == COMMON.eBlockType.eBlock_Normal ||
            m_BlockType == COMMON.eBlockType.eBlock_Left_L ||
            m_BlockType == COMMON.eBlockType.eBlock_Right_L)
        {
            // Multiplying by 1 leaves the base unchanged, and an unknown shape also keeps the base
            // score.
            _getScore *= 1;
        }
        else if (m_BlockType == COMMON.eBlockType.eBlock_Normal_Middle)
        {
            _getScore *= 2;
        }
        else if(m_BlockType == COMMON.eBlockType.eBlock_Normal_Big)
        {
            _getScore *= 3;
        }

        // For example, a middle Heart block sends 2 × 2 = 4 and a single-cell Jewel block sends 5.
        m_InGame_GetScore.Get_Score(_getScore);
        // Fever gain per block is 0.001 with no upgrade and 0.0015 at upgrade level 5.
        m_InGame_GetFeverGage.Get_Amount(0.001f + 0.0001f * m_UpGrade_Fever_Appear);
        // Only one payout path runs: a gem, else a ball, else the box rewards and item or object
        // effects. So a block that rolled a gem or ball never triggers a box reward or effect.
        if (m_GemNum > 0)
        {
            // The gem amount (1 to 3) from the roll in Set_Block is released at the block's world
            // position, even after game over.
            m_Effect_Gem_Controller.Set_GetGem(m_GemNum, transform.position);
        }
        else if (m_BallNum > 0)
        {
            // A ball pickup is dropped once the game is over, while a gem pickup above is still
            // granted.
            if (m_InGame_Manager.m_isGameOver == true)
                return;
            m_Effect_Gem_Controller.Set_GetBall(m_BallNum, transform.position);
        }
        else
        {
            // Box rewards run before the game-over check below. A silver box sends 10 gem pickups
            // of 1 or 2 each (10 to 20 in total), and a gold box sends 20 pickups of 2 or 3 each
            // (40 to 60).
            if (m_BlockDetailType == COMMON.eBlockDetailType.eBlock_SilverBox)
            {
                // Both box kinds shake the camera and play the reward sound once, however many
                // pickups are sent.
                m_Camera_Controller.SetDamageShake(false);
                for (int i = 0; i < 10; i++)
                {
                    int _gemNum = UnityEngine.Random.Range(1, 3);
                    m_Effect_Gem_Controller.Set_GetGem(_gemNum, transform.position);
                }

                m_SoundManager.Play_SE(COMMON.eSE.eSE_GetMiniGameReward);
            }
            else if (m_BlockDetailType == COMMON.eBlockDetailType.eBlock_GoldBox)
            {
                m_Camera_Controller.SetDamageShake(false);
                for (int i = 0; i < 20; i++)
                {
                    int _gemNum = UnityEngine.Random.Range(2, 4);
                    m_Effect_Gem_Controller.Set_GetGem(_gemNum, transform.position);
                }

                m_SoundManager.Play_SE(COMMON.eSE.eSE_GetMiniGameReward);
            }

            // Everything below, the item and object effects, is skipped once the game is over.
            if (m_InGame_Manager.m_isGameOver == true)
                return;

            #region 아이템, 블럭에 대한 추가 효과
            // Item blocks from Banana to FootBall hand their kind and world position to the gem
            // effect controller.
            if (m_BlockDetailType >= COMMON.eBlockDetailType.eBlock_Item_Banana && m_BlockDetailType <= COMMON.eBlockDetailType.eBlock_Item_FootBall)
            {
                m_Effect_Gem_Controller.Set_GetItem(m_BlockDetailType, transform.position);
            }
            else if (m_BlockDetailType == COMMON.eBlockDetailType.eBlock_Object_BlackHole)
            {
                if (m_InGame_Manager != null)
                {
                    // Spawns the first object prefab from the list and parents it under the
                    // manager's effect container.
                    GameObject _modeObject = Instantiate(m_BlockList_Controller.m_Item_BlackHole_Object_List[0]) as GameObject;
                    _modeObject.transform.position = transform.position;
                    // SetParent keeps the world position by default, so the spawned object stays
                    // where the block was.
                    _modeObject.transform.SetParent(m_InGame_Manager.m_CreateEffectObject.transform);

                    m_SoundManager.Play_SE(COMMON.eSE.eSE_ShowBlackHole);
                }
            }
            else if (m_BlockDetailType == COMMON.eBlockDetailType.eBlock_Object_BlockUp_1)
            {
                // Assigns rather than adds: one row is 0.15 and three rows are 0.45, and a later
                // BlockUp overwrites the value instead of adding to it.
                m_BlockList_Controller.m_MoveUp = 1f * 0.15f;

                m_SoundManager.Play_SE(COMMON.eSE.eSE_BlockUp);
            }
            else if (m_BlockDetailType == COMMON.eBlockDetailType.eBlock_Object_BlockUp_3)
            {
                m_BlockList_Controller.m_MoveUp = 3 * 0.15f;

                m_SoundManager.Play_SE(COMMON.eSE.eSE_BlockUp);
            }
            else if (m_BlockDetailType == COMMON.eBlockDetailType.eBlock_Object_ScreenDust)
            {
                // The manager flag keeps a second overlay from being created while it is set, and
                // it is set right after the spawn.
                if (m_InGame_Manager.m_isShowScreenDust == false)
                {
                    GameObject _modeObject = Instantiate(m_BlockList_Controller.m_Item_BlackHole_Object_List[1]) as GameObject;
                    // Placed at the world origin rather than at the block, and parented with its
                    // world position kept.
                    _modeObject.transform.position = Vector3.zero;
                    _modeObject.transform.SetParent(m_InGame_Manager.m_CreateEffectObject.transform);

                    m_InGame_Manager.m_isShowScreenDust = true;
                }
            }
            else if (m_BlockDetailType == COMMON.eBlockDetailType.eBlock_Object_BallSpeedUp)
            {
                // Speed buffs and the direction reversal are delegated to the gauge and fever
                // controllers, with no sound played here.
                m_InGame_Gage.Set_SpeedUP();
            }
            else if (m_BlockDetailType == COMMON.eBlockDetailType.eBlock_Object_BallSpeedDown)
            {
                m_InGame_Gage.Set_SpeedDown();
            }
            else if (m_BlockDetailType == COMMON.eBlockDetailType.eBlock_Object_DirectionRevers)
            {
                m_InGame_GetFeverGage.On_DirectionRevers();
            }
            else if (m_BlockDetailType == COMMON.eBlockDetailType.eBlock_Object_BlockLife_9)
            {
                // BlockLife_9 and BlockLife_1 each spawn their own prefab (indices 2 and 3) at the
                // block and play the same sound.
                GameObject _modeObject = Instantiate(m_BlockList_Controller.m_Item_BlackHole_Object_List[2]) as GameObject;
                _modeObject.transform.position = transform.position;
                _modeObject.transform.SetParent(m_InGame_Manager.m_CreateEffectObject.transform);

                m_SoundManager.Play_SE(COMMON.eSE.eSE_Bomb_1);
            }
            else if (m_BlockDetailType == COMMON.eBlockDetailType.eBlock_Object_BlockLife_1)
            {
                GameObject _modeObject = Instantiate(m_BlockList_Controller.m_Item_BlackHole_Object_List[3]) as GameObject;
                _modeObject.transform.position = transform.position;
                _modeObject.transform.SetParent(m_InGame_Manager.m_CreateEffectObject.transform);

                m_SoundManager.Play_SE(COMMON.eSE.eSE_Bomb_1);
            }
            else if (m_BlockDetailType == COMMON.eBlockDetailType.eBlock_Object_PowerBall)
            {
                m_InGame_GetFeverGage.On_PowerBall();
            }
            else if (m_BlockDetailType == COMMON.eBlockDetailType.eBlock_Object_Lightning)
            {
                // Destroys the effect passed in through Set_LightningEffect. The field is not
                // cleared, but Unity's null comparison treats a destroyed object as null, so a
                // later reuse skips the Destroy unless a new effect was set.
                if (m_LightningEffect != null)
                {
                    Destroy(m_LightningEffect);
                }
            }
            #endregion
        }
    }

    /// <summary>
    /// Returns the shape stored by the last Set_Block.
    /// </summary>
    public COMMON.eBlockType Get_BlockType()
    {
        return m_BlockType;
    }

    /// <summary>
    /// Returns the kind stored by the last Set_Block; it is a plain Normal block until then.
    /// </summary>
    public COMMON.eBlockDetailType Get_BlockDetailType()
    {
        return m_BlockDetailType;
    }

    /// <summary>
    /// Overrides the hit count directly, without the level roll or the bomb check. _life must be
    /// from 1 to the number list's length, since m_NumList[_life - 1] is read.
    /// </summary>
    public void Set_Life(int _life)
    {
        if (m_BallController == null)
        {
            m_BallController = BallController.Shared;
        }
        m_Life = _life;
        m_LifeSprite.sprite = m_BallController.m_NumList[m_Life - 1];
    }

    /// <summary>
    /// Stores the effect to be destroyed when a Lightning block pays out. A later call replaces the
    /// reference without destroying the earlier object.
    /// </summary>
    public void Set_LightningEffect(GameObject _LightningEffect)
    {
        m_LightningEffect = _LightningEffect;
    }
}
