// Stand-in for the Unity engine: objects of the loaded level and their components.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class GameObject {
    internal static readonly List<GameObject> level = new List<GameObject>();
    readonly List<Component> components = new List<Component>();
    public string name;
    public string tag = "Untagged";
    public int layer;
    public Transform transform { get; }

    // A new object joins the loaded level.
    public GameObject(string name) {
        this.name = name;
        transform = AddComponent<Transform>();
        level.Add(this);
    }

    public T AddComponent<T>() where T : Component, new() {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

    public static GameObject FindGameObjectWithTag(string tag) => level.Find(o => o.tag == tag);

    // Calls the method of that name on each behaviour, private ones too, as the engine's messages do.
    internal void SendMessage(string message, object argument = null) {
        foreach (var behaviour in components.OfType<MonoBehaviour>()) {
            var method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new[] { argument });
        }
    }

    // Sends the message through the level; objects that a reload drops on the way get none.
    internal static void Broadcast(string message) {
        foreach (var o in level.ToList()) {
            if (level.Contains(o))
                o.SendMessage(message);
        }
    }
}

public class Component {
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    public bool CompareTag(string tag) => gameObject.tag == tag;
}

public class Transform : Component {
    public Vector3 position;
    public Vector3 localScale = new Vector3(1f, 1f, 1f);
}

public class MonoBehaviour : Component { }

// An axis-aligned box of its transform's localScale around its position.
public class Collider : Component {
    public bool isTrigger;
    internal readonly HashSet<Collider> overlapping = new HashSet<Collider>(); // bodies' boxes inside this trigger
    internal Vector3 min => transform.position - 0.5f * transform.localScale;
    internal Vector3 max => transform.position + 0.5f * transform.localScale;
}

public enum ForceMode { VelocityChange }

public class Rigidbody : Component {
    public bool useGravity = true;
    public bool isKinematic;
    internal Vector3 velocity;

    public void AddForce(Vector3 force, ForceMode mode) {
        velocity += force;
    }
}
