// Stand-in for the Unity engine's built-in components and assets (audio, particles, bodies, colliders,
// renderers, lights, camera, text, meshes, textures): written from what the game's scripts call. They keep
// state over time and make no sound or pixels.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; set; }
    }

    public class AudioSource : Behaviour
    {
        bool playing;
        float startedAt;
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        public float pitch = 1;
        public int priority = 128;

        // Sound runs in real time, whatever the time scale.
        public bool isPlaying =>
            playing && clip != null && (loop || Time.realtimeSinceStartup - startedAt < clip.length);

        public void Play()
        {
            playing = true;
            startedAt = Time.realtimeSinceStartup;
        }

        public void Stop() => playing = false;
        /// <summary>
        /// Pause here only clears the playing flag, as Stop does, so a later Play times the clip
        /// from its start; Unity's Pause keeps the position for UnPause to resume from.
        /// </summary>
        public void Pause() => playing = false;
    }

    public class ParticleSystem : Component
    {
        bool playing;
        float startedAt;
        public float duration = 1;

        public bool isPlaying => playing && Time.time - startedAt < duration;

        public void Play()
        {
            playing = true;
            startedAt = Time.time;
        }

        public void Stop() => playing = false;
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity = true;
        public float mass = 1;
        public float drag;
        public float angularDrag;
        public Vector3 force;

        // No forces are simulated: what is pushed is only added up.
        public void AddForce(Vector3 f) => force += f;
        public void AddForce(float x, float y, float z) => AddForce(new Vector3(x, y, z));
    }

    public class Collider : Component
    {
        internal int serial;
        public bool enabled { get; set; } = true;
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh;
    }

    public class Collision
    {
        public Collision(Collider other) => collider = other;
        public Collider collider { get; }
        public GameObject gameObject => collider.gameObject;
    }

    public class Mesh : Object { }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public Material(string name) => this.name = name;
        public Material(Material source) : this(source.name) => colors = new Dictionary<string, Color>(source.colors);
        public void SetColor(string propertyName, Color color) => colors[propertyName] = color;
        public Color GetColor(string propertyName) => colors.TryGetValue(propertyName, out var c) ? c : default;
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material[] materials = new Material[0];

        /// <summary>
        /// The materials field here is shared and is copied only when the object is instantiated,
        /// whereas reading materials in Unity gives instantiated copies.
        /// </summary>
        internal override void OnCopied() => materials = Array.ConvertAll(materials, m => new Material(m));
    }

    public class LineRenderer : Renderer
    {
        Dictionary<int, Vector3> points = new Dictionary<int, Vector3>();
        public float startWidth, endWidth;

        internal override void OnCopied()
        {
            base.OnCopied();
            points = new Dictionary<int, Vector3>(points);
        }

        public void SetPosition(int index, Vector3 position) => points[index] = position;
        public Vector3 GetPosition(int index) => points.TryGetValue(index, out var p) ? p : default;

        public void SetWidth(float start, float end)
        {
            startWidth = start;
            endWidth = end;
        }
    }

    public class TrailRenderer : Renderer { }

    public class Light : Behaviour { }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        // A point on the screen in pixels, z units in front of the camera, in world space.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            var halfHeight = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * position.z;
            var halfWidth = halfHeight * Screen.width / Screen.height;
            var local = new Vector3((position.x / Screen.width * 2 - 1) * halfWidth,
                (position.y / Screen.height * 2 - 1) * halfHeight, position.z);
            return transform.position + transform.rotation * local;
        }
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class CharacterController : Component { }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    // A blank placeholder: the host names it and gives its size.
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }
}
