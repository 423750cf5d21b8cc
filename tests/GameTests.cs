/*
 * Tests the game's manager through the stub engine, as a player would drive it. The constructor
 * reloads "Test Scene" and keeps the new manager and car. Each test then drives them with Click,
 * which sends a message to the manager, Hit, which sends OnCollisionEnter to the car about a named
 * object, and Frames, which steps the engine. Checks read the shown panels through
 * TestScene.Shown, along with Time.timeScale, transforms and PlayerPrefs. Time.timeScale,
 * Engine.quit and PlayerPrefs are static and survive a reload, and PlayerPrefs also survives
 * between runs in its file, so the tests that read the best score set it first.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One class, so the tests run one at a time on the shared engine; each loads "Test Scene" anew.
public class GameTests
{
    GameManager manager;
    GameObject car;

    public GameTests()
    {
        // Nothing has run Start yet; the first Click or Frames call does it through Engine.Begin.
        TestScene.Load();
        manager = GameObject.Find("GameManager").GetComponent<GameManager>();
        car = GameObject.Find("GreenRaceCar");
    }

    void Click(string method)
    {
        Engine.Send(manager.gameObject, method);
    }

    void Hit(string name)
    {
        Engine.Send(car, "OnCollisionEnter", new Collision { gameObject = GameObject.Find(name) });
    }

    static void Frames(int count)
    {
        for (var i = 0; i < count; i++)
            Engine.Step();
    }

    [Fact]
    public void StartsFrozenBehindTheStartPanelAndPlayDrives()
    {
        // With time scale 0, deltaTime is 0.02 × 0 = 0, so five frames leave the car at z 0.
        Frames(5);
        Assert.Equal(new[] { manager.startPanel }, TestScene.Shown(manager));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(0, car.transform.position.z);

        Click("playFunc");
        Assert.Equal(new[] { manager.playingPanel }, TestScene.Shown(manager));
        Assert.True(manager.soundBool);
        Assert.Equal(1, Time.timeScale);
        Frames(5);
        Assert.True(car.transform.position.z > 0);
    }

    [Theory]
    [InlineData(500.9f, 50)]
    [InlineData(501, 75)]
    [InlineData(1000, 85)]
    [InlineData(1500, 90)]
    [InlineData(2000, 100)]
    public void ScoreIsTheDistanceAndSpeedRisesWithIt(float z, int speed)
    {
        // There is no play click, so time scale stays 0 and the frame moves nothing; the score is
        // the set z truncated, e.g. 500.9 gives "500m" and speed 50, while 501 gives 75.
        car.transform.position = new Vector3(0, 0, z);
        Frames(1);
        Assert.Equal((int)z + "m", manager.scoreText.text);
        Assert.Equal(speed, car.GetComponent<CarControlCS>().maxSpeed);
    }

    [Fact]
    public void BestScoreRisesOnlyAndIsShownEverywhere()
    {
        // 600 is below the stored 700 and leaves it in place; 800 then replaces it.
        PlayerPrefs.SetInt("Best", 700);
        car.transform.position = new Vector3(0, 0, 600);
        Frames(1);
        Assert.Equal(700, PlayerPrefs.GetInt("Best"));
        car.transform.position = new Vector3(0, 0, 800);
        Frames(1);
        Assert.Equal(800, PlayerPrefs.GetInt("Best"));
        var labels = new[] { manager.HighScoreText, manager.HighScore2, manager.HighScore3, manager.HighScore4, manager.HighScore5,
            manager.HighScore6, manager.HighScore7, manager.HighScore8, manager.HighScore9, manager.BestScoreEndPanel };
        Assert.All(labels, label => Assert.Equal(" 800", label.text));

        Click("HighScoreButton");
        Assert.Equal(new[] { manager.HighScorePanel }, TestScene.Shown(manager));
        Click("HighScoreCancel");
        Assert.Equal(new[] { manager.startPanel }, TestScene.Shown(manager));
    }

    [Theory]
    [InlineData(2, 3000)]
    [InlineData(3, 6000)]
    [InlineData(4, 9000)]
    [InlineData(5, 12000)]
    [InlineData(6, 15000)]
    [InlineData(7, 20000)]
    [InlineData(8, 30000)]
    [InlineData(9, 50000)]
    public void SkyUnlocksAboveItsBestScore(int sky, int threshold)
    {
        // Looks the lock panel up by name, e.g. sky 3 gives the field LevelLock3.
        var lockPanel = (Image)typeof(GameManager).GetField("LevelLock" + sky).GetValue(manager);
        var skyBox = GameObject.Find("Sky");
        // A best equal to the threshold keeps the sky locked, so its lock panel opens and sky
        // stays 1; one more point, e.g. 3001 for sky 2, unlocks it.
        PlayerPrefs.SetInt("Best", threshold);
        Click("levelFunc");
        Assert.Equal(new[] { manager.levelPanel }, TestScene.Shown(manager));
        Click("level" + sky + "Func");
        Assert.Equal(new[] { manager.levelPanel, lockPanel }, TestScene.Shown(manager));
        Assert.Equal(1, manager.sky);
        Click("okButton" + sky);
        Assert.Equal(new[] { manager.levelPanel }, TestScene.Shown(manager));

        PlayerPrefs.SetInt("Best", threshold + 1);
        Click("level" + sky + "Func");
        Assert.Equal(new[] { manager.startPanel }, TestScene.Shown(manager));
        // The material is asserted only after a frame has run; matr[sky - 1] is the material named
        // "Sky" + sky.
        Frames(1);
        Assert.Same(skyBox.GetComponent<SkyBoxChagne>().matr[sky - 1], skyBox.GetComponent<Renderer>().material);
        Click("level1Func");
        Frames(1);
        Assert.Same(skyBox.GetComponent<SkyBoxChagne>().matr[0], skyBox.GetComponent<Renderer>().material);
    }

    [Fact]
    public void HittingAnObstacleEndsTheRunAndNothingElseDoes()
    {
        Click("playFunc");
        // The tree is untagged, so hitting it leaves the run going; the "Obstacle"-tagged hurdle
        // then ends it.
        Hit("Tree");
        Assert.Equal(new[] { manager.playingPanel }, TestScene.Shown(manager));
        Assert.Equal(1, Time.timeScale);

        Hit("Hurdle");
        Assert.Equal(new[] { manager.playAgainPanel }, TestScene.Shown(manager));
        Assert.False(manager.soundBool);
        Assert.Equal(0, Time.timeScale);
    }

    [Theory]
    [InlineData("playAgainFunc")]
    [InlineData("MenuePanel")]
    public void PlayAgainAndMenuReloadTheSceneKeepingBest(string method)
    {
        // 3001 is enough to unlock sky 2, so the reload must put sky back to 1 while the stored
        // best stays.
        PlayerPrefs.SetInt("Best", 3001);
        Click("level2Func");
        Click("playFunc");
        Hit("Hurdle");
        Click(method);

        // LoadLevel rebuilds at once, so Find already returns the new manager, and the frame below
        // runs its Start.
        var fresh = GameObject.Find("GameManager").GetComponent<GameManager>();
        Frames(1);
        Assert.NotSame(manager, fresh);
        Assert.Equal(new[] { fresh.startPanel }, TestScene.Shown(fresh));
        Assert.Equal(1, fresh.sky);
        Assert.Equal(3001, PlayerPrefs.GetInt("Best"));
    }

    [Fact]
    public void PauseStopsTheCarAndResumeDrivesOn()
    {
        Click("playFunc");
        Click("pauseFunc");
        Assert.Equal(new[] { manager.playingPanel, manager.ResumePanel }, TestScene.Shown(manager));
        Frames(5);
        Assert.Equal(0, car.transform.position.z);

        Click("resumFunc");
        Assert.Equal(new[] { manager.playingPanel }, TestScene.Shown(manager));
        Frames(5);
        Assert.True(car.transform.position.z > 0);

        Click("pauseFunc2");
        Assert.False(manager.soundBool);
        Click("resumFunc_2");
        Assert.True(manager.soundBool);
    }

    [Fact]
    public void MuteFlipsTheSoundAndTheIcon()
    {
        Click("muteFunc");
        Assert.True(manager.soundBool);
        Click("muteFunc");
        Assert.False(manager.soundBool);

        Click("muteFunc2");
        // Reads the sprite's name, so the sprite must have loaded; Resources.Load gives null when
        // its png is not beside the tests.
        Assert.Equal("MUTE", manager.muteButton.image.sprite.name);
        Click("muteFunc2");
        Assert.Equal("VOLUME", manager.muteButton.image.sprite.name);
    }

    [Fact]
    public void TheRoadMovesOnPastZ545()
    {
        float[] Stretches() => Engine.objects.Where(o => o.name.EndsWith("(Clone)")).Select(o => o.transform.position.z).ToArray();
        car.transform.position = new Vector3(0, 0, 545);
        Frames(1);
        // The road stretches sit 520 apart: with the car at z 545 they stay at 0 and 520, and at
        // 546 they move on to 520 and 1040.
        Assert.Equal(new float[] { 0, 520 }, Stretches());
        car.transform.position = new Vector3(0, 0, 546);
        Frames(1);
        Assert.Equal(new float[] { 520, 1040 }, Stretches());
    }

    [Fact]
    public void HurdlesRiseAndFallInMirror()
    {
        var hurdle = GameObject.Find("Hurdle").transform;
        var mirror = GameObject.Find("Hurdle1").transform;
        Click("playFunc");
        // After playFunc, 24 frames are 0.48 s of game time and bring the hurdle near y 5; 25 more
        // bring it near y 0, and Hurdle1 mirrors it exactly.
        Frames(24);
        Assert.InRange(hurdle.position.y, 4.5f, 5.5f);
        Assert.Equal(-hurdle.position.y, mirror.position.y);
        Frames(25);
        Assert.InRange(hurdle.position.y, -0.5f, 0.5f);
        Assert.Equal(-hurdle.position.y, mirror.position.y);
    }

    [Fact]
    public void ReverseStraightensTheCar()
    {
        // default has w 0, unlike identity's w 1, so the check can see that reverseFunc set the
        // rotation.
        manager.carRot.transform.rotation = default;
        Click("reverseFunc");
        Assert.Equal(Quaternion.identity, manager.carRot.transform.rotation);
    }

    [Fact]
    public void ExitQuits()
    {
        // Engine.quit is static, so it is cleared before the click.
        Engine.quit = false;
        Click("exitFunc");
        Assert.True(Engine.quit);
    }
}
