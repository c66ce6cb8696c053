// Stand-in for the Unity engine: cameras, rays, box colliders, wheels, bodies, sound, animation and collisions.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                // Only the object's activity is checked; Unity also requires the camera to be
                // enabled.
                foreach (GameObject o in Host.objects)
                    if (o && o.activeInHierarchy && o.tag == "MainCamera" && o.GetComponent<Camera>() is Camera c) return c;
                return null;
            }
        }

        // Perspective with a vertical field of view of 60 degrees.
        public Ray ScreenPointToRay(Vector3 position)
        {
            float t = MathF.Tan(30f * Mathf.Deg2Rad);
            var d = new Vector3((2f * position.x / Screen.width - 1f) * t * Screen.width / Screen.height, (2f * position.y / Screen.height - 1f) * t, 1f);
            return new Ray(transform.position, transform.rotation * d);
        }

        public Vector3 ScreenToViewportPoint(Vector3 position) => new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = Vector3.of(System.Numerics.Vector3.Normalize(direction.n)); }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Cast(ray, out hitInfo, null, float.MaxValue);

        // The nearest living collider within maxDistance, passing over skip.
        internal static bool Cast(Ray ray, out RaycastHit hitInfo, Collider skip, float maxDistance)
        {
            hitInfo = default;
            foreach (GameObject o in Host.objects)
                foreach (Component c in o.components)
                    if (c is Collider box && box && box != skip && box.Enter(ray) is float d && d <= maxDistance)
                    {
                        maxDistance = d;
                        hitInfo = new RaycastHit { point = ray.origin + ray.direction * d, collider = box };
                    }
            return hitInfo.collider != null;
        }
    }

    // A box of the given size around the object's position.
    public class Collider : Component
    {
        public Vector3 size;

        /// <summary>
        /// A ray starting inside the box hits it at distance 0 here, whereas Unity's raycasts skip
        /// colliders containing their origin.
        /// </summary>
        internal float? Enter(Ray ray)
        {
            float near = 0f, far = float.MaxValue;
            Vector3 o = ray.origin - transform.position;
            for (int i = 0; i < 3; i++)
            {
                float a = (-size[i] / 2 - o[i]) / ray.direction[i], b = (size[i] / 2 - o[i]) / ray.direction[i];
                near = Math.Max(near, Math.Min(a, b));
                far = Math.Min(far, Math.Max(a, b));
            }
            return near <= far ? near : null;
        }
    }

    public struct WheelHit
    {
        public Vector3 point;
    }

    public class WheelCollider : Collider
    {
        /// <summary>
        /// rpm can be set here; in Unity it is read-only and driven by the physics.
        /// </summary>
        public float radius = 0.5f, suspensionDistance = 0.3f, steerAngle, rpm;

        public bool GetGroundHit(out WheelHit hit)
        {
            bool grounded = Physics.Cast(new Ray(transform.position, Vector3.up * -1f), out RaycastHit h, this, radius + suspensionDistance);
            hit = new WheelHit { point = h.point };
            return grounded;
        }
    }

    // Force and torque (about the body's position) added up over one frame.
    public class Rigidbody : Component
    {
        public Vector3 force, torque;

        public void AddForceAtPosition(Vector3 force, Vector3 position)
        {
            // The sums are only recorded here; Unity would move the body.
            this.force += force;
            torque += Vector3.Cross(position - transform.position, force);
        }
    }

    public class AudioSource : Behaviour
    {
        public float pitch = 1f;
        public bool mute;
    }

    public class AnimationState
    {
        public float speed = 1f;
    }

    public class Animation : Behaviour
    {
        public Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public AnimationState this[string name] => states[name];
    }

    public class Collision
    {
        public GameObject gameObject;
    }
}
