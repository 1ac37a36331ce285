/*
 * These tests drive the in-game scene through Play commands (touch, drag, release, hit, press) and
 * advance the game clock with Engine, then check printed lines, pools and object state. Until,
 * Hit, Break, Place and ClearBoard build on one another. Place forces a block's type and pickup in
 * a row. Break waits for a ready ball, shoots it into the given blocks and then into Die.
 * ClearBoard shoots until no block is left. Each test starts with Play.InGame, optionally with
 * saved values, and any Place must come after it and before the shot that hits the block.
 */
using System.Linq;
using COMMON;
using UnityEngine;
using Xunit;

// Issue 4: in-game play from the title: aim, shoot, blocks, rewards, rows, items, hazards, lucky coin.
public class PlayTests
{
    /// <summary>
    /// The hit commands and GameObject.Find name the normal ball by this clone name, so they act on
    /// whichever active normal ball Find returns.
    /// </summary>
    const string Ball = "Ball_Normal(Clone)";

    /// <summary>
    /// The deadline is fixed from Time.time on entry and the engine is stepped one frame at a time,
    /// so the wait ends on the first frame where done holds, or after the given game time. A
    /// condition that never holds only costs the timeout and fails nothing by itself.
    /// </summary>
    static void Until(System.Func<bool> done, float seconds)
    {
        for (float t = Time.time + seconds; !done() && Time.time < t;) Engine.Step();
    }

    /// <summary>
    /// The hit commands are sent in argument order and name each target by its GameObject name.
    /// Order matters, since each hit takes life from a block and a breaking hit parks the ball.
    /// </summary>
    static void Hit(string ball, params Component[] targets)
    {
        foreach (var t in targets) Play.Do("hit " + ball + " " + t.name);
    }

    // A new ball breaks the blocks (4 hits at most) and drops out into the pool.
    static void Break(params Block[] blocks)
    {
        // A release while the gauge is not ready fires nothing, so the shot waits up to 2 s for a
        // ready gauge and a findable normal ball.
        Until(() => InGame_Gage.Shared.Get_Ready() && GameObject.Find(Ball) != null, 2f);
        Play.Shoot();
        Hit(Ball, blocks);
        // The 0.6 s run covers the ball's return after Die; the breaking-hit test finds a parked
        // ball inactive after the same 0.6 s.
        Play.Do("hit " + Ball + " Die");
        Engine.Run(0.6f);
    }

    // What a block holds comes by chance (the rows reseed from the clock), so a test puts the block
    // it needs in a row as BlockList does, with Block.Set_Block (rolled again until it carries the
    // pickup asked for).
    static Block Place(eBlockType shape, eBlockDetailType detail, int row = 0, string carrying = null)
    {
        // Big and middle blocks come from their own lists in the row and every other shape from
        // m_Block_List, and the first block of that list is always the one used.
        var r = BlockList_Controller.Shared.m_BlockList[row];
        var b = (shape == eBlockType.eBlock_Normal_Big ? r.m_Block_Big_List
            : shape == eBlockType.eBlock_Normal_Middle ? r.m_Block_Middle_List : r.m_Block_List)[0];
        // An active block keeps its place, and an inactive one is put at a fixed local position,
        // so the placed block is always set somewhere in the row.
        var pos = b.gameObject.activeSelf ? b.transform.localPosition : new Vector3(0f, 0.15f, -3f);
        // Set_Block runs at least once. When a pickup is asked for, it runs again until the gem
        // sprite is active and its sprite name starts with that prefix.
        do b.Set_Block(shape, pos, detail);
        while (carrying != null && !(b.m_GemSprite.gameObject.activeSelf && b.m_GemSprite.sprite.name.StartsWith(carrying)));
        return b;
    }

    // Top row first, 9 hits a ball (with the collision upgrade), each ball back in the pool first.
    static void ClearBoard()
    {
        // The active blocks are read again before every shot, and the loop ends when none are
        // left. Each round waits 0.5 s for the last ball, up to 1 s for the gauge, then hits at
        // most 9 blocks. For example, 20 blocks take three shots of 9, 9 and 2.
        for (Block[] left; (left = Play.Blocks()).Length > 0;)
        {
            Engine.Run(0.5f);
            Until(InGame_Gage.Shared.Get_Ready, 1f);
            Play.Shoot();
            Hit(Ball, left.Take(9).ToArray());
        }
    }

