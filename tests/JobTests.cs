using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test builds the example's scene and steps it at 50 frames a second.
public class JobTests
{
    public JobTests() => Scene.Build();

    static GameObject Find(string name) => GameObject.live.Find(o => o.name == name);

    static void AssertAt(float x, float y, float z, Vector3 actual)
    {
        Assert.Equal(x, actual.x, 3);
        Assert.Equal(y, actual.y, 3);
        Assert.Equal(z, actual.z, 3);
    }

    [Theory]
    [InlineData("player one", "w", "a")]
    [InlineData("player two", "up", "left")]
    public void PlayersMoveAndFaceTheirTravel(string name, string up, string left)
    {
        var player = Find(name).transform;
        float x = player.position.x;
        player.position = new Vector3(x, 3, 0);
        Scene.Run(25, up);
        AssertAt(x, 0.812f, 2.5f, player.position);
        AssertAt(0, 0, 1, player.forward);
        Scene.Run(10, left);
        AssertAt(x - 1, 0.812f, 2.5f, player.position);
        AssertAt(-1, 0, 0, player.forward);
    }

    [Theory]
    [InlineData("player one", "w", "s", "d", "a")]
    [InlineData("player two", "up", "down", "right", "left")]
    public void MovesGoOneDirectionAFrameInPriorityUpDownRightLeft(string name, string up, string down, string right, string left)
    {
        var player = Find(name).transform;
        float x = player.position.x;
        Scene.Run(1, up, down, right, left);
        AssertAt(x, 0.812f, 0.1f, player.position);
        Scene.Run(1, down, right, left);
        AssertAt(x, 0.812f, 0, player.position);
        AssertAt(0, 0, -1, player.forward);
        Scene.Run(1, right, left);
        AssertAt(x + 0.1f, 0.812f, 0, player.position);
        AssertAt(1, 0, 0, player.forward);
    }

    [Theory]
    [InlineData("player one", "e")]
    [InlineData("player two", "rightcontrol")]
    public void BombKeyDropsOneBombAtTheRoundedPlace(string name, string key)
    {
        Find(name).transform.position = new Vector3(2.6f, 0.812f, -1.4f);
        Scene.Run(10, key);
        var bomb = Assert.Single(GameObject.live, o => o.GetComponent<bombscript>() != null);
        AssertAt(3, 1, -1, bomb.transform.position);
        Scene.Run(1);
        Scene.Run(1, key);
        Assert.Equal(2, GameObject.live.Count(o => o.GetComponent<bombscript>() != null));
    }

    static GameObject DropAndBurst()
    {
        Scene.Run(1, "e");
        var bomb = GameObject.live.Single(o => o.GetComponent<bombscript>() != null);
        Scene.Run(249);
        Assert.Contains(bomb, GameObject.live);
        Scene.Run(2);
        Assert.DoesNotContain(bomb, GameObject.live);
        return bomb;
    }

    [Fact]
    public void BombBurstsIntoFourRocketsAndItsEffects()
    {
        var bomb = DropAndBurst();
        var directions = GameObject.live.Where(o => o.name == "rocket(Clone)").Select(o => o.GetComponent<Rigidbody>().velocity).Select(v => (v.x, v.y, v.z)).ToList();
        Assert.Equal(4, directions.Count);
        foreach (var direction in new[] { (0f, 0f, 10f), (0f, 0f, -10f), (10f, 0f, 0f), (-10f, 0f, 0f) }) Assert.Contains(direction, directions);
        AssertAt(-3, 1, 0, Find("bumm(Clone)").transform.position);
        AssertAt(-3, 1, 0, Find("eff(Clone)").transform.position);
    }

    [Fact]
    public void EffectsClearThreeSecondsAfterTheyStart()
    {
        DropAndBurst();
        Scene.Run(148);
        Assert.NotNull(Find("bumm(Clone)"));
        Scene.Run(3);
        Assert.Null(Find("bumm(Clone)"));
        Assert.Null(Find("eff(Clone)"));
    }

    [Fact]
    public void RoundEndsInWinWhenOnePlayerIsLeftAtTheNextCount()
    {
        Scene.Run(260);
        Assert.Null(SceneManager.loaded);
        UnityEngine.Object.Destroy(Find("player two"));
        Scene.Run(240);
        Assert.Null(SceneManager.loaded);
        Scene.Run(10);
        Assert.Equal("win", SceneManager.loaded);
        var controller = Find("game controller").GetComponent<GameController>();
        controller.playercountminus(1);
        Assert.Equal(0, controller.playercount);
    }

    [Fact]
    public void WallPopsUpAfterATenthOfASecond()
    {
        Scene.Run(1);
        AssertAt(0, 0, 0, Find("wall").transform.position);
        Scene.Run(5);
        AssertAt(0, 16, 0, Find("wall").transform.position);
    }

    [Fact]
    public void CylinderTextureScrollsBySpeedASecond()
    {
        Scene.Run(50);
        var offset = Find("cylinder").GetComponent<Renderer>().material.mainTextureOffset;
        Assert.Equal(0.1f, offset.x, 3);
        Assert.Equal(0.5f, offset.y, 3);
    }
}
