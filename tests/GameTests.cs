using System;
using UnityEngine;
using Xunit;

// The stand-in's level is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {
    static readonly Vector3 origin = new Vector3(0f, 0f, 0f);

    /// <summary>
    /// Looked up again on every read, so after a reload it returns the new player object.
    /// </summary>
    static GameObject Player => GameObject.FindGameObjectWithTag(Tags.player);

    // Loads a level of the game controller, the player at the origin and grabable cubes, then what extra builds.
    static void Load(Action extra, params Vector3[] cubes) {
        // LoadLevel runs this builder and only then broadcasts Awake, so anything extra sets up is
        // in place before Awake runs.
        Application.levelBuilder = index => {
            new GameObject("GameController") { tag = Tags.gameController }.AddComponent<GameReset>();
            var player = new GameObject("Player") { tag = Tags.player };
            player.AddComponent<Collider>();
            var body = player.AddComponent<Rigidbody>();
            body.isKinematic = true;
            body.useGravity = false;
            player.AddComponent<PlayerStretch>();
            foreach (var position in cubes)
                Cube(position);
            extra?.Invoke();
        };
        Application.LoadLevel(0);
    }

    /// <summary>
    /// Cubes go on layer 8 unless another layer is given; the goal test puts its trigger on layer
    /// 0.
    /// </summary>
    static GameObject Cube(Vector3 position, int layer = 8) {
        var cube = new GameObject("Cube") { layer = layer };
        cube.transform.position = position;
        cube.AddComponent<Collider>();
        return cube;
    }

    static void Run(int frames) {
        for (var i = 0; i < frames; i++)
            Application.RunFrame();
    }

    // Holds the keys for one frame, then runs frames with none.
    static void Press(int frames, params (string axis, float value)[] keys) {
        foreach (var key in keys)
            Input.SetAxis(key.axis, key.value);
        // The key frame is a frame of its own, so Press(50) runs 51 frames in all.
        Application.RunFrame();
        foreach (var key in keys)
            Input.SetAxis(key.axis, 0f);
        Run(frames);
    }

    [Fact]
    public void StretchReachesTheNextCube() {
        var target = new Vector3(3f, 0f, 0f);
        Load(null, target, new Vector3(3f, 4f, 0f));
        var transform = Player.transform;
        Press(0, ("Horizontal", 1f));
        var widest = 1f;
        var beforeLock = transform.position;
        var scaleBeforeLock = transform.localScale;
        // Stops on the first frame that lands exactly on the target, or after 50 frames;
        // beforeLock keeps the position from the frame before that.
        for (var i = 0; i < 50 && transform.position != target; i++) {
            beforeLock = transform.position;
            scaleBeforeLock = transform.localScale;
            Application.RunFrame();
            widest = Math.Max(widest, transform.localScale.x);
        }
        Assert.True(widest > 1f);
        // The step before lock has eased onto the target and shrunk back.
        Assert.InRange(beforeLock.x, 2.9f, 3f);
        Assert.True(scaleBeforeLock.x < 2f);
        Assert.Equal(target, transform.position);
        Assert.Equal(new Vector3(1f, 1f, 1f), transform.localScale);
        Press(50, ("Vertical", 1f));
        Assert.Equal(new Vector3(3f, 4f, 0f), transform.position);
    }

    [Fact]
    public void BlockedAndDiagonalMovesAreIgnored() {
        // Forward is answered only by a cube tagged blocking, and the second press holds two axes
        // in the same frame.
        Load(() => Cube(new Vector3(0f, 0f, 5f)).tag = Tags.blocking, new Vector3(3f, 0f, 0f), new Vector3(0f, 3f, 0f));
        Press(50, ("Forward/Backward", 1f));
        Press(50, ("Horizontal", 1f), ("Vertical", 1f));
        Assert.Equal(origin, Player.transform.position);
        Assert.True(Player.GetComponent<Rigidbody>().isKinematic);
    }

    [Fact]
    public void NoCubeInReachFlingsThePlayerAndReloadsTheLevel() {
        Load(null);
        var player = Player;
        var body = player.GetComponent<Rigidbody>();
        // There are no cubes, so the player is expected to go free and fall, reaching x < -1
        // within three frames.
        Press(2, ("Horizontal", -1f));
        Assert.False(body.isKinematic);
        Assert.True(body.useGravity);
        Assert.True(player.transform.position.x < -1f);
        // Counted from the key frame, 3 + 140 = 143 frames is 2.86 s, still short of 3 s; 20 more
        // frames make 163, which is 3.26 s.
        Run(140); // GameReset.resetTime is 3 s, 150 frames
        Assert.Same(player, Player);
        Run(20);
        Assert.NotSame(player, Player);
        Assert.Equal(origin, Player.transform.position);
    }

    [Fact]
    public void ReachingTheGoalFreezesInputAndReloadsTheLevel() {
        var goal = new Vector3(3f, 0f, 0f);
        Load(() => {
            var trigger = Cube(goal, 0);
            // Physics.Step reports only boxes whose object has a Rigidbody, so the player's box
            // entering this box reaches LevelComplete.
            trigger.GetComponent<Collider>().isTrigger = true;
            trigger.AddComponent<LevelComplete>();
        }, goal, new Vector3(3f, 4f, 0f));
        var player = Player;
        Press(50, ("Horizontal", 1f));
        // Pressed after reaching the goal; the player is expected to stay on the goal.
        Press(50, ("Vertical", 1f));
        Assert.Equal(goal, player.transform.position);
        Assert.Same(player, Player);
        Run(60);
        Assert.NotSame(player, Player);
    }

    [Fact]
    public void CameraFollowsThePlayerAtItsFirstOffset() {
        GameObject camera = null;
        Load(() => {
            camera = new GameObject("Camera");
            camera.transform.position = new Vector3(0f, 5f, -10f);
            camera.AddComponent<CameraMovement>();
        }, new Vector3(3f, 0f, 0f));
        // 401 frames in all, so the camera has had time to settle at the player's x while keeping
        // y 5 and z -10.
        Press(400, ("Horizontal", 1f));
        var position = camera.transform.position;
        Assert.InRange(position.x, 2.99f, 3f);
        Assert.Equal(5f, position.y);
        Assert.Equal(-10f, position.z);
    }

    [Fact]
    public void GrowSpeedBelowOneBecomesTwo() {
        // The value is set before Awake runs, and Awake is expected to raise it to 2.
        Load(() => Player.GetComponent<PlayerStretch>().growSpeed = 0.5f);
        Assert.Equal(2f, Player.GetComponent<PlayerStretch>().growSpeed);
    }

    [Fact]
    public void VectorUtilsRules() {
        var vec = new Vector3(2f, 3f, 4f);
        Assert.Equal(new Vector3(2f, 0f, -4f), VectorUtils.TriMask(new[] { 1, 0, -1 }, vec));
        // With a float mask, 0.05 counts as 0 while 0.5 and -0.2 count as signs.
        Assert.Equal(new Vector3(2f, 0f, -4f), VectorUtils.TriMask(new Vector3(0.5f, 0.05f, -0.2f), vec));
        Assert.Equal(new[] { 1, 0, -1 }, VectorUtils.MakeTriMask(new[] { 5, 0, -3 }));
        // 0.1 still counts as a sign here, while 0.09 counts as 0.
        Assert.Equal(new[] { 1, 0, -1 }, VectorUtils.MakeTriMask(new Vector3(0.1f, 0.09f, -0.1f)));
        Assert.Equal(new Vector3(1f, 0f, 0.5f), VectorUtils.Clamp(new Vector3(5f, -5f, 0.5f), origin, new Vector3(1f, 1f, 1f)));
        Assert.Equal(-1, VectorUtils.FindMajorAxis(origin));
        // On a tie, the first axis wins, and size is compared without sign, so -3 in the next case
        // wins.
        Assert.Equal(0, VectorUtils.FindMajorAxis(new Vector3(2f, -2f, 1f)));
        Assert.Equal(1, VectorUtils.FindMajorAxis(new Vector3(1f, -3f, 2f)));
        Assert.True(VectorUtils.IsCardinal(new Vector3(0.5f, 0.05f, 0f)));
        Assert.False(VectorUtils.IsCardinal(new Vector3(0.5f, 0.5f, 0f)));
        Assert.False(VectorUtils.IsCardinal(origin));
    }
}
