// Stand-in written for this project: not Unity's physics, only the boxes, queries, bodies and camera
// that the scripts and the scene files call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

/// <summary>An axis-aligned box around its transform, its size set by the scene.</summary>
public class Collider : Component
{
    public Vector3 size = Vector3.one;

    /// <summary>How far along the ray the box starts, or null when the ray misses it.</summary>
    internal float? Distance(Ray ray)
    {
        float near = 0, far = float.PositiveInfinity;
        for (int axis = 0; axis < 3; axis++)
        {
            float low = transform.position[axis] - size[axis] / 2, high = transform.position[axis] + size[axis] / 2;
            float origin = ray.origin[axis], direction = ray.direction[axis];
            if (direction == 0)
            {
                if (origin < low || origin > high)
                    return null;
                continue;
            }
            float t1 = (low - origin) / direction, t2 = (high - origin) / direction;
            near = Math.Max(near, Math.Min(t1, t2));
            far = Math.Min(far, Math.Max(t1, t2));
        }
        return near <= far ? near : null;
    }

    internal bool Touches(Vector3 center, float radius)
    {
        Vector3 closest = new Vector3(Clamp(center, 0), Clamp(center, 1), Clamp(center, 2));
        return (closest - center).sqrMagnitude <= radius * radius;
    }

    float Clamp(Vector3 point, int axis) => Math.Clamp(point[axis], transform.position[axis] - size[axis] / 2, transform.position[axis] + size[axis] / 2);
}

public struct Ray
{
    public Vector3 origin, direction;

    public Ray(Vector3 origin, Vector3 direction)
    {
        this.origin = origin;
        this.direction = direction.normalized;
    }
}

public struct RaycastHit
{
    public Collider collider;
}

public static class Physics
{
    public static Vector3 gravity = new Vector3(0, -9.81f, 0);

    static IEnumerable<Collider> InMask(int layerMask) => Engine.Active<Collider>().Where(c => (layerMask & 1 << c.gameObject.layer) != 0);

    /// <summary>The nearest collider of an active object whose layer is in the mask; the first made wins a tie.</summary>
    public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
    {
        hitInfo = default;
        float nearest = maxDistance;
        foreach (Collider collider in InMask(layerMask))
        {
            if (collider.Distance(ray) is float distance && distance < nearest)
            {
                nearest = distance;
                hitInfo.collider = collider;
            }
        }
        return hitInfo.collider != null;
    }

    public static int OverlapSphereNonAlloc(Vector3 position, float radius, Collider[] results, int layerMask)
    {
        int count = 0;
        foreach (Collider collider in InMask(layerMask).Where(c => c.Touches(position, radius)).Take(results.Length))
            results[count++] = collider;
        return count;
    }
}

public static class LayerMask
{
    static List<string> layers = new List<string> { "Default" };

    public static int NameToLayer(string layerName)
    {
        if (!layers.Contains(layerName))
            layers.Add(layerName);
        return layers.IndexOf(layerName);
    }
}

public class Rigidbody : Component
{
    public Vector3 position
    {
        get => transform.position;
        set => transform.position = value;
    }

    public Quaternion rotation
    {
        get => transform.rotation;
        set => transform.rotation = value;
    }

    public void MovePosition(Vector3 position) => this.position = position;

    public void MoveRotation(Quaternion rotation) => this.rotation = rotation;
}

/// <summary>Looks straight down from its height.</summary>
public class Camera : Component
{
    public static Camera main => Engine.Active<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera"));

    public Ray ScreenPointToRay(Vector3 position) => new Ray(new Vector3(position.x, transform.position.y, position.y), Vector3.down);
}
