using UnityEngine;
using Xunit;

// The start: the host plays from the logo on its own scenes.
public class StartTests
{
    [Fact]
    public void LogoLeadsToTitleAndPlayShootsTheReadyBall()
    {
        Play.Start();
        Assert.True(Play.Printed("sound: eSE_ResultShow"));
        Play.Do("press Title_Manager Play");
        Engine.Run(3);
        Assert.Equal("Scene_InGame", Engine.CurrentScene);
        Assert.Equal(COMMON.eBallType.eBall_Normal, BallController.Shared.Get_Current_Ready_Ball());
        Play.Lines.Clear();
        Play.Do("touch 0 -3");
        Play.Do("drag 1 2");
        Play.Do("release 1 2");
        Assert.True(Play.Printed("sound: eSE_BallShoot"));
        Assert.True(Play.Printed("label BallCount: 41"));
    }

    // Once the next ball waits at the launcher, two active balls share a name: a hit takes the shot one.
    [Fact]
    public void HitTakesTheBallInFlightBeforeTheOneWaiting()
    {
        const string Ball = "Ball_Normal(Clone)";
        Play.InGame();
        Play.Shoot(1);
        Engine.Run(1.5f);
        Play.Do("hit " + Ball + " Die");
        Engine.Run(1.5f);
        var shot = GameObject.Find(Ball);
        Play.Shoot(1);
        Engine.Run(1.5f);
        Play.Do("hit " + Ball + " Die");
        Engine.Run(1f);
        Assert.False(shot.activeSelf);
        Play.Lines.Clear();
        Play.Shoot(1);
        Assert.True(Play.Printed("label BallCount: 39"));
    }
}
