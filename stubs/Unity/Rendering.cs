// Stand-in for Unity's renderers, particles, camera, sound and animation (UnityEngine): their state is kept,
// nothing is drawn or played.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object { }
    public class Font : Object { }
    public class AudioClip : Object { }

    public partial class Renderer : Component { }

    public partial class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public partial class Camera : Behaviour
    {
        public Color backgroundColor { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public static Camera main => Engine.Live().Where(go => go.activeInHierarchy && go.CompareTag("MainCamera"))
            .SelectMany(go => go.components).OfType<Camera>().FirstOrDefault(c => c.enabled);
    }

    public partial class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
    }

    public partial class AudioSource : Behaviour
    {
        /// <summary>Host part: the names of the clips played since Engine.Reset.</summary>
        public static readonly List<string> played = new List<string>();
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public void PlayOneShot(AudioClip oneShot, float volumeScale = 1f)
        {
            if (oneShot) played.Add(oneShot.name);
        }
    }

    public partial class Animator : Behaviour
    {
        private Dictionary<string, object> parameters = new Dictionary<string, object>();
        /// <summary>Host part: the state last entered by Play or CrossFade.</summary>
        public string currentState { get; private set; }

        public void SetTrigger(string name) => parameters[name] = true;
        public void ResetTrigger(string name) => parameters[name] = false;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && v is bool b && b;
        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) => currentState = stateName;
        public void CrossFade(string stateName, float transitionDuration, int layer = -1, float normalizedTimeOffset = float.NegativeInfinity) => currentState = stateName;
    }

    public partial class ParticleSystem : Component
    {
        public struct Particle
        {
            public Vector3 position;
            public float remainingLifetime, startLifetime;
        }
        public struct MinMaxCurve
        {
            public float constant;
            public MinMaxCurve(float constant) { this.constant = constant; }
            public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve(constant);
        }
        public struct MainModule
        {
            internal ParticleSystem system;
            public int maxParticles { get => system.maxParticles; set => system.maxParticles = value; }
            public MinMaxCurve startLifetime { get => system.lifetime; set => system.lifetime = value; }
        }

        private int maxParticles = 1000;
        private MinMaxCurve lifetime = 5f;
        private List<Particle> particles = new List<Particle>();
        /// <summary>Host setting: how many particles Play emits (the system's burst).</summary>
        public int emitOnPlay = 1;

        public MainModule main => new MainModule { system = this };
        /// <summary>
        /// Nothing here sets isPlaying back to false, unlike Unity, where a system that does not
        /// loop stops after its duration.
        /// </summary>
        public bool isPlaying { get; private set; }
        public int particleCount => particles.Count;

        public void Play()
        {
            isPlaying = true;
            // Play adds one burst and nothing more, unlike Unity, which keeps emitting at its
            // emission rate while playing.
            Emit(emitOnPlay);
        }
        public void Emit(int count)
        {
            for (int i = 0; i < count && particles.Count < maxParticles; i++)
                particles.Add(new Particle { position = transform.position, remainingLifetime = lifetime.constant, startLifetime = lifetime.constant });
        }

        public int GetParticles(Particle[] buffer)
        {
            int n = System.Math.Min(buffer.Length, particles.Count);
            particles.CopyTo(0, buffer, 0, n);
            return n;
        }

        internal void Age(float dt)
        {
            for (int i = 0; i < particles.Count; i++)
            {
                Particle p = particles[i];
                p.remainingLifetime -= dt;
                particles[i] = p;
            }
            particles.RemoveAll(p => p.remainingLifetime <= 0);
        }
    }
}
