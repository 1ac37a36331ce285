using System.Collections.Generic;
using UnityEngine;
using COMMON;

// Scene_InGame: the board (block rows, walls, kill zone, death line, all-clear probe, bombs),
// the launcher (touch, balls, device), the effect pools, the in-game UI, the pause popup, the
// result screen and the bonus round. The prefabs come from InGamePrefabs.
//
// Buttons (press OBJECT METHOD):
//   InGame_Manager: Show_PausePopup, PausePopup_Continue, Set_Replay, Set_Home, Set_Shop
//   InGame_ItemFrame Use_Item; FeverBuyButton Set_Fever; GameOver_Time Show_Video
//   InGame_Result: Set_Video_Double, Get_DoubleCoin, Show_Ranking, Show_StarLink
//   Button_Infinite_Double Show_Popup (opens the double-coin popup)
//   Popup_DoubleCoin_Object / Popup_Review_Object / Popup_BuyFailed_Object Hide_Popup
// Contacts (hit A B): Block_<row>_<B|M|S>_<i>, Left_Wall, Right_Wall, Die, Block_Die,
//   Block_CheckCollider, Bomb_0..2, and in the bonus round Video, Gem_2, Silver, Gold.
static partial class Scenes
{
    // Where the launcher sits: balls start here and the aim is measured from here.
    static readonly Vector3 InGameLauncherPos = new Vector3(0f, 2.2f, 0f);