    [Fact] // 1
    public void SceneStartsWithTheSavedUpgradesMarbleLauncherGaugeAndFourRows()
    {
        // Each pair is a saved value set before the scene starts. The marble, launcher and two
        // upgrade levels give the counts asserted below.
        Play.InGame(("Select_Marble", "5"), ("Select_Device", "2"), ("UpGrade_MaxCount", "2"), ("UpGrade_MaxCollision", "4"));
        Assert.True(Play.Printed("label BallCount: 51")); // 40 + 3·2 + launcher 3 + marble 2
        Assert.True(Play.Printed("label Level: LEVEL 1") && !Play.Printed("eSE_LevelUP"));
        Assert.Equal("InGameBGM", SoundManager.GetInstance().m_BGM_AudioSource.clip.name);
        var pool = BallController.Shared.m_Player_BallList;
        // With marble 5, the pool holds 30 twin balls and exactly one of them is active, the one
        // readied for the first shot.
        Assert.Equal(30, pool.Count(b => b.name == "Ball_Twin(Clone)"));
        Assert.Equal("Num_6", Assert.Single(pool, b => b.gameObject.activeSelf).m_NumSprite.sprite.name); // 4 + 4/2 hits
        Assert.NotNull(GameObject.Find("Device_Cannon(Clone)"));
        var rows = BlockList_Controller.Shared.m_BlockList;
        // Only the first four rows hold an active block at the start, and every later row in the
        // list has none.
        Assert.All(rows, r => Assert.Equal(rows.IndexOf(r) < 4, r.m_Block_List.Any(b => b.gameObject.activeSelf)));
    }

    [Fact] // 2
    public void AimFollowsTheDragAndReleaseShootsTheReadyBall()
    {
        Play.InGame();
        // A drag from (0, -3) to (1, -3) gives a = Atan2(1, -5.2), about 2.95 rad, so sin a is
        // about 0.189 and cos a about -0.982. The aim line then ends near (1.51, -7.86), 8 units
        // along a.
        float a = Mathf.Atan2(1f, -5.2f);
        Play.Do("touch 0 -3");
        Play.Do("drag 1 -3");
        var end = TouchController.Shared.m_LineRenderer.GetPosition(1);
        Assert.Equal(8 * Mathf.Sin(a), end.x, 3);
        Assert.Equal(8 * Mathf.Cos(a), end.y, 3);
        // The body is taken before the release, so the velocity checks below follow this same ball
        // once it is shot.
        var ball = GameObject.Find(Ball).GetComponent<Rigidbody2D>();
        Play.Do("release 1 -3");
        Assert.True(Play.Printed("sound: eSE_BallShoot") && Play.Printed("label BallCount: 41"));
        Assert.Equal(4.5f * Mathf.Sin(a), ball.velocity.x, 3);
        Assert.Equal(3 * Mathf.Cos(a), ball.velocity.y, 3);
        Engine.Run(1.2f);
        // After 1.2 s the gauge is full and a different pooled ball is the ready one, so the ball
        // in flight is never the one readied next.
        Assert.Equal(1f, InGame_Gage.Shared.m_Gage.fillAmount);
        Assert.NotSame(ball.gameObject, BallController.Shared.m_Player_BallList.Single(b => b.gameObject.activeSelf && b.Get_isReady()).gameObject);
    }

    [Fact]
    public void ReleaseWithTheGaugeNotReadyShootsNothing()
    {
        Play.InGame(); // an item ball is loaded at once, while the slowed gauge still refills
        // The banana fills the item frame and the speed-down block slows the gauge, which sets up
        // an item ball loaded while the gauge is still refilling.
        Break(Place(eBlockType.eBlock_Normal_Middle, eBlockDetailType.eBlock_Item_Banana),
              Place(eBlockType.eBlock_Normal_Middle, eBlockDetailType.eBlock_Object_BallSpeedDown, 1));
        Engine.Run(1.5f);
        Play.Shoot();
        Play.Do("press InGame_ItemFrame Use_Item");
        Engine.Run(1.2f); // touch is back 1.1 s after the tap
        // Clearing the printed lines makes the check below see only what this release prints.
        Play.Lines.Clear();
        Play.Shoot(1f);
        Assert.False(Play.Printed("eSE_BallShoot") || InGame_Gage.Shared.Get_Ready());
        Assert.True(GameObject.Find("Ball_Banana(Clone)").GetComponent<Player_Ball>().Get_isReady());
    }

