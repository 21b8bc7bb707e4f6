/*
 * Drives the level-1 game through text commands and checks the resulting state. Each test loads a
 * scene through Play's helpers, most often Table, then sends taps, touches, hits and clicks
 * through Do. It asserts on component fields, Time.timeScale, PlayerPrefs, drawn GUI items and
 * printed output. The two upload tests start a local ScoreServer on a free port and route the
 * game's HTTP through it as a proxy. The server must be running before the game reaches Submit
 * Score.
 */
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using static Scenes;

// The main menu and the level-1 table, as example/ builds them and a player plays them.
public class Level1Tests : Play
{
    [Fact]
    public void MenuShowsTheBestOpensTheStoreQuitsSavesOptionsAndLoadsTheTable()
    {
        // Saved before scene 0 loads so the menu has a best score to read; 1234 is expected back
        // as txt1's text.
        PlayerPrefs.SetInt("LVL1HS", 1234);
        PlayerLoop.Load(0);
        Do("step");
        Assert.Equal(new[] { "1234", "Get Full Game", "Get Full Game" }, new[] { "txt1", "txt2", "txt3" }.Select(t => Find<TextMesh>(t).text));
        // Two taps on plano2 are expected to print an OpenURL for the store. The quit tap that
        // follows still leaves scene 0 loaded and quit unset; only the second quit tap sets quit.
        Do("tap plano2", "tap plano2", "tap quit");
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=LanvaVo.LudoPinball", Output);
        Assert.Equal((0, false), (Application.loadedLevel, PlayerLoop.quit));
        Do("tap quit");
        Assert.True(PlayerLoop.quit);
        // The slider is expected to show 1, the volume Play's constructor sets, before anything
        // moves it.
        Do("tap rueda", "tap rueda");
        Assert.True(Drawn("HorizontalSlider", "1"));
        Do("slide 0.5", "type Ana", "click Back");
        // Both the slid value and the typed name must be saved once Back is clicked.
        Assert.Equal((0.5f, "Ana"), (PlayerPrefs.GetFloat("Sound"), PlayerPrefs.GetString("NAMER")));
        Do("tap plano");
        // Scene 2 is the level-1 table, the same scene Table loads directly.
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void PauseMenuPausesResumesRestartsAndLeaves()
    {
        controlkey control = Table();
        Do("click Options");
        // The pause menu stops time and sets opts to 1.
        Assert.Equal((0f, 1), (Time.timeScale, control.opts));
        Do("click Resume", "hit bumper");
        // Resuming gives back 1.2, the scale Play's constructor starts every test with, and one
        // bumper hit counts 10.
        Assert.Equal((1.2f, 10L), (Time.timeScale, control.score));
        Do("click Options", "click Restart");
        // Restart keeps the running scale, clears the score and closes the menu.
        Assert.Equal((1.2f, 0L, 0), (Time.timeScale, control.score, control.opts));
        Do("click Options", "click Main Menu");
        // Main Menu from the pause menu loads scene 1; Escape on a fresh table is expected to do
        // the same.
        Assert.Equal(1, Application.loadedLevel);
        Table();
        Do("key Escape");
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void SoundAndCameraAreAppliedOnBackSavedAndReadAtTheNextStart()
    {
        controlkey control = Table();
        Do("click Options", "click Sound&Camera", "slide 0.3", "pick 3");
        // Choosing mode 3 changes nothing yet, because the choice is applied only on Back.
        Assert.Equal(0, control.cam.tipo);
        Do("click Back");
        Assert.Equal((3, 0.3f, 3, 0.3f), ((int)control.cam.tipo, AudioListener.volume, PlayerPrefs.GetInt("Cam"), PlayerPrefs.GetFloat("Sound")));
        // The volume is put back to 1 so that reading 0.3 after the next load can only come from
        // the saved Sound value.
        AudioListener.volume = 1;
        control = Table();
        Assert.Equal((3, 0.3f), ((int)control.cam.tipo, AudioListener.volume));
    }

    [Fact]
    public void TouchesTurnTheFlippersAndLaunchTheBall()
    {
        controlkey control = Table();
        Do("touch 400 400", "lift");
        // A touch at x 400 should turn both right flippers and leave the left one still; a touch
        // at x 100 should turn the left flipper the other way.
        Assert.True(control.rT.angularVelocity.y > 0 && control.rT2.angularVelocity.y > 0 && control.lT.angularVelocity.y == 0);
        Do("touch 100 400", "lift");
        Assert.True(control.lT.angularVelocity.y < 0);
        // A touch near the bottom edge, at y 790, must leave both flipper speeds exactly as they
        // were.
        var turned = (control.lT.angularVelocity, control.rT.angularVelocity);
        Do("touch 100 790", "lift");
        Assert.Equal(turned, (control.lT.angularVelocity, control.rT.angularVelocity));
        // With the ball in the lane, a touch held for three steps must send it toward negative z.
        Do("enter lane", "touch 300 300", "step 3", "lift");
        Assert.True(GameObject.Find("PelotaLvl1(Clone)").rigidbody.velocity.z < 0);
        // Four touches are made but exactly three clics are expected, so one of them must play
        // none.
        Assert.Equal(3, Regex.Matches(Output, "♪ clic").Count);
    }

    [Fact]
    public void RalentizaHoldsTheBallScoresLightsAndBringsANewBall()
    {
        controlkey control = Table();
        GameObject first = GameObject.Find("PelotaLvl1(Clone)");
        // The stay of 101 is expected to score 15, light plan12 green and replace the ball with a
        // new one at ori.
        Do("enter hole", "stay hole 101");
        Assert.Equal(15L, control.score);
        Assert.Same(verde, Find<Renderer>("plan12").material);
        GameObject ball = Assert.Single(All("PelotaLvl1(Clone)"));
        Assert.NotSame(first, ball);
        Assert.Equal(control.ori.position, ball.transform.position);
        // The replacement ball must launch like the first one.
        Do("touch 300 300", "lift");
        Assert.True(ball.rigidbody.velocity.z < 0);
    }

    [Fact]
    public void TenHitsOnTakeIteasySlowTheGameToHalfAndBack()
    {
        Table();
        // Ten hits and 20 steps are expected to halve the scale to 0.5. After 400 more steps it
        // must be back between 1.2 and 1.4, a range rather than the exact 1.2.
        Do(Enumerable.Repeat("hit slowdown", 10).Append("step 20").ToArray());
        Assert.Equal(0.5f, Time.timeScale);
        Do("step 400");
        Assert.InRange(Time.timeScale, 1.2f, 1.4f);
    }

    [Fact]
    public void CameraModesFollowTheBallOnTheTableAndTheNextAfterADrain()
    {
        controlkey control = Table();
        Do("enter lane", "touch 300 300", "step 3", "lift");
        Transform ball = GameObject.Find("PelotaLvl1(Clone)").transform, cam = control.cam.transform;
        // The ball must have left ori, so a camera still aimed at the start would fail the checks
        // below.
        Assert.NotEqual(control.ori.position, ball.position);
        for (short tipo = 0; tipo < 4; tipo++)
        {
            control.cam.tipo = tipo;
            // Moving the camera away before each step shows which modes move it. Modes 0 to 2 must
            // track the ball, while mode 3 must leave the camera at (7, 7, 7).
            cam.position = new Vector3(7, 7, 7);
            Do("step");
            // Mode 0 offsets by (0, 5, 10) and mode 2 by (0, 10, 20). Mode 1 keeps x at 7 and
            // takes y + 10 and z + 20 from the ball.
            Vector3[] expected = { ball.position + new Vector3(0, 5, 10), new Vector3(7, ball.position.y + 10, ball.position.z + 20), ball.position + new Vector3(0, 10, 20), new Vector3(7, 7, 7) };
            Assert.Equal(expected[tipo], cam.position);
        }
        control.cam.tipo = 0;
        // After a drain, mode 0 follows the next ball, which waits at ori, so the camera lands at
        // ori + (0, 5, 10).
        Do("enter tabla", "step");
        Assert.Equal(control.ori.position + new Vector3(0, 5, 10), cam.position);
    }

    [Fact]
    public void AllTargetsLitGiveTheBonus()
    {
        controlkey control = Table();
        Do("enter tabla");
        foreach (string target in new[] { "dianatop", "dianaleft", "coche" })
            Do("hit " + target, "hit " + target, "hit " + target);
        Do("stay hole 101", "stay hole 101", "stay hole 101");
        // The expected score is 90 + 45 + 45 + 100 = 280, where 3 * 15 is the three stays at the
        // 15 points a single stay scores in the Ralentiza test.
        Assert.Equal((90L + 3 * 15 + 45 + 100, 5), (control.score, control.balls));
        // Once the bonus is given, all fifteen plans must be red again and every target counter
        // back at zero.
        Assert.All(Enumerable.Range(1, 15), i => Assert.Same(rojo, Find<Renderer>("plan" + i).material));
        Assert.Equal((0, 0, 0, 0), (control.ditop.cnt, control.dilef.cnt, control.luco.count, control.pader.cnt2));
    }

    [Fact]
    public void EachDrainTakesABallAndTheFifthEndsTheGameWithTheNextWaiting()
    {
        controlkey control = Table();
        // This single 10-point hit leads to the 500 shown on Game Over, fifty times the score, as
        // hscore also shows in TheBestOnTheHudShowsOnTheMenu.
        Do("hit bumper");
        // Each of the first four drains takes a ball and leaves exactly one ball object, counting
        // from 4 down to 1.
        for (int balls = 4; balls > 0; balls--)
        {
            Do("enter tabla");
            Assert.Single(All("PelotaLvl1(Clone)"));
            Assert.Equal(balls, control.balls);
        }
        // The fifth drain pauses the game and shows Game Over while a ball still waits.
        Do("enter tabla");
        Assert.Single(All("PelotaLvl1(Clone)"));
        Assert.True(Time.timeScale == 0 && Drawn("Box", "Game Over") && Drawn("Label", "500"));
        Do("click Restart", "step");
        // Restart must give a running scale and five balls; the controller is looked up again
        // rather than reused.
        Assert.Equal((1.2f, 5), (Time.timeScale, Find<controlkey>("tabla").balls));
        Assert.Single(All("PelotaLvl1(Clone)"));
    }

    [Fact]
    public void TheCheatNameGivesFiftyBallsAndTheWaitingBallPlaysOn()
    {
        controlkey control = Table();
        // Five drains reach Game Over first, since the name is typed in the upload dialog there.
        Do("enter tabla", "enter tabla", "enter tabla", "enter tabla", "enter tabla");
        Do("click Upload Score", "type amacheater", "click Name", "click Resume");
        // The cheat name gives 50 balls and resumes at 1.2.
        Assert.Equal((50, 1.2f), (control.balls, Time.timeScale));
        // The ball that waited through Game Over is the one launched.
        Rigidbody ball = Assert.Single(All("PelotaLvl1(Clone)")).rigidbody;
        Do("enter lane", "touch 300 300", "step 3", "lift");
        Assert.True(ball.velocity.z < 0);
    }

    [Fact]
    public void TheBestOnTheHudShowsOnTheMenu()
    {
        controlkey control = Table();
        // A bumper hit and 120 steps bring hscore to 500, and the menu scene must show it in txt1.
        Do("hit bumper", "step 120", "click Options", "click Main Menu", "step");
        Assert.Equal(500L, control.hscore);
        Assert.Equal("500", Find<TextMesh>("txt1").text);
    }

    [Fact]
    public void GameOverUploadsTheScore()
    {
        // With the same secret the server's hash check passes, so it keeps Ana, 500 and pin 1; the
        // typed name is also saved as NAMER.
        Assert.Equal(("Ana", 500, 1), Assert.Single(Submit("YOUR_SECRET_KEY").scores));
        Assert.Equal("Ana", PlayerPrefs.GetString("NAMER"));
    }

    [Fact]
    public void AScoreThatTheServerRefusesIsReported()
    {
        // With a different secret the server's MD5 check fails and it answers 403, which the game
        // prints; nothing is kept.
        Assert.Empty(Submit("another secret").scores);
        Assert.Contains("There was an error posting the high score: 403 Forbidden", Output);
    }

    // Game Over after one bumper hit, then the score submitted, through the score server as http_proxy.
    static ScoreServer Submit(string secret)
    {
        // Binding to port 0 lets the system pick a free port, which is read and released for the
        // server to take.
        TcpListener free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        int port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        ScoreServer server = new ScoreServer(port, secret);
        // DefaultProxy is process-wide, so the game's HTTP requests reach the server with the full
        // address in the request line, as the server reads it.
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + port);
        Table();
        // One bumper hit and five drains reach Game Over with 500 to upload.
        Do("hit bumper", "enter tabla", "enter tabla", "enter tabla", "enter tabla", "enter tabla");
        Do("click Upload Score", "type Ana", "click Submit Score");
        // The server is closed before returning, and its scores list stays readable for the
        // caller's asserts.
        server.Stop();
        return server;
    }
}