    public static void InGame()
    {
        // The manager comes first: its Awake runs first (the others fetch InGame_Manager.Shared
        // lazily), and on unload it goes first, so Block.OnDisable pays no rewards then.
        var managerGo = Make.Obj("InGame_Manager");
        var manager = Make.Add<InGame_Manager>(managerGo);

        // ---- camera and UI root ----
        var camGo = Make.Obj("Main Camera");
        camGo.tag = "MainCamera";
        camGo.transform.localPosition = new Vector3(0f, 0f, -10f);
        Make.Add<Camera>(camGo);
        var camCtl = Make.Add<Camera_Controller>(camGo);

        var ui = Make.Obj("UI Root");
        camCtl.m_UIBottom = Make.Obj("UI_Bottom", ui).transform;

        // ---- background and fever visuals ----
        manager.m_BG_Effect = Make.Obj("BG_Effect");
        Make.Add<BG_Ani>(manager.m_BG_Effect).m_BG = Make.Add<SpriteRenderer>(manager.m_BG_Effect);
        manager.m_FeverBG = Make.Obj("Fever_BG", null, false);
        manager.m_FeverEffect = Make.Obj("Fever_Effect", null, false);
        Make.Add<ParticleSystem>(manager.m_FeverEffect);
        manager.m_FeverEffectText = Make.Obj("Fever_Text", ui, false);
        manager.m_Tuto_Beam = Make.Obj("Tuto_Beam", ui, false);
        manager.m_CreateEffectObject = Make.Obj("CreateEffect");
        manager.m_BeamList = InGamePrefabs.Beams();
        manager.m_LuckyCoin = InGamePrefabs.LuckyCoin();

        // ---- top menu: gem and score counters ----
        var top = Make.Obj("Top_Menu", ui);
        manager.m_Top_Menu = top;
        manager.m_TopMenuAni = Make.Animator(top);

        var getGemGo = Make.Obj("InGame_GetGem", top);
        var getGem = Make.Add<InGame_GetGem>(getGemGo);
        getGem.m_Animator = Make.Animator(getGemGo);
        getGem.m_Label = getGem.m_ShadowLabel = Make.Label("Gem", getGemGo);

        var getScoreGo = Make.Obj("InGame_GetScore", top);
        var getScore = Make.Add<InGame_GetScore>(getScoreGo);
        getScore.m_Animator = Make.Animator(getScoreGo);
        getScore.m_Label = getScore.m_ShadowLabel = Make.Label("Score", getScoreGo);

        // ---- ball gauge: Animator on the grand-parent, scaled holder as parent ----
        var gageRoot = Make.Obj("BallGage", ui);
        Make.Animator(gageRoot);
        manager.m_BallGage = gageRoot;
        var gageGo = Make.Obj("InGame_Gage", Make.Obj("BallGage_Holder", gageRoot));
        var gage = Make.Add<InGame_Gage>(gageGo);
        gage.m_Gage = gage.m_GageShadow = Make.Sprite2D("Gage", gageGo);
        gage.m_Ball = Make.Sprite2D("Gage_Ball", gageGo);
        gage.m_MiniGameBall = Make.Sprite("MiniGameBall");
        gage.m_EffectSprite = IGSprites("Gage", "Normal", "SpeedUp", "SpeedDown");
        gage.m_EffectObject = new List<UI2DSprite> {
            Make.Sprite2D("Gage_SpeedUp", gageGo, false), Make.Sprite2D("Gage_SpeedDown", gageGo, false) };
        gage.m_BallCountLabel = gage.m_BallCountLabelShadow = Make.Label("BallCount", gageGo);

        var getBallGo = Make.Obj("InGame_GetBall", ui);
        Make.Add<InGame_GetBall>(getBallGo).m_Animator = Make.Animator(getBallGo);

        // ---- fever gauge (stays active: its coroutines start on it) and the fever buy button ----
        var feverGo = Make.Obj("InGame_GetFeverGage", ui);
        var fever = Make.Add<InGame_GetFeverGage>(feverGo);
        fever.m_GageIn = Make.Sprite2D("FeverGage_In", feverGo);
        fever.m_GageEffect = Make.Sprite2D("FeverGage_Effect", feverGo);
        fever.m_DirectionRevers = fever.m_DirectionReversShadow = Make.Sprite2D("Icon_DirectionRevers", feverGo, false);
        fever.m_PowerBall = fever.m_PowerBallShadow = Make.Sprite2D("Icon_PowerBall", feverGo, false);

        var feverBuyGo = Make.Obj("FeverBuyButton", ui);
        var feverBuy = Make.Add<InGame_FeverBuyButton>(feverBuyGo);
        feverBuy.m_Beam = Make.Sprite2D("FeverBuy_Beam", feverBuyGo);
        feverBuy.m_BeamIconList = IGSprites("Icon", "Beam", "Beam_2", "Beam_3", "Beam_4", "Beam_5", "Beam_6");

        // ---- item frame: its default (hidden) state has scale 0, which lets the game end; the
        // show clip ends at full size (an item held holds off the game over), the hide clip at 0 ----
        var itemGo = Make.Obj("InGame_ItemFrame", ui);
        itemGo.transform.localScale = new Vector3(0f, 0f, 1f);
        var item = Make.Add<InGame_ItemFrame>(itemGo);
        item.m_Animator = Make.Animator(itemGo, ("_isShow", "Frame_Shown", 0.3f), ("_isHide", "Frame_Hidden", 0.3f));
        Make.Add<InGame_FrameScale>(itemGo);
        item.m_ItemIcon = item.m_ItemShadowIcon = Make.Sprite2D("Item_Icon", itemGo);
        item.m_TutoItem = Make.Obj("Tuto_Item", itemGo, false);
        item.m_BananaSpriteList = IGBananaSprites();
        item.m_BombSpriteList = IGBombSprites();

        // ---- level banner ----
        var levelGo = Make.Obj("InGame_Level", ui);
        var level = Make.Add<InGame_Level>(levelGo);
        level.m_Level = level.m_LevelShadow = Make.Label("Level", levelGo);
        manager.m_LevelEffect = level;

        // ---- all-clear banner, pause popup, continue countdown ----
        var clear = Make.Obj("Clear", ui, false);
        manager.m_InGamePause_Popup = Make.Obj("InGame_Pause_Popup", ui, false);

        var overTimeGo = Make.Obj("GameOver_Time", ui, false);
        Make.Add<InGame_GameOverTime>(overTimeGo).m_Icon_Time = Make.Sprite2D("GameOver_TimeGage", overTimeGo);

        // ---- launcher: touch + aim line, ball pool, device ----
        var touchGo = Make.Obj("TouchController");
        touchGo.transform.localPosition = InGameLauncherPos;
        var touch = Make.Add<TouchController>(touchGo);
        var line = Make.Add<LineRenderer>(touchGo);
        line.positionCount = 2;
        line.SetPosition(0, Vector3.zero);
        line.SetPosition(1, new Vector3(0f, -8f, 1f));
        line.startColor = new Color(0f, 97f / 255f, 1f, 1f);
        line.endColor = new Color(0f, 160f / 255f, 1f, 0f);
        touch.m_LineRenderer = line;

        var ballGo = Make.Obj("BallController");
        ballGo.transform.localPosition = InGameLauncherPos;
        var balls = Make.Add<BallController>(ballGo);
        balls.m_BallObjectList = InGamePrefabs.Marbles();
        balls.m_BananaList = InGamePrefabs.Bananas();
        balls.m_BombList = InGamePrefabs.Bombs();
        balls.m_PowerBallLine = InGamePrefabs.PowerBallLine();
        balls.m_NumList = InGamePrefabs.NumberSprites();
        balls.m_GameOver_Time = overTimeGo;
        balls.m_EffectGameOver = Make.Obj("Effect_GameOver", null, false);
        touch.m_BallController = balls;
        manager.m_BallController = ballGo;

        var deviceGo = Make.Obj("Device");
        deviceGo.transform.localPosition = InGameLauncherPos;
        Make.Add<InGame_DeviceController>(deviceGo).m_DeviceObjectList = InGamePrefabs.Devices();
        manager.m_Controller_Device = deviceGo;

        // ---- board edges: walls, kill zone under the board, death line above it ----
        IGCollider("Left_Wall", new Vector3(-1.35f, 0f, 0f), "Left_Wall");
        IGCollider("Right_Wall", new Vector3(1.35f, 0f, 0f), "Right_Wall");
        IGCollider("Die", new Vector3(0f, -5.2f, 0f), "Die");

        var dieLine = IGCollider("Block_Die", new Vector3(0f, 1.6f, 0f), null);
        dieLine.GetComponent<BoxCollider2D>().isTrigger = true;
        IGKinematic(dieLine);
        Make.Add<Block_Die>(dieLine);
        manager.m_Block_Die = dieLine;

        // ---- block field: exactly 10 rows of 2 big, 3 middle and 27 small blocks ----
        var fieldGo = Make.Obj("BlockList_Controller");
        var field = Make.Add<BlockList_Controller>(fieldGo);
        for (int r = 0; r < 10; r++)
        {
            var rowGo = Make.Obj("BlockList_" + r, fieldGo);
            rowGo.transform.localPosition = new Vector3(0f, -1.4f - 0.45f * r, -1f);
            var row = Make.Add<BlockList>(rowGo);
            for (int i = 0; i < 2; i++) row.m_Block_Big_List.Add(IGBlock(rowGo, r, "B", i, eBlockType.eBlock_Normal_Big));
            for (int i = 0; i < 3; i++) row.m_Block_Middle_List.Add(IGBlock(rowGo, r, "M", i, eBlockType.eBlock_Normal_Middle));
            for (int i = 0; i < 27; i++) row.m_Block_List.Add(IGBlock(rowGo, r, "S", i, eBlockType.eBlock_Normal));
            field.m_BlockList.Add(row);
        }
        // 5 colour groups x 5 levels per shape
        field.m_BlockSprite_1_List = IGSprites("Block_1", 25);
        field.m_BlockSprite_1_Left_L_List = IGSprites("Block_Left_L", 25);
        field.m_BlockSprite_2_Right_L_List = IGSprites("Block_Right_L", 25);
        field.m_BlockSprite_2x2_List = IGSprites("Block_2x2", 25);
        field.m_BlockSprite_3x3_List = IGSprites("Block_3x3", 25);
        field.m_SpecialBlockSprite_1x1_List = IGSprites("Special_1x1", "Bomb", "Object");
        field.m_SpecialBlockSprite_2x2_List = IGSprites("Special_2x2", "Bomb", "FruitItem", "BombItem", "Object", "Gold", "Silver");
        field.m_SpecialBlockSprite_3x3_List = IGSprites("Special_3x3", "Bomb", "BlackHole", "GoldBox");
        field.m_BallSprite = Make.Sprite("Icon_Ball");
        field.m_GemSprite_List = IGSprites("Gem", "1", "2", "3");
        field.m_Item_Banana_Sprite_List = IGBananaSprites();
        field.m_Item_Bomb_Sprite_List = IGBombSprites();
        field.m_Item_Buff_Sprite_List = IGSprites("Buff", "None", "BallSpeedUp", "BlockLife_1", "PowerBall");
        field.m_Item_BlackHole_Sprite_List = IGSprites("Debuff", "BlackHole", "BlockUp", "ScreenDust",
            "BallSpeedDown", "DirectionRevers", "BlockLife_9", "Lightning");
        field.m_Item_BlackHole_Object_List = InGamePrefabs.Hazards();

        // ---- all-clear probe (switched on by its controller for each sweep) ----
        var checkGo = Make.Obj("Block_Check_Contoller");
        var probeGo = Make.Obj("Block_CheckCollider", checkGo, false);
        var probeBox = Make.Add<BoxCollider2D>(probeGo);
        IGKinematic(probeGo);
        var probe = Make.Add<Block_CheckCollider>(probeGo);
        probe.m_BoxCollider2D = probeBox;
        probe.m_Clear = clear;
        Make.Add<Block_Check_Contoller>(checkGo).m_BlockCheckCollider = probeGo;

        // ---- bombs: blast objects and the effects (each switches itself off) ----
        var bombGo = Make.Obj("Bomb_Controller");
        var bombs = Make.Add<Bomb_Controller>(bombGo);
        for (int i = 0; i < 3; i++)
        {
            var b = Make.Obj("Bomb_" + i, bombGo, false);
            Make.Add<BoxCollider2D>(b);
            IGKinematic(b);
            bombs.m_BombList.Add(Make.Add<Bomb>(b));
            bombs.m_Bomb2x2EffectList.Add(IGEffect("Bomb_Effect_2x2_" + i, bombGo));
            bombs.m_Bomb3x3EffectList.Add(IGEffect("Bomb_Effect_3x3_" + i, bombGo));
        }

        // ---- block-break particles ----
        var effectGo = Make.Obj("Effect_Controller");
        var effects = Make.Add<Effect_Controller>(effectGo);
        for (int i = 0; i < 10; i++)
        {
            // one-shot bursts, so a system is free again once it has played
            var ps = Make.Child<ParticleSystem>("Block_Effect_" + i, effectGo, false);
            var main = ps.main;
            main.loop = false;
            main.duration = 1f;
            effects.m_EffectList.Add(ps);
        }
        effects.m_Ball_Lightning_Effect = InGamePrefabs.BallLightningEffect();

        // ---- flying pickups: pool of 60 and the UI points they fly to (z -5, as they fly) ----
        var gemCtlGo = Make.Obj("Effect_Gem_Controller");
        var gems = Make.Add<Effect_Gem_Controller>(gemCtlGo);
        gems.m_GemSpriteList = IGSprites("Gem", "1", "2", "3");
        gems.m_BananaSpriteList = IGBananaSprites();
        gems.m_BombSpriteList = IGBombSprites();
        gems.UI_GemPos = IGPoint("UI_GemPos", gemCtlGo, new Vector3(-0.9f, 4.3f, -5f));
        gems.UI_BallPos = IGPoint("UI_BallPos", gemCtlGo, new Vector3(0.9f, 4.3f, -5f));
        gems.UI_ItemPos = IGPoint("UI_ItemPos", gemCtlGo, new Vector3(0.9f, 3.6f, -5f));
        var pool = Make.Obj("Effect_Gem_Pool", gemCtlGo);
        for (int i = 0; i < 60; i++)
        {
            var g = Make.Obj("Effect_Gem_" + i, pool, false);
            var eg = Make.Add<Effect_Gem>(g);
            eg.m_GemSprite = eg.m_ShadowSprite = Make.Add<SpriteRenderer>(g);
            eg.m_TrailRenderer = Make.Add<TrailRenderer>(g);
            gems.m_GemList.Add(eg);
        }

        // ---- bonus round (lucky coins): four targets, found by name ----
        var miniGo = Make.Obj("MiniGame", null, false);
        var mini = Make.Add<MiniGame_Controller>(miniGo);
        Make.Animator(miniGo, (null, "Show_Sound", 0.3f));
        mini.m_InGame_Gage = gage;
        mini.m_Gem_1 = IGTarget("Video", miniGo);
        mini.m_Gem_2 = IGTarget("Gem_2", miniGo);
        mini.m_Gem_Silver = IGTarget("Silver", miniGo);
        mini.m_Gem_Gold = IGTarget("Gold", miniGo);
        manager.m_MiniGame = miniGo;

        // ---- result screen: the gem bank (Shop_MyGem_Controller) sits on the same object and is
        // added first, so it loads "MyGem" on activation before InGame_Result.OnEnable banks ----
        var resGo = Make.Obj("InGame_Result", ui, false);
        var bank = Make.Add<Shop_MyGem_Controller>(resGo);
        var res = Make.Add<InGame_Result>(resGo);
        Make.Animator(resGo, (null, "Result_Sound", 0.2f), (null, "Result_AniEnd", 0.6f));
        manager.m_InGame_Result = resGo;
        res.m_GameOverTime = overTimeGo;
        res.m_MyGemController = bank;
        res.m_MyGem = res.m_MyShadow = Make.Label("Result_MyGem", resGo);
        bank.m_GemText = bank.m_GemShadowText = res.m_MyGem;
        res.m_Score = res.m_ScoreShadow = Make.Label("Result_Score", resGo);
        var gemRow = Make.Obj("Result_GemRow", resGo);
        gemRow.transform.localPosition = new Vector3(-60f, -100f, 0f);
        res.m_Gem = res.m_GemShadow = Make.Label("Result_Gem", gemRow);
        res.m_BestScore = res.m_BestScore_Shadow = Make.Label("Result_BestScore", resGo);
        res.m_TitleBest = Make.Obj("Title_Best", resGo, false);
        res.m_ShopMark = Make.Obj("ShopMark", resGo, false);
        res.m_Effect_Double = Make.Obj("Effect_Double", resGo, false);
        res.m_Button_Double = Make.Obj("Button_Double", resGo);
        res.m_Button_Infinite_Double = Make.Obj("Button_Infinite_Double", resGo);
        res.m_AchivementsRewardPopup = InGamePrefabs.AchievementsRewardPopup();

        (res.m_UI_Popup_BuyLoding, res.m_UI_Popup_BuyFailed) = Make.StorePopups(ui);
        res.m_DoubleCoinPopup = Make.Popup<UI_Popup_Base>("Popup_DoubleCoin", "Popup_DoubleCoin_Object", ui);
        res.m_ReviewPopup = Make.Popup<UI_Popup_Base>("Popup_Review", "Popup_Review_Object", ui);
        Make.Add<PopupButton>(res.m_Button_Infinite_Double).m_Popup = res.m_DoubleCoinPopup;

        Make.SceneChange(ui);
    }