    [Fact] // 3
    public void HitsBreakBlocksThatPayScoreFeverGemsAndBallsAndTheBallGoesBackToThePool()
    {
        Play.InGame();
        var gem = Place(eBlockType.eBlock_Normal, eBlockDetailType.eBlock_Normal, 0, "Gem_");
        var extra = Place(eBlockType.eBlock_Normal, eBlockDetailType.eBlock_Normal, 1, "Icon_Ball");
        var big = Place(eBlockType.eBlock_Normal_Big, eBlockDetailType.eBlock_Heart); // life 2 at level 1
        Play.Shoot();
        var ball = GameObject.Find(Ball);
        Hit(Ball, gem, extra, big);
        // The gem and ball blocks break on one hit each, so only one of the three hits reached the
        // big block, taking it from 2 to 1.
        Assert.Equal("Num_1", big.m_LifeSprite.sprite.name);
        Hit(Ball, big); // the 4th hit breaks it and parks the ball
        Assert.False(gem.gameObject.activeSelf || extra.gameObject.activeSelf || big.gameObject.activeSelf);
        Assert.True(Play.Printed("label Score: 8")); // 1 + 1 + heart 2 × big 3
        Assert.Equal(0.003f, InGame_GetFeverGage.Shared.m_GageIn.fillAmount, 4);
        // A breaking hit moves the ball to y = -1000 at once, and the ball only turns inactive
        // after the 0.6 s run below.
        Assert.Equal(-1000f, ball.transform.localPosition.y);
        Engine.Run(0.6f);
        Assert.False(ball.activeSelf);
        Engine.Run(1.5f); // the pickups fly to their counters
        // The gem label is checked against the gem sprite's name without its 4-character "Gem_"
        // prefix, so the amount expected is read from the sprite itself.
        Assert.True(Play.Printed("label Gem: " + gem.m_GemSprite.sprite.name.Substring(4)));
        Assert.True(Play.Printed("label BallCount: 42"));

        Play.Shoot(1f);
        var body = GameObject.Find(Ball).GetComponent<Rigidbody2D>();
        var v = body.velocity;
        Play.Do("hit " + Ball + " Left_Wall");
        // A left-wall hit adds 0.3 to x and 0.1 to y, then scales y by 0.8. For example, (1, 2)
        // becomes (1.3, 1.68).
        Assert.Equal(v.x + 0.3f, body.velocity.x, 3);
        Assert.Equal((v.y + 0.1f) * 0.8f, body.velocity.y, 3);
        Play.Do("hit " + Ball + " Die");
        Engine.Run(0.6f);
        Assert.False(body.gameObject.activeSelf);
    }

    [Fact] // 4
    public void RowsRiseAndRecycleTheAllClearRaisesFourAndThe21stRowRaisesTheLevel()
    {
        // With collision and gauge speed both at 10, each shot can take 9 blocks and the gauge
        // refills quickly, so the sweeps below can keep up with new rows.
        Play.InGame(("UpGrade_MaxCollision", "10"), ("UpGrade_GageSpeed", "10"));
        var field = BlockList_Controller.Shared;
        var manager = InGame_Manager.Shared;
        float y = field.transform.position.y;
        Engine.Run(1);
        Assert.Equal(0.055f, field.transform.position.y - y, 2); // 0.05 + 0.005 · level a second
        int rowsAtLevel1 = 0;
        // The existing frame hook is wrapped so it still runs. The row count is recorded on every
        // frame while the level is 1, so its last value is the count when the level changed.
        var host = Engine.AfterFrame;
        Engine.AfterFrame = () => { host(); if (manager.m_Level == 1) rowsAtLevel1 = manager.m_BlockCreateCount; };
        // The board is swept for up to 20 s of game time until the all-clear object named Clear
        // appears.
        for (float t = Time.time + 20; GameObject.Find("Clear") == null && Time.time < t;)
        {
            ClearBoard(); // the next sweep finds nothing, unless a new row has come meanwhile
            Until(() => GameObject.Find("Clear") != null || Play.Blocks().Length > 0, 1f);
        }
        int rows = manager.m_BlockCreateCount;
        Assert.True(field.m_IsAllBlockClear);
        Engine.Run(1.5f);
        // The all-clear adds exactly four rows within 1.5 s.
        Assert.Equal(rows + 4, manager.m_BlockCreateCount);
        // The board is cleared for up to 40 s until the label reads LEVEL 2. Since 20 rows were
        // made at level 1, the 21st row is the one that raised it.
        for (float t = Time.time + 40; !Play.Printed("label Level: LEVEL 2") && Time.time < t; Engine.Step()) ClearBoard();
        Assert.Equal(20, rowsAtLevel1);
    }

