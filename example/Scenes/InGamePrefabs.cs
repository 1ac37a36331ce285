/*
 * Builds a fresh set of prefab objects on every call. Each public method makes new Engine.Prefab
 * roots, adds the components and children the game scripts read, fills their fields, and returns
 * one object or a list. Root and Look are the shared first steps, and Ball builds the body that
 * marbles, banana parts and bombs share before the callers add their own parts. A prefab root is
 * never active in the hierarchy and counts as quiet, so scripts added to it get no Awake, OnEnable
 * or Start until a copy is instantiated. When Instantiate copies a tree, references that point
 * inside the tree are remapped to the copy, and shared sprites or other outside objects stay as
 * they are.
 */
using System.Collections.Generic;
using UnityEngine;
using COMMON;

// The prefabs of Scene_InGame (marbles, launchers, item balls, beams, lucky coin, hazards, reward
// popup, number sprites), made fresh on every call as the project's prefab assets would hold them.
// InGame.cs wires them into the scene's fields.
static class InGamePrefabs
{
    /// <summary>
    /// Only the self-active flag changes here, because SetActive's refresh returns at once on a
    /// quiet prefab. The flag matters in the copies: CopyTree gives each copy the same flag, so a
    /// copy starts active or inactive to match.
    /// </summary>
    static GameObject Root(string name, bool active)
    {
        var go = Engine.Prefab(name);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// With no sprite name, the object's own name picks the sprite, so renaming an object here also
    /// changes the sprite it asks Make.Sprite for. LuckyCoin passes a name because its object is
    /// called LuckyCoin_Coin.
    /// </summary>
    static SpriteRenderer Look(GameObject go, string sprite = null)
    {
        var r = go.AddComponent<SpriteRenderer>();
        r.sprite = Make.Sprite(sprite ?? go.name);
        return r;
    }

    // A ball: Player_Ball with its body, collider, sprite, animator, trail child and number child.
    static Player_Ball Ball(GameObject go, eBallType type)
    {
        go.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
        go.AddComponent<CircleCollider2D>();
        Look(go);
        go.AddComponent<Animator>();
        // The SpriteRenderer from Look is the only one on this object, since the number renderer
        // sits on the Num child. That is why GetComponent<SpriteRenderer> on a ball object, as
        // Marbles and Bananas call it, returns the Look renderer.
        var b = go.AddComponent<Player_Ball>();
        b.m_BallType = type;
        b.m_TrailObj = Make.Obj("Trail", go, false);
        b.m_TrailObj.AddComponent<TrailRenderer>();
        b.m_NumSprite = Make.Child<SpriteRenderer>("Num", go);
        return b;
    }

    /// <summary>
    /// This strips by length only and never checks the prefix. For example, eBall_GoldCoin with
    /// "eBall_" gives "GoldCoin", so that marble is named Ball_GoldCoin. A member name shorter than
    /// the prefix makes Substring throw.
    /// </summary>
    static string Member(System.Enum e, string prefix) => e.ToString().Substring(prefix.Length);

    // BallController.m_BallObjectList: eBall_Normal..eBall_GoldCoin, saved inactive.
    public static List<GameObject> Marbles()
    {
        var list = new List<GameObject>();
        // t++ visits every integer value from eBall_Normal to eBall_GoldCoin, so each value in
        // that range gets one marble, in enum order.
        for (var t = eBallType.eBall_Normal; t <= eBallType.eBall_GoldCoin; t++)
        {
            var go = Root("Ball_" + Member(t, "eBall_"), false);
            Ball(go, t);
            // Only the types from eBall_BronzeCoin up to eBall_GoldCoin become coins. Each coin
            // gets a Shadow child and four more sprites named after the object, for example
            // Ball_GoldCoin_1 to Ball_GoldCoin_4.
            if (t >= eBallType.eBall_BronzeCoin)
            {
                var coin = go.AddComponent<CoinBall>();
                coin.m_Sprite = go.GetComponent<SpriteRenderer>();
                coin.m_Shadow = Make.Child<SpriteRenderer>("Shadow", go);
                for (int i = 1; i <= 4; i++) coin.m_SpriteList.Add(Make.Sprite(go.name + "_" + i));
            }
            list.Add(go);
        }
        return list;
    }

    // InGame_DeviceController.m_DeviceObjectList: eDevice_Normal..eDevice_Fedora.
    public static List<GameObject> Devices()
    {
        var list = new List<GameObject>();
        for (var t = eDeviceType.eDevice_Normal; t <= eDeviceType.eDevice_Fedora; t++)
        {
            var go = Root("Device_" + Member(t, "eDevice_"), true);
            Look(go);
            list.Add(go);
        }
        return list;
    }

    // BallController.m_BananaList: the fruit split into inactive sub-balls on their first hit.
    public static List<GameObject> Bananas()
    {
        var list = new List<GameObject>();
        for (var t = eBallType.eBall_Banana; t <= eBallType.eBall_Note; t++)
        {
            var go = Root("Ball_" + Member(t, "eBall_"), false);
            // The outer ball is always typed eBall_Banana, whatever t is. Only its three sub-balls
            // carry t, for example Ball_Note_Sub_1 to _3, and m_SubBall_List holds exactly those
            // three.
            var b = Ball(go, eBallType.eBall_Banana);
            var balls = new List<Player_Ball> { b };
            for (int i = 1; i <= 3; i++)
            {
                var sub = Ball(Make.Obj(go.name + "_Sub_" + i, go, false), t);
                b.m_SubBall_List.Add(sub);
                balls.Add(sub);
            }
            // For the note variant, all four balls, the outer one included, get a Note_Sub. Each
            // Note_Sub is wired to that ball's own sprite and to the TrailRenderer on its Trail
            // child.
            if (t == eBallType.eBall_Note)
                foreach (var n in balls)
                {
                    var note = n.gameObject.AddComponent<Note_Sub>();
                    note.m_Sprite = n.GetComponent<SpriteRenderer>();
                    note.m_TrailRenderer = n.m_TrailObj.GetComponent<TrailRenderer>();
                }
            list.Add(go);
        }
        return list;
    }

    // BallController.m_BombList: all of type eBall_Bomb (one hit, then a 9x9 blast).
    public static List<GameObject> Bombs()
    {
        var list = new List<GameObject>();
        foreach (var n in new[] { "Pig", "Balloon", "Box", "Dynamite", "BearHand", "DogSkull", "FootBall" })
        {
            var go = Root("Ball_Boom_" + n, false);
            Ball(go, eBallType.eBall_Bomb);
            list.Add(go);
        }
        return list;
    }

    // InGame_Manager.m_BeamList: eBall_Beam..eBall_Beam_6, in the reset state Player_Beam.OnDisable sets.
    public static List<GameObject> Beams()
    {
        var list = new List<GameObject>();
        for (var t = eBallType.eBall_Beam; t <= eBallType.eBall_Beam_6; t++)
        {
            // The object is named by the enum member alone, so eBall_Beam_6 gives Beam_6. The same
            // name builds the clip name SE_Beam_6.
            var go = Root(Member(t, "eBall_"), true);
            go.transform.localPosition = new Vector3(0, 1.862f, -2);
            go.transform.localScale = new Vector3(1, 0, 1);
            go.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
            go.AddComponent<BoxCollider2D>();
            // One EndTarget transform and one LineRenderer serve both Player_Beam and
            // InGame_LaserBeam. Both sit inside this tree, so in an instantiated beam the two
            // scripts point at the copy's shared pair.
            var end = Make.Obj("EndTarget", go).transform;
            end.localPosition = new Vector3(0, 0, 2);
            var line = Make.Child<LineRenderer>("Line", go);
            line.sharedMaterial = new Material();
            line.startWidth = line.endWidth = 5f;
            var beam = go.AddComponent<Player_Beam>();
            beam.m_BeamEndTargetObject = end;
            beam.m_LineBeam = line;
            beam.m_AudioSource = go.AddComponent<AudioSource>();
            beam.m_AudioSource.clip = Make.Clip("SE_" + go.name, 10f);
            var laser = go.AddComponent<InGame_LaserBeam>();
            laser.beamStart = Make.Obj("BeamStart", go);
            laser.beamEnd = Make.Obj("BeamEnd", go);
            laser.line = line;
            laser.m_Beam_EndTarget_Object = end;
            list.Add(go);
        }
        return list;
    }

    // BallController.m_PowerBallLine: attached to a marble while the power ball is on.
    public static GameObject PowerBallLine()
    {
        var go = Root("PowerBallLine", true);
        Look(go);
        return go;
    }

    // InGame_Manager.m_LuckyCoin: the rig; its direct child is the coin, flying left or right.
    public static GameObject LuckyCoin()
    {
        var root = Root("LuckyCoin", true);
        var go = Make.Obj("LuckyCoin_Coin", root);
        go.tag = "LuckyCoin";
        Look(go, "LuckyCoin");
        var c = go.AddComponent<InGame_LuckyCoin>();
        c.m_collider = go.AddComponent<CircleCollider2D>();
        c.m_StarEffect = Make.Obj("StarEffect", go, false);
        c.m_GetEffect = Make.Obj("GetEffect", root, false);
        // The list holds six entries, three for each side (_isLeft, _isRight). Each side gets
        // Show_StarEffect at 0.3, Hide_StarEffect at 1 and Del_Object at 3.
        var events = new List<(string, string, float)>();
        foreach (var side in new[] { "_isLeft", "_isRight" })
            events.AddRange(new[] { (side, "Show_StarEffect", 0.3f), (side, "Hide_StarEffect", 1f), (side, "Del_Object", 3f) });
        c.m_Animator = Make.Animator(go, events.ToArray());
        // Get_LuckyCoin is a separate prefab root outside the returned rig. A copy of the rig
        // therefore keeps m_GetLuckCoin pointing at this one object rather than a copy, while
        // m_GetEffect, which sits inside the rig, is remapped.
        var get = Root("Get_LuckyCoin", true);
        get.AddComponent<Get_LuckyCoin>().m_Count = Make.Child<SpriteRenderer>("Count", get);
        c.m_GetLuckCoin = get;
        return root;
    }

    // BlockList_Controller.m_Item_BlackHole_Object_List: black hole, screen dust, life 9, life 1, lightning.
    public static List<GameObject> Hazards()
    {
        var hole = Root("BlackHole", true);
        Look(hole);
        hole.AddComponent<InGame_BlackHole>();
        Make.Animator(hole, ((string)null, "Destroy_Object", 5f));
        // The black hole's root has no collider of its own. Contacts go through the trigger on
        // this child, which is tagged BlackHole.
        var core = Make.Obj("BlackHole_Core", hole);
        core.tag = "BlackHole";
        core.AddComponent<CircleCollider2D>().isTrigger = true;

        var dust = Root("ScreenDust", true);
        Look(dust);
        dust.AddComponent<Effect_ScreenDust>();
        Make.Animator(dust, ((string)null, "Show_Sound", 0.1f), ((string)null, "Destroy_Dust", 3f));

        var list = new List<GameObject> { hole, dust };
        // Both life effects use the same Life_9_Effect script and differ only in m_Life and in
        // their names, Life_9_Effect and Life_1_Effect.
        foreach (var life in new[] { 9, 1 })
        {
            var go = Root("Life_" + life + "_Effect", true);
            Look(go);
            go.AddComponent<CircleCollider2D>();
            go.AddComponent<Rigidbody2D>();
            go.AddComponent<Life_9_Effect>().m_Life = life;
            list.Add(go);
        }

        var bolt = Root("Lightning", true);
        var l = bolt.AddComponent<LightningEffect>();
        // The edge collider and the Lightning tag sit on the Lightning_Host child, while the
        // script and m_Target stay on and under the root.
        var host = Make.Obj("Lightning_Host", bolt);
        host.tag = "Lightning";
        l.m_Host = host.transform;
        l.m_EdgeCollider2D = host.AddComponent<EdgeCollider2D>();
        l.m_EdgeCollider2D.isTrigger = true;
        l.m_Target = Make.Obj("Lightning_Target", bolt).transform;
        list.Add(bolt);
        return list;
    }

    // Effect_Controller.m_Ball_Lightning_Effect.
    public static GameObject BallLightningEffect()
    {
        var go = Root("Ball_Lightning_Effect", true);
        Look(go);
        return go;
    }

    // InGame_Result.m_AchivementsRewardPopup: the root is destroyed when the popup hides, and its
    // OnDestroy asks the result screen for the next reward. Close button: Hide_Popup on
    // "Popup_Achivements_Object".
    public static GameObject AchievementsRewardPopup()
    {
        var root = Root("Popup_Achivements", true);
        var p = Make.Popup<InGame_PopupAchivements>(root, "Popup_Achivements_Object", true);
        var go = p.gameObject;
        p.m_Title = Make.Word("Title", go, "#Achivements_Title");
        p.m_TitleShadow = Make.Word("TitleShadow", go, "#Achivements_Title");
        p.m_BallName = Make.Label("BallName", go);
        p.m_BallNameShadow = Make.Label("BallNameShadow", go);
        p.m_Icon = Make.Sprite2D("Icon", go);
        p.m_IconShadow = Make.Sprite2D("IconShadow", go);
        p.m_Text = Make.Label("Text", go);
        p.m_TextShadow = Make.Label("TextShadow", go);
        // The list holds eight sprites in a fixed order: four ball names, then four device names,
        // each passed to Make.Sprite as written.
        foreach (var n in new[] { "Ball_Twin", "Ball_Heart", "Ball_Clover", "Ball_Dog",
                                  "Device_DeveloperHand", "Device_PiratesCap", "Device_LightUp", "Device_Armor" })
            p.m_ItemSpriteList.Add(Make.Sprite(n));
        return root;
    }

    // BallController.m_NumList: number n at index n-1.
    public static List<Sprite> NumberSprites()
    {
        var list = new List<Sprite>();
        // The list has exactly ten entries, so the number 0 or any number above 10 falls outside
        // it.
        for (int n = 1; n <= 10; n++) list.Add(Make.Sprite("Num_" + n));
        return list;
    }
}