    static List<Sprite> IGSprites(string prefix, int count)
    {
        var l = new List<Sprite>();
        for (int i = 0; i < count; i++) l.Add(Make.Sprite(prefix + "_" + i));
        return l;
    }

    static List<Sprite> IGSprites(string prefix, params string[] names)
    {
        var l = new List<Sprite>();
        foreach (var n in names) l.Add(Make.Sprite(prefix + "_" + n));
        return l;
    }

    // Item icons in eBlock_Item_Banana.. and eBlock_Item_Bomb.. order.
    static List<Sprite> IGBananaSprites() =>
        IGSprites("Item", "Banana", "Boomerang", "Apple", "Chicken", "WaterMelon", "MagicCap", "Note");
    static List<Sprite> IGBombSprites() =>
        IGSprites("Item", "Bomb", "Balloon", "Box", "Dynamite", "BearHand", "DogSkull", "FootBall");

    // One pooled block: inactive, tagged, with its polygon collider, sprite, life number and gem icon.
    static Block IGBlock(GameObject row, int r, string kind, int i, eBlockType type)
    {
        var go = Make.Obj("Block_" + r + "_" + kind + "_" + i, row, false);
        go.tag = "Block_Normal";
        var b = Make.Add<Block>(go);
        b.m_BlockType = type;
        b.m_SpriteRenderer = b.m_SpriteShadow = Make.Add<SpriteRenderer>(go);
        b.m_Collider = Make.Add<PolygonCollider2D>(go);
        b.m_LifeSprite = Make.Child<SpriteRenderer>("Life", go);
        b.m_GemSprite = Make.Child<SpriteRenderer>("Gem", go, false);
        return b;
    }

