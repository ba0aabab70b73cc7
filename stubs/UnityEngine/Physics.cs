// Stand-in for Unity's 2D physics queries, camera, layers and audio: no simulation, only the
// queries and state the game reads.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class BoxCollider2D : Behaviour
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;
    }

    public class Rigidbody2D : Behaviour
    {
        public bool simulated { get; set; } = true;
        public Vector2 velocity { get; set; }
        public float rotation { get; set; }
        public float angularVelocity { get; set; }
    }

    public struct RaycastHit2D
    {
        public BoxCollider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }

        public Transform transform
        {
            get { return collider != null ? collider.transform : null; }
        }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;
    }

    public static class Physics2D
    {
        /// <summary>
        /// Tests the active box colliders whose layer is in the mask, nearest first. A ray that
        /// starts inside a collider hits it; a zero direction tests the origin only.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = -1)
        {
            RaycastHit2D nearest = new RaycastHit2D();
            float best = float.PositiveInfinity;
            float length = direction.magnitude;
            Vector2 dir = length > 0 ? direction * (1 / length) : Vector2.zero;
            foreach (GameObject go in Host.AllObjects.Where(o => o.activeInHierarchy && (layerMask & (1 << o.layer)) != 0))
            {
                BoxCollider2D box = go.GetComponent<BoxCollider2D>();
                if (box == null || !box.enabled) { continue; }
                // Only position and offset place the box; the transform's rotation and scale are
                // ignored, unlike Unity, where they shape the collider.
                Vector2 center = (Vector2)go.transform.position + box.offset;
                float near = 0, far = float.PositiveInfinity;
                bool hit = Slab(origin.x, dir.x, center.x, box.size.x, ref near, ref far) && Slab(origin.y, dir.y, center.y, box.size.y, ref near, ref far);
                if (hit && near <= distance && near < best)
                {
                    best = near;
                    nearest = new RaycastHit2D { collider = box, point = origin + dir * near };
                }
            }
            return nearest;
        }

        static bool Slab(float origin, float dir, float center, float size, ref float near, ref float far)
        {
            float min = center - size / 2, max = center + size / 2;
            if (dir == 0) { return origin >= min && origin <= max; }
            float t1 = (min - origin) / dir, t2 = (max - origin) / dir;
            near = Math.Max(near, Math.Min(t1, t2));
            far = Math.Min(far, Math.Max(t1, t2));
            return near <= far;
        }
    }

    /// <summary>
    /// An orthographic view of 100 pixels a unit around the camera's position, on a 720 x 1280
    /// screen.
    /// </summary>
    public class Camera : Behaviour
    {
        const float PixelsPerUnit = 100f;
        static readonly Vector3 ScreenCenter = new Vector3(360, 640, 0);

        public static Camera main
        {
            // The first active object with a Camera is taken, not one tagged MainCamera as in
            // Unity.
            get { return Host.AllObjects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
        }

        public Ray ScreenPointToRay(Vector3 point)
        {
            Vector3 offset = point - ScreenCenter;
            Vector3 world = transform.position + new Vector3(offset.x / PixelsPerUnit, offset.y / PixelsPerUnit, 0);
            return new Ray { origin = world, direction = Vector3.forward };
        }

        public Vector3 WorldToScreenPoint(Vector3 world)
        {
            Vector3 offset = world - transform.position;
            return ScreenCenter + new Vector3(offset.x * PixelsPerUnit, offset.y * PixelsPerUnit, 0);
        }
    }

    public static class LayerMask
    {
        static readonly List<string> Names = new List<string>();

        /// <summary>
        /// User layers are numbered from 8, in the order their names are first asked for.
        /// </summary>
        public static int NameToLayer(string layerName)
        {
            // An unknown name gets a new layer here, unlike Unity, which returns -1 for it.
            if (!Names.Contains(layerName)) { Names.Add(layerName); }
            return 8 + Names.IndexOf(layerName);
        }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            // No clip plays, so isPlaying stays true until Stop, unlike Unity, where a non-looping
            // clip ending clears it.
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }
}
