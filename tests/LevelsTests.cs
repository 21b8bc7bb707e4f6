/*
 * Tests levels 2 and 3 and a controlkey32 table on scenes the tests build themselves. Each builder
 * passes a scene name and a callback to PlayerLoop.Load; the callback creates objects and wires
 * their components, then steps run before any command. Assertions read scores, the best saved
 * under LVL3HS, active or lit objects, ball velocities and which ball objects exist. Level2 and
 * Level3 come from Play, while Level32 is built here because only these tests use it.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using static Scenes;

// Levels 2 and 3, behind "Get Full Game": their tables are built by the tests (Play.cs).
public class LevelsTests : Play
{
    [Fact]
    public void Level3BestComesFromLVL3HSAndRestartLeavesOneBall()
    {
        // A best saved under LVL3HS before the load is what the level-3 controller must start
        // with.
        PlayerPrefs.SetInt("LVL3HS", 777);
        controlkey3 control = Level3();
        Assert.Equal(777L, control.hscore);
        Do("hit bumper3", "step 400");
        // The saved best must be fifty times the score. The cast applies to score alone, so 10
        // points give 500, as the controlkey32 test expects.
        Assert.Equal((int)control.score * 50, PlayerPrefs.GetInt("LVL3HS"));
        Do("click Options", "click Restart", "step");
        // Restart must leave a single level-3 ball object.
        Assert.Single(All("PelotaLvl3(Clone)"));
    }

    // A table run by controlkey32, as its scene would hold it.
    static controlkey32 Level32()
    {
        controlkey32 control = null;
        PlayerLoop.Load("lvl32", () =>
        {
            control = Sound(Obj("tabla32"), "clic").AddComponent<controlkey32>();
            control.clic = Clip("clic");
            control.lT = Obj("lT").AddComponent<Rigidbody>();
            control.lT2 = Obj("lT2").AddComponent<Rigidbody>();
            control.rT = Obj("rT").AddComponent<Rigidbody>();
            control.rT2 = Obj("rT2").AddComponent<Rigidbody>();
            control.cam = Obj("camera").AddComponent<CamcorderLvl1>();
            // The camera gets the clone name of the level-3 ball, the same name the Throw3 test
            // looks up.
            control.cam.pelota = "PelotaLvl3(Clone)";
            control.ori3 = Obj("ori3").transform;
            control.pelota = Ball("PelotaLvl3");
            // Throw3 on throw3 is the launcher whose lanza3 sound the launch test expects to hear.
            control.target = Sound(Obj("throw3"), "lanza3").AddComponent<Throw3>();
            // Planes 31 to 36 carry no component; the test switches them on itself.
            for (int i = 31; i <= 36; i++)
                Obj("Plano" + i);
        });
        Do("step");
        return control;
    }

    [Fact]
    public void Controlkey32GivesTenPointsOnceAllSixPlanesAreLitAndPutsThemOut()
    {
        controlkey32 control = Level32();
        GameObject[] planes = Enumerable.Range(31, 6).Select(i => All("Plano" + i).Single()).ToArray();
        // With five of the six planes active, one step must score nothing.
        foreach (GameObject plane in planes.Skip(1))
            plane.active = true;
        Do("step");
        Assert.Equal(0L, control.score);
        // Once plane 31 is active too, one step must give 10 and turn all six off.
        planes[0].active = true;
        Do("step");
        Assert.Equal(10L, control.score);
        Assert.All(planes, p => Assert.False(p.active));
        // After 100 steps the saved best must be 500, ten points times fifty.
        Do("step 100");
        Assert.Equal(500, PlayerPrefs.GetInt("LVL3HS"));
    }

    [Fact]
    public void Throw3LaunchesControlkey32sBallInItsLaneOnATouch()
    {
        Level32();
        Rigidbody ball = GameObject.Find("PelotaLvl3(Clone)").rigidbody;
        // A touch with the ball in throw3's lane must give it exactly (0.001, 0, 0) and play
        // lanza3.
        Do("enter throw3", "touch 300 300", "lift");
        Assert.Equal(new Vector3(0.001f, 0, 0), ball.velocity);
        Assert.Contains("♪ lanza3", Output);
    }

    [Fact]
    public void FiveDrainsEndTheGameWithTheBallWaitingOnEveryTable()
    {
        // Each entry pairs a table builder with the object whose enter counts as a drain on that
        // table.
        foreach (var (table, name) in new (System.Func<MonoBehaviour>, string)[] { (Level2, "tabla"), (Level3, "Perfil"), (Level32, "tabla32") })
        {
            // The previous table ended paused at 0, so the scale is put back before the next load.
            Time.timeScale = 1.2f;
            table();
            Do(Enumerable.Repeat("enter " + name, 4).ToArray());
            Do("enter " + name);
            Assert.True(Time.timeScale == 0 && Drawn("Box", "Game Over"));
            // Only one clone may remain, the waiting ball, so each load must have cleared the
            // previous table's clones.
            Assert.Single(GameObject.scene, g => g.name.EndsWith("(Clone)"));
        }
    }

    [Fact]
    public void Throw2LaunchesTheBallInItsLaneOnATouch()
    {
        controlkey2 control = Level2();
        Rigidbody ball = GameObject.Find("PelotaLvl1(Clone)").rigidbody;
        // Staying in the launcher without a touch must leave the ball still.
        Do("enter launcher", "stay launcher 5");
        Assert.Equal(new Vector3(), ball.velocity);
        Do("touch 300 300", "stay launcher", "lift");
        // One stay while touched must add -forcePS * fixedDeltaTime along z. With the 50 that
        // Level2 sets and a 0.02 step, that is -1.
        Assert.Equal(new Vector3(0, 0, -control.target.forcePS * Time.fixedDeltaTime), ball.velocity);
        Assert.Contains("♪ lanza", Output);
    }

    [Fact]
    public void AClamScoresOnceOnItsThirdHitSlidesToItsEndAndRestartPutsItBack()
    {
        controlkey2 control = Level2();
        Muevetuchirla clam = control.muts;
        // After three hits the clam's count reads 2 and nothing is scored yet.
        Do("hit clam0", "hit clam0", "step 5", "hit clam0", "step 5");
        Assert.Equal((2, 0L), (clam.cnt, control.score));
        // The fourth hit must score the clam's 50 points once, play chirla once and leave status 2
        // after the slide.
        Do("hit clam0", "step 600");
        Assert.Equal((50L, 1, 2), (control.score, Regex.Matches(Output, "♪ chirla").Count, (int)clam.status));
        Vector3 end = clam.transform.position;
        // Ten more steps must not move it, and it must stop within one unit of en.
        Do("step 10");
        Assert.Equal(end, clam.transform.position);
        Assert.True(Vector3.Distance(end, clam.en.position) < 1);
        Do("click Options", "click Restart");
        // Restart must return it to or and clear its count.
        Assert.Equal((clam.or.position, 0), (clam.transform.position, clam.cnt));
    }

    [Fact]
    public void HolesOfLevels2And3ScoreLightAndArmTheirLauncher()
    {
        controlkey2 level2 = Level2();
        // Each hole must score 25, light its indicator green and hand the new ball's rigidbody to
        // the launcher it arms.
        Hold("hole2", "PelotaLvl1(Clone)");
        Assert.Equal(25L, level2.score);
        Assert.True(Find<Renderer>("TIm").material == verde && Find<Throw3>("throw3").inicio);
        Assert.Same(GameObject.Find("PelotaLvl1(Clone)").rigidbody, Find<Throw3>("throw3").pelotica);
        controlkey3 level3 = Level3();
        Hold("hole3", "PelotaLvl3(Clone)");
        Assert.Equal(25L, level3.score);
        Assert.True(Find<Renderer>("OverTime").material == verde && Find<Throw4>("throw4").inicio);
        Assert.Same(GameObject.Find("PelotaLvl3(Clone)").rigidbody, Find<Throw4>("throw4").pelotica);
    }

    static void Hold(string hole, string ball)
    {
        GameObject first = GameObject.Find(ball);
        Do("enter " + hole, "stay " + hole + " 101");
        GameObject next = Assert.Single(All(ball));
        Assert.NotSame(first, next);
        // (9, 0, 8) is where both builders put ori, so the new ball must start there.
        Assert.Equal(new Vector3(9, 0, 8), next.transform.position);
    }

    [Fact]
    public void BumpersScoreByTheirRules()
    {
        controlkey2 level2 = Level2();
        Do("hit bumper2");
        Assert.Equal(20L, level2.score);
        controlkey3 level3 = Level3();
        // A collision on bumper3 from the lane rather than a ball, followed by caja, must score
        // nothing.
        PlayerLoop.Send(GameObject.Find("bumper3"), "OnCollisionEnter", new Collision { gameObject = GameObject.Find("lane") });
        Do("step", "hit caja 100");
        Assert.Equal(0L, level3.score);
        // After a real hit on bumper3, caja counts too: 30 + 40 = 70, the puntos that Level3 gives
        // them.
        Do("hit bumper3", "hit caja 101");
        Assert.Equal(70L, level3.score);
    }

    [Fact]
    public void AStillBallIsNudgedUnlessTheGameIsPaused()
    {
        Level3();
        Rigidbody ball = GameObject.Find("PelotaLvl3(Clone)").rigidbody;
        // While paused for 200 steps the ball stays still; 150 steps after resuming it must have
        // some velocity.
        Do("click Options", "step 200");
        Assert.Equal(new Vector3(), ball.velocity);
        Do("click Resume", "step 150");
        Assert.NotEqual(new Vector3(), ball.velocity);
    }
}