    [Fact] // 5
    public void AnItemFliesToTheFrameATapLoadsItsBallAndABombBallExplodesWhereItDies()
    {
        Play.InGame(("Select_Bomb", "1100"));
        var frame = InGame_ItemFrame.Shared;
        Break(Place(eBlockType.eBlock_Normal_Middle, eBlockDetailType.eBlock_Item_Bomb));
        Engine.Run(1.5f);
        Assert.Equal("Item_Bomb", frame.m_ItemIcon.sprite2D.name);
        Assert.False(frame.Get_GameOverCheck()); // shown: an item held holds off the game over
        Play.Shoot(); // the tap comes while the gauge refills
        Play.Do("press InGame_ItemFrame Use_Item");
        Assert.True(Play.Printed("sound: eSE_UseBallItem"));
        Play.Do("hit " + Ball + " Die");
        Engine.Run(1.5f);
        var pig = GameObject.Find("Ball_Boom_Pig(Clone)");
        // The loaded bomb ball is the object in the first slot of the pool list.
        Assert.Same(pig, BallController.Shared.m_Player_BallList[0].gameObject);
        Play.Lines.Clear();
        Play.Shoot();
        Assert.True(Play.Printed("label BallCount: 40")); // one ball was added for it, then shot
        var pos = pig.transform.position;
        Hit("Ball_Boom_Pig(Clone)", Play.Blocks()[0]);
        // Exactly one pooled blast is active. It sits at the ball's position from before the hit,
        // with z set to -2, and has scale 9.
        var blast = Bomb_Controller.Shared.m_BombList.Single(b => b.gameObject.activeSelf).transform;
        Assert.Equal(new Vector3(pos.x, pos.y, -2f), blast.position);
        Assert.Equal(new Vector3(9f, 9f, 1f), blast.localScale);
        Assert.True(Play.Printed("sound: eSE_Pig"));
    }

    [Fact]
    public void ASecondItemLoadedBeforeTheFirstIsShotTakesItsPlace()
    {
        Play.InGame();
        Break(Place(eBlockType.eBlock_Normal_Middle, eBlockDetailType.eBlock_Item_Banana));
        Engine.Run(1.5f);
        Play.Shoot();                                 // still flying when the next marble is readied
        Until(InGame_Gage.Shared.Get_Ready, 2f);
        Play.Shoot();
        Play.Do("press InGame_ItemFrame Use_Item");
        Hit(Ball, Place(eBlockType.eBlock_Normal_Middle, eBlockDetailType.eBlock_Item_Banana, 1));
        // Each Die command takes back one of the two normal balls still out: the earlier shot and
        // the one that broke the second banana block.
        Play.Do("hit " + Ball + " Die");
        Play.Do("hit " + Ball + " Die");
        Engine.Run(1.5f);
        Play.Do("press InGame_ItemFrame Use_Item");
        var balls = BallController.Shared.m_Player_BallList;
        Assert.Same(balls[0], Assert.Single(balls, b => b.gameObject.activeSelf && b.Get_isReady())); // the newer
    }

    [Fact]
    public void ATapOnTheItemFrameWithABallLoadedKeepsTheItem()
    {
        Play.InGame();
        Break(Place(eBlockType.eBlock_Normal_Middle, eBlockDetailType.eBlock_Item_Banana));
        Engine.Run(1.5f);
        // A normal ball is already ready, so the tap is expected to change nothing: no item sound,
        // no banana ball, and no game-over hold from the frame.
        Assert.Equal(eBallType.eBall_Normal, BallController.Shared.Get_Current_Ready_Ball());
        Play.Do("press InGame_ItemFrame Use_Item");
        Assert.False(Play.Printed("eSE_UseBallItem") || InGame_ItemFrame.Shared.Get_GameOverCheck());
        Assert.Null(GameObject.Find("Ball_Banana(Clone)"));
    }

