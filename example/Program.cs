// The host's part, in place of the Unity editor: builds the level in code, then plays each command-line
// argument as a move (right/left, up/down, forward/back; forward+right presses both at once).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

var grabableLayer = (int)Math.Log2(Layers.grabable);
GameObject player = null, camera = null;

// Stands in for the scene file; GameReset's reload builds it again.
Application.levelBuilder = index => {
    new GameObject("GameController") { tag = Tags.gameController }.AddComponent<GameReset>();
    player = new GameObject("Player") { tag = Tags.player };
    player.AddComponent<Collider>();
    var body = player.AddComponent<Rigidbody>();
    body.isKinematic = true;
    body.useGravity = false;
    player.AddComponent<PlayerStretch>();
    camera = new GameObject("Camera");
    camera.transform.position = new Vector3(0f, 5f, -10f);
    camera.AddComponent<CameraMovement>();
    Cube(new Vector3(3f, 0f, 0f));
    Cube(new Vector3(3f, 4f, 0f));
    Cube(new Vector3(0f, 0f, 5f)).tag = Tags.blocking;
    Cube(new Vector3(3f, 4f, 6f));
    var goal = new GameObject("Goal");
    goal.transform.position = new Vector3(3f, 4f, 6f);
    goal.AddComponent<Collider>().isTrigger = true;
    goal.AddComponent<LevelComplete>();
};
Application.LoadLevel(0);

var keys = new Dictionary<string, (string axis, float value)> {
    ["right"] = ("Horizontal", 1f), ["left"] = ("Horizontal", -1f),
    ["up"] = ("Vertical", 1f), ["down"] = ("Vertical", -1f),
    ["forward"] = ("Forward/Backward", 1f), ["back"] = ("Forward/Backward", -1f),
};
foreach (var move in args) {
    // Holds the keys for one frame, then runs frames to one second.
    var pressed = move.Split('+').Select(word => keys[word]).ToList();
    pressed.ForEach(key => Input.SetAxis(key.axis, key.value));
    Application.RunFrame();
    pressed.ForEach(key => Input.SetAxis(key.axis, 0f));
    for (var frame = 1; frame < 50; frame++)
        Application.RunFrame();
    Console.WriteLine($"{move}: player {player.transform.position}, camera {camera.transform.position}");
}

GameObject Cube(Vector3 position) {
    var cube = new GameObject("Cube") { layer = grabableLayer };
    cube.transform.position = position;
    cube.AddComponent<Collider>();
    return cube;
}
