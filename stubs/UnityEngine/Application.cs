// Stand-in for the Unity engine: level loading, the frame and input, driven by a host in place of the editor.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public static class Application {
    // The host's builder, in place of the scene files: makes the objects of the level with that index.
    public static Action<int> levelBuilder;
    public static int loadedLevel { get; private set; }

    public static void LoadLevel(int index) {
        GameObject.level.Clear();
        loadedLevel = index;
        levelBuilder(index);
        GameObject.Broadcast("Awake");
    }

    // One frame of the engine: FixedUpdate, one physics step, then Update.
    public static void RunFrame() {
        GameObject.Broadcast("FixedUpdate");
        Physics.Step();
        GameObject.Broadcast("Update");
    }
}

public static class Input {
    static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

    public static float GetAxisRaw(string axisName) => axes.GetValueOrDefault(axisName);

    // The host's keys: a value holds until it is set again.
    public static void SetAxis(string axisName, float value) {
        axes[axisName] = value;
    }
}