    [Fact]
    public void ABananaSplitsOnItsFirstHitOnlyAndItemBallsAreDestroyedNotPooled()
    {
        Play.InGame(("Select_Banana", "1003"));
        Break(Place(eBlockType.eBlock_Normal_Middle, eBlockDetailType.eBlock_Item_Chicken));
        Engine.Run(1.5f);
        Play.Shoot();
        Play.Do("press InGame_ItemFrame Use_Item");
        Play.Do("hit " + Ball + " Die");
        Engine.Run(1.5f);
        Play.Shoot();
        var chicken = GameObject.Find("Ball_Chicken(Clone)");
        var blocks = Play.Blocks();
        Hit("Ball_Chicken(Clone)", blocks[0]);
        var subs = Engine.Objects.Where(g => g.name.StartsWith("Ball_Chicken_Sub") && g.activeSelf).ToArray();
        // The chicken ball's first block hit splits it into three active sub balls, each made a
        // child of the ball controller.
        Assert.Equal(3, subs.Length);
        Assert.All(subs, s => Assert.Same(BallController.Shared.transform, s.transform.parent));
        var v = subs[0].GetComponent<Rigidbody2D>().velocity;
        // A second hit causes no second chicken sound and leaves the sub balls' velocity
        // unchanged.
        Hit("Ball_Banana", blocks[1]); // renamed after the split
        Assert.Equal(1, Play.Lines.Count(l => l == "sound: eSE_Chicken"));
        Assert.Equal(v, subs[0].GetComponent<Rigidbody2D>().velocity); // not shot again
        Play.Do("hit Ball_Banana Die");
        Play.Do("hit Ball_Chicken_Sub_1 Die");
        Engine.Run(0.6f);
        // Item balls and their sub balls are destroyed, so Unity's overloaded == reports them as
        // null, while all 30 normal balls stay in the pool.
        Assert.True(chicken == null && subs[0] == null);
        Assert.Equal(30, BallController.Shared.m_Player_BallList.Count(b => b != null && b.name == Ball));
    }

    [Fact] // 6
    public void BombBlocksBlastWhatTheyTouchInChains()
    {
        Play.InGame();
        var middle = Place(eBlockType.eBlock_Normal_Middle, eBlockDetailType.eBlock_Bomb);
        var big = Place(eBlockType.eBlock_Normal_Big, eBlockDetailType.eBlock_Bomb, 1);
        var small = Play.Blocks().First(b => b.m_BlockType == eBlockType.eBlock_Normal);
        Play.Shoot();
        Hit(Ball, middle);
        var bombs = Bomb_Controller.Shared.m_BombList;
        // A middle bomb block's blast has scale 5 and takes the first pooled blast.
        Assert.Equal(new Vector3(5f, 5f, 1f), bombs[0].transform.localScale);
        Assert.Equal(middle.transform.position.x, bombs[0].transform.position.x, 2); // the field rose a frame since
        Assert.Equal(middle.transform.position.y, bombs[0].transform.position.y, 2);
        Assert.True(Play.Printed("sound: eSE_Bomb_1"));
        // Bomb_0 is the name of the first pooled blast, and a hit sent from it stands for the
        // blast touching a block.
        Play.Do("hit Bomb_0 " + small.name);
        Play.Do("hit Bomb_0 " + big.name); // a bomb block in the blast sets off its own
        Assert.False(small.gameObject.activeSelf || big.gameObject.activeSelf);
        // The big bomb block touched by the first blast starts a second blast of scale 9 in the
        // next pool slot. Both blasts are inactive after 0.6 s.
        Assert.True(bombs[1].gameObject.activeSelf);
        Assert.Equal(new Vector3(9f, 9f, 1f), bombs[1].transform.localScale);
        Engine.Run(0.6f);
        Assert.False(bombs[0].gameObject.activeSelf || bombs[1].gameObject.activeSelf);
    }

