// Stand-in for the Unity engine's physics, plain: every collider is a sphere of a radius about its
// transform, a floor at y = 0 that nothing goes below, rigidbodies with velocity, gravity and drag,
// and trigger enter and exit messages. Also the holders the scripts set: renderers, materials,
// Animator, Camera, AudioListener, Canvas, ParticleSystem, Mesh and Texture2D.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct RaycastHit
    {
        public Transform transform;
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public float radius = 0.5f;

        // Resting on the floor: the sphere's lowest point at y = 0.
        internal Vector3 OnFloor(Vector3 p) => p.y < radius ? new Vector3(p.x, radius, p.z) : p;
    }

    public class BoxCollider : Collider
    {
    }

    public class CapsuleCollider : Collider
    {
    }

    public class CharacterController : Collider
    {
        public void Move(Vector3 motion)
        {
            if (enabled)
            {
                transform.position = OnFloor(transform.position + motion);
            }
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;
        public float drag;
    }

    public static class Physics
    {
        static readonly HashSet<(Collider body, Collider trigger)> touching = new HashSet<(Collider, Collider)>();

        static IEnumerable<Collider> Colliders() => GameObject.all.Where(o => o.inScene && o.activeInHierarchy)
            .SelectMany(o => o.components.OfType<Collider>()).Where(c => c.enabled && !c.destroyed);

        // The nearest collider along the ray, but not one that holds the origin.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity)
        {
            hitInfo = default;
            Vector3 dir = direction.normalized;
            float nearest = float.PositiveInfinity;
            foreach (Collider c in Colliders())
            {
                Vector3 toCentre = c.transform.position - origin;
                float along = Vector3.Dot(toCentre, dir);
                float offAxis = toCentre.sqrMagnitude - along * along;
                float r2 = c.radius * c.radius;
                if (toCentre.sqrMagnitude <= r2 || along < 0 || offAxis > r2)
                {
                    continue;
                }
                float distance = along - System.MathF.Sqrt(r2 - offAxis);
                if (distance <= maxDistance && distance < nearest)
                {
                    nearest = distance;
                    hitInfo.transform = c.transform;
                }
            }
            return hitInfo.transform != null;
        }

        public static bool CheckSphere(Vector3 position, float radius, int layerMask) =>
            Colliders().Any(c => (layerMask & (1 << c.gameObject.layer)) != 0 && Vector3.Distance(position, c.transform.position) < radius + c.radius);

        internal static void Step()
        {
            float dt = Time.deltaTime;
            foreach (Rigidbody rb in GameObject.all.Where(o => o.inScene && o.activeInHierarchy).SelectMany(o => o.components.OfType<Rigidbody>()).ToList())
            {
                if (rb.useGravity)
                {
                    rb.velocity.y -= 9.81f * dt;
                }
                rb.velocity = rb.velocity * System.MathF.Max(0, 1 - rb.drag * dt);
                Vector3 p = rb.transform.position + rb.velocity * dt;
                Collider body = rb.GetComponent<Collider>();
                float floor = body != null ? body.radius : 0;
                if (p.y < floor)
                {
                    p.y = floor;
                    rb.velocity.y = System.MathF.Max(0, rb.velocity.y);
                }
                rb.transform.position = p;
                if (body == null)
                {
                    continue;
                }
                foreach (Collider trigger in Colliders().Where(c => c.isTrigger && c.gameObject != rb.gameObject).ToList())
                {
                    bool overlaps = body.enabled && Vector3.Distance(p, trigger.transform.position) < body.radius + trigger.radius;
                    if (overlaps && touching.Add((body, trigger)))
                    {
                        SendToScripts(trigger, "OnTriggerEnter", body);
                    }
                    else if (!overlaps && touching.Remove((body, trigger)))
                    {
                        SendToScripts(trigger, "OnTriggerExit", body);
                    }
                }
            }
        }

        static void SendToScripts(Collider trigger, string message, Collider other)
        {
            foreach (MonoBehaviour b in trigger.gameObject.components.OfType<MonoBehaviour>().Where(b => b.enabled).ToList())
            {
                EngineLoop.Send(b, message, other);
            }
        }
    }

    public class Material : Object
    {
        public Material(string name)
        {
            this.name = name;
        }

        public override string ToString() => name;
    }

    public class Mesh : Object
    {
    }

    public class Texture2D : Object
    {
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material[] sharedMaterials = new Material[0];

        // A copy on get, as Unity gives each renderer its own instances.
        public Material[] materials
        {
            // Only the array is new; its Material objects are the shared ones, where Unity's
            // getter gives the renderer new Material instances.
            get { return (Material[])sharedMaterials.Clone(); }
            set { sharedMaterials = value; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
    }

    public class Animator : Behaviour
    {
        public Dictionary<string, float> floats;

        public void SetFloat(string name, float value)
        {
            floats = floats ?? new Dictionary<string, float>();
            floats[name] = value;
        }

        public float GetFloat(string name) => floats != null && floats.TryGetValue(name, out float value) ? value : 0;
    }

    public class Camera : Behaviour
    {
        public float nearClipPlane = 0.3f;

        // The camera's position plus its forward times the point's z.
        public Vector3 ScreenToWorldPoint(Vector3 position) => transform.position + transform.forward * position.z;
    }

    public class AudioListener : Behaviour
    {
    }

    public class Canvas : Behaviour
    {
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
        }
    }
}