    static GameObject IGCollider(string name, Vector3 pos, string tag)
    {
        var go = Make.Obj(name);
        go.transform.localPosition = pos;
        if (tag != null) go.tag = tag;
        Make.Add<BoxCollider2D>(go);
        return go;
    }

    static void IGKinematic(GameObject go) => Make.Add<Rigidbody2D>(go).bodyType = RigidbodyType2D.Kinematic;

    static GameObject IGEffect(string name, GameObject parent)
    {
        var go = Make.Obj(name, parent, false);
        Make.Add<ParticleSystem>(go);
        Make.Add<InGame_AutoOff>(go);
        return go;
    }

    static Transform IGPoint(string name, GameObject parent, Vector3 pos)
    {
        var go = Make.Obj(name, parent);
        go.transform.localPosition = pos;
        return go.transform;
    }

    static Transform IGTarget(string name, GameObject parent)
    {
        var go = Make.Obj(name, parent);
        Make.Add<SpriteRenderer>(go);
        Make.Add<BoxCollider2D>(go);
        return go.transform;
    }

    // A one-shot effect that switches itself off when its clip ends (as Unity's particle
    // "stop action: disable" does), so the next SetActive(true) plays it again.
    sealed class InGame_AutoOff : MonoBehaviour
    {
        void OnEnable() { Invoke("Off", 0.5f); }
        void Off() { gameObject.SetActive(false); }
    }

    // The item frame's show and hide clips: the scale they end at.
    sealed class InGame_FrameScale : MonoBehaviour
    {
        void Frame_Shown() { transform.localScale = Vector3.one; }
        void Frame_Hidden() { transform.localScale = new Vector3(0f, 0f, 1f); }
    }
}