    [Fact] // 7
    public void BlackHoleBlockUpScreenDustBallSpeedAndReversedAim()
    {
        Play.InGame();
        Break(Place(eBlockType.eBlock_Normal_Middle, eBlockDetailType.eBlock_Object_BlackHole));
        Assert.True(Play.Printed("sound: eSE_ShowBlackHole"));
        var hole = GameObject.Find("BlackHole(Clone)").transform;
        Until(InGame_Gage.Shared.Get_Ready, 2f);
        Play.Shoot();
        var ball = GameObject.Find(Ball).transform;
        Play.Do("hit " + Ball + " BlackHole_Core");
        Assert.True(Play.Printed("sound: eSE_BlackHole"));
        // The distance is measured in the x-y plane only, so the depth of the hole and of the ball
        // does not count.
        float Gap() => Vector3.Distance(new Vector3(hole.position.x, hole.position.y), new Vector3(ball.position.x, ball.position.y));
        float gap = Gap();
        Engine.Run(0.1f); // pulled in and shrunk, then back to the pool
        // Within 0.1 s the ball is more than halfway to the hole and scaled below 1.
        Assert.True(Gap() < gap / 2 && ball.localScale.x < 1f);
        Engine.Run(0.7f);
        Assert.False(ball.gameObject.activeSelf);

        // The field rises 0.055 a second; a block up adds its rise at 3 a second (in steps of 0.05,
        // the last one whole).
        var f = BlockList_Controller.Shared.transform;
        float y = f.position.y, t = Time.time;
        void Risen(float up)
        {
            // The normal rise is taken off for the time not spent on the block-up. For example, up
            // = 0.15 takes 0.05 s at 3 a second, and what is left must lie between 0.145 and
            // 0.205. y and t are then reset for the next check.
            Assert.InRange(f.position.y - y - 0.055f * (Time.time - t - up / 3), up - 0.005f, up + 0.055f);
            y = f.position.y;
            t = Time.time;
        }
        Break(Place(eBlockType.eBlock_Normal, eBlockDetailType.eBlock_Object_BlockUp_1),
              Place(eBlockType.eBlock_Normal_Middle, eBlockDetailType.eBlock_Object_ScreenDust, 1),
              Place(eBlockType.eBlock_Normal_Middle, eBlockDetailType.eBlock_Object_BallSpeedUp, 2));
        Risen(0.15f);
        Assert.True(Play.Printed("sound: eSE_BlockUp"));
        Assert.NotNull(GameObject.Find("ScreenDust(Clone)"));
        Assert.Equal("Gage_SpeedUp", InGame_Gage.Shared.m_Gage.sprite2D.name);
        Break(Place(eBlockType.eBlock_Normal_Middle, eBlockDetailType.eBlock_Object_BlockUp_3),
              Place(eBlockType.eBlock_Normal_Middle, eBlockDetailType.eBlock_Object_BallSpeedDown, 1),
              Place(eBlockType.eBlock_Normal_Middle, eBlockDetailType.eBlock_Object_DirectionRevers, 2));
        Risen(0.45f);
        Assert.Equal("Gage_SpeedDown", InGame_Gage.Shared.m_Gage.sprite2D.name);
        Assert.NotNull(GameObject.Find("Icon_DirectionRevers"));
        Until(InGame_Gage.Shared.Get_Ready, 2f);
        float a = Mathf.Atan2(1f, -5.2f);
        Play.Do("touch 0 -3");
        Play.Do("drag 1 -3");
        // With the direction reversed, the x part of the aim line flips sign and the line turns
        // red.
        Assert.Equal(-8 * Mathf.Sin(a), TouchController.Shared.m_LineRenderer.GetPosition(1).x, 3);
        Assert.Equal(new Color(1f, 0f, 0f, 1f), TouchController.Shared.m_LineRenderer.startColor);
        Play.Do("release 1 -3");
        // The shot's x velocity also flips sign.
        Assert.Equal(-4.5f * Mathf.Sin(a), GameObject.Find(Ball).GetComponent<Rigidbody2D>().velocity.x, 3);
        // After 10 s the reversal icon and the dust are gone, and the gauge sprite is back to
        // normal.
        Engine.Run(10);
        Assert.Null(GameObject.Find("Icon_DirectionRevers")); // for 10 s
        Assert.Null(GameObject.Find("ScreenDust(Clone)"));
        Assert.Equal("Gage_Normal", InGame_Gage.Shared.m_Gage.sprite2D.name);
    }

