// Stand-in for the Unity engine's physics: box raycasts, falling bodies and trigger boxes; no collisions.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public struct RaycastHit {
    public Collider collider;
    public Transform transform => collider.transform;
}

public static class Physics {
    static readonly Vector3 gravity = new Vector3(0f, -9.81f, 0f);

    static IEnumerable<T> All<T>() where T : Component =>
        GameObject.level.Select(o => o.GetComponent<T>()).Where(c => c != null);

    // The nearest box on the mask's layers that the ray enters within maxDistance. A box that the ray
    // starts in or on is not hit.
    public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) {
        hitInfo = new RaycastHit();
        var nearest = maxDistance;
        foreach (var box in All<Collider>().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0)) {
            Vector3 min = box.min, max = box.max;
            float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
            for (var i = 0; i < 3; i++) {
                if (direction[i] == 0f) {
                    if (origin[i] < min[i] || origin[i] > max[i])
                        exit = float.NegativeInfinity;
                } else {
                    var a = (min[i] - origin[i]) / direction[i];
                    var b = (max[i] - origin[i]) / direction[i];
                    enter = Math.Max(enter, Math.Min(a, b));
                    exit = Math.Min(exit, Math.Max(a, b));
                }
            }
            if (enter > 0f && enter <= exit && enter <= nearest) {
                nearest = enter;
                hitInfo.collider = box;
            }
        }
        return hitInfo.collider != null;
    }

    // One step: free bodies fall and move, then each trigger hears of a body's box that starts to overlap it.
    internal static void Step() {
        foreach (var body in All<Rigidbody>().Where(b => !b.isKinematic)) {
            if (body.useGravity)
                body.velocity += Time.deltaTime * gravity;
            body.transform.position += Time.deltaTime * body.velocity;
        }
        var boxes = All<Collider>().ToList();
        foreach (var trigger in boxes.Where(c => c.isTrigger)) {
            foreach (var box in boxes.Where(c => c != trigger && c.GetComponent<Rigidbody>() != null)) {
                if (!Overlaps(trigger, box))
                    trigger.overlapping.Remove(box);
                else if (trigger.overlapping.Add(box))
                    trigger.gameObject.SendMessage("OnTriggerEnter", box);
            }
        }
    }

    static bool Overlaps(Collider a, Collider b) =>
        Enumerable.Range(0, 3).All(i => a.min[i] < b.max[i] && b.min[i] < a.max[i]);
}
