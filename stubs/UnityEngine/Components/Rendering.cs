// Stand-ins for UnityEngine's Renderer, SpriteRenderer, SortingLayer, Bounds and ParticleSystem. They
// keep their state and draw nothing. A renderer's bounds are a one-unit sprite scaled by its
// transform. A particle system only counts the particles given to Emit, each living 5 s of game time.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Bounds
    {
        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            this.size = size;
        }

        public Vector3 center { get; set; }
        public Vector3 size { get; set; }
        public Vector3 extents { get { return new Vector3(size.x * 0.5f, size.y * 0.5f, size.z * 0.5f); } }
        public Vector3 min { get { return new Vector3(center.x - extents.x, center.y - extents.y, center.z - extents.z); } }
        public Vector3 max { get { return new Vector3(center.x + extents.x, center.y + extents.y, center.z + extents.z); } }
    }

    public class Renderer : Component
    {
        Material material;

        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Bounds(transform.position, new Vector3(System.Math.Abs(s.x), System.Math.Abs(s.y), 0f));
            }
        }

        /// Every renderer has a material; a fresh one is made when none was set.
        public Material sharedMaterial
        {
            get { return material ?? (material = new Material()); }
            set { material = value; }
        }

        public int sortingLayerID { get; set; }
        public int sortingOrder { get; set; }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
    }

    public struct SortingLayer
    {
        static readonly string[] names = { "Default", "FrontUI" };

        /// The layer's id from the project's fixed table (Default = 0); 0 for an unknown name.
        public static int NameToID(string name)
        {
            return System.Math.Max(0, System.Array.IndexOf(names, name));
        }
    }

    public class ParticleSystem : Component
    {
        const float lifetime = 5f;

        public struct Particle
        {
            public float remainingLifetime { get; set; }
        }

        public struct MainModule
        {
            readonly ParticleSystem system;

            internal MainModule(ParticleSystem system) { this.system = system; }

            public int maxParticles
            {
                get { return system.maxParticles; }
                set { system.maxParticles = value; }
            }
        }

        int maxParticles = 1000;
        List<float> births;   // Time.time of each live particle's emission

        public MainModule main { get { return new MainModule(this); } }
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }

        public void Emit(int count)
        {
            Prune();
            for (int i = 0; i < count && births.Count < maxParticles; i++)
            {
                births.Add(Time.time);
            }
        }

        /// Fills the array with the live particles, oldest first, and returns how many were written.
        public int GetParticles(Particle[] particles)
        {
            Prune();
            int n = System.Math.Min(particles.Length, births.Count);
            for (int i = 0; i < n; i++)
            {
                particles[i].remainingLifetime = births[i] + lifetime - Time.time;
            }
            return n;
        }

        void Prune()
        {
            if (births == null) births = new List<float>();
            births.RemoveAll(t => Time.time - t >= lifetime);
        }
    }
}
