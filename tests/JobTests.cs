/*
 * Builds the example's scene through Scene.Build, steps it with Scene.Run and checks the results
 * through the stub engine's static state: GameObject.live, the objects' transforms and materials,
 * SceneManager.loaded and AudioListener. xunit makes a new instance for each test, so each test
 * starts from a fresh build at time 0. At 50 frames a second, frame counts read as times, for
 * example 250 frames for 5 s. Find and AssertAt look objects up by name and compare vectors to
 * three decimal places.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Each test builds the example's scene and steps it at 50 frames a second; xunit runs the tests of
// one class one at a time.
public class JobTests
{
    public JobTests() => Scene.Build();

    /// <summary>
    /// Gives null when no live object has the name, so a destroyed object tests as null.
    /// </summary>
    static GameObject Find(string name) => GameObject.live.Find(o => o.name == name);

    static void AssertAt(float x, float y, float z, Vector3 actual)
    {
        Assert.Equal(x, actual.x, 3);
        Assert.Equal(y, actual.y, 3);
        Assert.Equal(z, actual.z, 3);
    }

    [Theory]
    [InlineData("player one", "w", "s", "d", "a")]
    [InlineData("player two", "up", "down", "right", "left")]
    public void PlayersMoveOneWayAFrameInPriorityUpDownRightLeftFacingIt(string name, string up, string down, string right, string left)
    {
        var player = Find(name).transform;
        float x = player.position.x;
        player.position = new Vector3(x, 3, 0);
        // All four keys are held and up wins. 25 frames bring the player to z 2.5, so a player
        // moves 0.1 a frame.
        Scene.Run(25, up, down, right, left);
        AssertAt(x, 0.812f, 2.5f, player.position);
        AssertAt(0, 0, 1, player.forward);
        // With up released, down wins and the player steps back 0.1, from z 2.5 to 2.4.
        Scene.Run(1, down, right, left);
        AssertAt(x, 0.812f, 2.4f, player.position);
        AssertAt(0, 0, -1, player.forward);
        Scene.Run(1, right, left);
        AssertAt(x + 0.1f, 0.812f, 2.4f, player.position);
        AssertAt(1, 0, 0, player.forward);
        Scene.Run(1, left);
        AssertAt(x, 0.812f, 2.4f, player.position);
        AssertAt(-1, 0, 0, player.forward);
    }

    [Theory]
    [InlineData("player one", "e")]
    [InlineData("player two", "rightcontrol")]
    public void BombKeyDropsOneBombAtTheRoundedPlace(string name, string key)
    {
        // The bomb's place is rounded per axis: 2.6 gives 3, 0.812 gives 1 and -1.4 gives -1.
        Find(name).transform.position = new Vector3(2.6f, 0.812f, -1.4f);
        // Holding the key for 10 frames drops only one bomb, since GetKeyDown is true only on the
        // frame the key goes down.
        Scene.Run(10, key);
        var bomb = Assert.Single(GameObject.live, o => o.GetComponent<bombscript>() != null);
        AssertAt(3, 1, -1, bomb.transform.position);
        // Releasing the key for one frame lets the next press count as a new key-down, so a second
        // bomb appears.
        Scene.Run(1);
        Scene.Run(1, key);
        Assert.Equal(2, GameObject.live.Count(o => o.GetComponent<bombscript>() != null));
    }

    static void DropAndBurst()
    {
        Scene.Run(1, "e");
        var bomb = GameObject.live.Single(o => o.GetComponent<bombscript>() != null);
        // Player one stands at x -3. After 250 frames (5 s) the bomb is still there, and it is
        // gone within the next 2 frames.
        Scene.Run(249);
        Assert.Contains(bomb, GameObject.live);
        Scene.Run(2);
        Assert.DoesNotContain(bomb, GameObject.live);
    }

    [Fact]
    public void BombBurstsIntoFourRocketsAndItsEffects()
    {
        DropAndBurst();
        var directions = GameObject.live.Where(o => o.name == "rocket(Clone)").Select(o => o.GetComponent<Rigidbody>().velocity).Select(v => (v.x, v.y, v.z)).ToList();
        Assert.Equal(4, directions.Count);
        // Each rocket flies at 10 units a second along +z, -z, +x or -x.
        foreach (var direction in new[] { (0f, 0f, 10f), (0f, 0f, -10f), (10f, 0f, 0f), (-10f, 0f, 0f) }) Assert.Contains(direction, directions);
        // The effects appear at the bomb's rounded place: player one's (-3, 0.812, 0) gives (-3,
        // 1, 0).
        AssertAt(-3, 1, 0, Find("bumm(Clone)").transform.position);
        AssertAt(-3, 1, 0, Find("eff(Clone)").transform.position);
    }

    [Fact]
    public void EffectsClearThreeSecondsAfterTheyStart()
    {
        DropAndBurst();
        // Counted from the burst, 148 frames (2.96 s) leave the effects in place, and 3 more
        // frames (just past 3 s) remove both.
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
        // After 500 frames in all (10 s) there is still no win; by frame 510 the win scene has
        // been asked for.
        Scene.Run(240);
        Assert.Null(SceneManager.loaded);
        Scene.Run(10);
        Assert.Equal("win", SceneManager.loaded);
        var controller = Find("game controller").GetComponent<GameController>();
        // One more decrement leaves playercount at 0, so the controller counted one player left.
        controller.playercountminus(1);
        Assert.Equal(0, controller.playercount);
    }

    [Fact]
    public void WallPopsUpAfterATenthOfASecond()
    {
        Scene.Run(1);
        AssertAt(0, 0, 0, Find("wall").transform.position);
        Scene.Run(5);
        // After 6 frames the wall has risen from y 0 to y 16.
        AssertAt(0, 16, 0, Find("wall").transform.position);
    }

    [Fact]
    public void CylinderTextureScrollsBySpeedASecond()
    {
        // 50 frames make one second, so the offsets equal speedx 0.1 and speed 0.5.
        Scene.Run(50);
        var offset = Find("cylinder").GetComponent<Renderer>().material.mainTextureOffset;
        Assert.Equal(0.1f, offset.x, 3);
        Assert.Equal(0.5f, offset.y, 3);
    }

    [Fact]
    public void PlayerTwosRocketsKillPlayerOneAndTheRoundEndsInWin()
    {
        var one = Find("player one");
        // At 0.1 a frame, 40 frames take player two from x 3 to x -1. Its bomb bursts there, and
        // the -x rocket flies 3 units to x -4, passing player one at -3.
        Scene.Run(40, "left");
        Scene.Run(1, "rightcontrol");
        Scene.Run(260);
        Assert.DoesNotContain(one, GameObject.live);
        AssertAt(-3, 0.812f, 0, Find("death effect(Clone)").transform.position);
        Assert.NotNull(Find("player two"));
        Scene.Run(250);
        Assert.Equal("win", SceneManager.loaded);
    }

    [Fact]
    public void OwnRocketsAndOtherTagsKillNobody()
    {
        DropAndBurst();
        Scene.Run(20);
        // Rockets clear after 0.3 s (15 frames), so by now only the Untagged effect clones at (-3,
        // 1, 0) remain. Player two overlaps them at x -2.5 but is not killed.
        Find("player two").transform.position = new Vector3(-2.5f, 0.812f, 0);
        Scene.Run(5);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Player").Length);
        Assert.Null(Find("death effect(Clone)"));
    }

    [Fact]
    public void ColourBarTurnsACubeYellowAndPulsesAWallItStaysIn()
    {
        Scene.Run(1);
        Assert.Equal(Color.yellow, Find("cube").GetComponent<Renderer>().material.color);
        var wall = Find("fal wall");
        // This puts the wall at the bar's place, as the cube, so the two now overlap.
        wall.transform.position = new Vector3(10, 0, 0.5f);
        Scene.Run(10);
        var material = wall.GetComponent<Renderer>().material;
        Assert.Equal(Color.red, material.colors["_SpecColor"]);
        Assert.Equal(0.8f, material.color.r, 3);
        Assert.Equal(0.2f, material.color.g, 3);
    }

    [Fact]
    public void SmallColourBarPulsesACubeItStaysIn()
    {
        var material = Find("small cube").GetComponent<Renderer>().material;
        Scene.Run(2);
        Assert.Equal(Color.blue, material.colors["_SpecColor"]);
        var first = material.color;
        Scene.Run(10);
        Assert.NotEqual(first, material.color);
        // A Lerp from red to green gives r = 1 - t and g = t, so r + g stays 1 whatever t is.
        Assert.Equal(1, material.color.r + material.color.g, 3);
    }

    [Fact]
    public void MusicTurnsTheBrickAndMovesTheBarsAndSilenceLeavesThemStill()
    {
        var brick = Find("brick").transform;
        // With nothing playing, GetOutputData gives zeros, so the brick and the bars stay still.
        Scene.Run(5);
        Assert.Equal(Quaternion.identity, brick.rotation);
        Assert.Equal(0, Find("colour bar").transform.position.z);
        // The ramp runs from 0 toward -1 at 3200 samples a second; after 5 frames (0.1 s) playback
        // is 320 samples in.
        AudioListener.Play(new[] { Enumerable.Range(0, 5000).Select(i => -i / 5000f).ToArray() }, 3200);
        Scene.Run(5);
        var turned = brick.rotation;
        // Read before the step, because that step's Update sees the same Time.time and so the same
        // 64 samples.
        var sound = AudioListener.GetOutputData(64, 0);
        Scene.Run(1);
        // The brick turns by samples 10, 20 and 30, each times 20, as Euler angles on top of its
        // earlier rotation.
        Assert.Equal(turned * Quaternion.Euler(new Vector3(sound[10] * 20, sound[20] * 20, sound[30] * 20)), brick.rotation);
        // Both bars move to z = -10 times sample 10. Since the sample is negative, the bars move
        // toward +z.
        Assert.Equal(-sound[10] * 10, Find("colour bar").transform.position.z);
        Assert.Equal(-sound[10] * 10, Find("small colour bar").transform.position.z);
        Assert.True(sound[10] < 0);
        // A visualizer added mid-run gets Start on its first step and turns at once.
        var fresh = new GameObject("fresh brick").AddComponent<musicvisualizer>();
        fresh.brick = fresh.transform;
        Scene.Run(1);
        Assert.NotEqual(Quaternion.identity, fresh.brick.rotation);
    }
}