    [Fact] // 7
    public void LifeNineAndOnePowerBallAndLightning()
    {
        Play.InGame();
        var big = Place(eBlockType.eBlock_Normal_Big, eBlockDetailType.eBlock_Normal, 2);
        var small = Play.Blocks().First(b => b.m_BlockType == eBlockType.eBlock_Normal);
        Play.Shoot();
        Hit(Ball, Place(eBlockType.eBlock_Normal_Middle, eBlockDetailType.eBlock_Object_BlockLife_9));
        Play.Do("hit Life_9_Effect(Clone) " + big.name); // the blocks it touches within 0.1 s
        Assert.Equal("Num_9", big.m_LifeSprite.sprite.name);
        Hit(Ball, Place(eBlockType.eBlock_Normal_Middle, eBlockDetailType.eBlock_Object_BlockLife_1, 1));
        Play.Do("hit Life_1_Effect(Clone) " + big.name);
        Assert.Equal("Num_1", big.m_LifeSprite.sprite.name);
        // Once the 0.2 s have passed, a life-9 effect touching the small block leaves it reading
        // 1.
        Engine.Run(0.2f);
        Play.Do("hit Life_9_Effect(Clone) " + small.name);
        Assert.Equal("Num_1", small.m_LifeSprite.sprite.name);
        Play.Do("hit " + Ball + " Die");
        Engine.Run(0.6f);

        Break(Place(eBlockType.eBlock_Normal_Middle, eBlockDetailType.eBlock_Object_PowerBall));
        Assert.NotNull(GameObject.Find("Icon_PowerBall"));
        Until(InGame_Gage.Shared.Get_Ready, 2f); // the ball readied now is a power ball
        Play.Shoot();
        var ball = GameObject.Find(Ball);
        // A power ball is a trigger and carries a PowerBallLine as its last child.
        Assert.True(ball.GetComponent<Collider2D>().isTrigger);
        int children = ball.transform.childCount;
        Assert.Equal("PowerBallLine(Clone)", ball.transform.GetChild(children - 1).name);
        var blocks = Play.Blocks().Take(6).ToArray();
        Hit(Ball, blocks);
        Assert.All(blocks, b => Assert.False(b.gameObject.activeSelf)); // at once, and the ball flies on
        // The power ball breaks every block it hits without being parked at -1000, and the line
        // child goes when the ball dies.
        Assert.NotEqual(-1000f, ball.transform.localPosition.y);
        Play.Do("hit " + Ball + " Die");
        Assert.Equal(children - 1, ball.transform.childCount); // the line goes when it dies
        Engine.Run(0.6f);

        InGame_Manager.Shared.m_Level = 11; // lightning pairs come in the rows filled at levels 11 to 15
        // The wait lasts up to 6 s for a row at level 11 to bring the lightning pair.
        Until(() => GameObject.Find("Lightning_Host") != null, 6f);
        var bolt = GameObject.Find("Lightning(Clone)");
        // The last lightning block found is the end that Break hits three times below.
        var end = Play.Blocks().Last(b => b.Get_BlockDetailType() == eBlockDetailType.eBlock_Object_Lightning);
        Until(InGame_Gage.Shared.Get_Ready, 2f);
        Play.Shoot();
        ball = GameObject.Find(Ball);
        // Hitting the lightning host parks the ball at once, as a breaking hit does, and a ball
        // lightning effect appears.
        Play.Do("hit " + Ball + " Lightning_Host");
        Assert.Equal(-1000f, ball.transform.localPosition.y);
        Assert.NotNull(GameObject.Find("Ball_Lightning_Effect(Clone)"));
        Engine.Run(0.6f);
        Break(end, end, end); // life 3
        // bolt == null uses Unity's destroyed-object check, so breaking the end block destroys the
        // bolt rather than hiding it.
        Assert.True(bolt == null);
    }

    [Fact] // 8
    public void ALuckyCoinAppearsAndAHitCollectsItOnce()
    {
        Play.InGame();
        Random.InitState(14); // the coin's 5% roll, made every 5 s of play, comes up the first time
        Until(() => GameObject.Find("LuckyCoin_Coin") != null, 4f);
        Play.Shoot();
        // The coin is hit twice, but the count, the sound and the counter sprite all show a single
        // pickup.
        Play.Do("hit " + Ball + " LuckyCoin_Coin");
        Play.Do("hit " + Ball + " LuckyCoin_Coin");
        Assert.Equal(1, InGame_Manager.Shared.m_CurLuckyCoin);
        Assert.Equal(1, Play.Lines.Count(l => l == "sound: eSE_MiniGameCoin"));
        Assert.Equal("Num_1", GameObject.Find("Count").GetComponent<SpriteRenderer>().sprite.name);
        // After 1.1 s, both the coin and its pickup effect are gone.
        Engine.Run(1.1f);
        Assert.Null(GameObject.Find("LuckyCoin(Clone)"));
        Assert.Null(GameObject.Find("Get_LuckyCoin(Clone)"));
    }
}
