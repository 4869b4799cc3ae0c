// Stand-in for the Unity engine's plain components and assets (UnityEngine, .UI, .EventSystems, .Audio,
// .Rendering.Universal): they keep the values the scripts set; nothing is drawn or heard.
// Written from what the game's scripts call; not Unity's code.
namespace UnityEngine
{
    public class Sprite : Object { }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        Material own;

        // Each renderer gets its own material, as Unity's `material` does.
        public Material material => own ??= new Material();

        internal override Component Copy()
        {
            var copy = (Renderer)base.Copy();
            copy.own = null;
            return copy;
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class ParticleSystem : Component { }

    // A circle: `radius` (set by the scene) times the object's world scale.
    public class Collider2D : Component
    {
        public float radius = 0.5f;
    }

    public enum CollisionDetectionMode { Discrete, Continuous }
    public enum RigidbodyInterpolation { None, Interpolate }

    public class Rigidbody : Component
    {
        public int solverIterations, solverVelocityIterations;
        public CollisionDetectionMode collisionDetectionMode;
        public RigidbodyInterpolation interpolation;
    }

    public class PhysicMaterial : Object
    {
        public float dynamicFriction, staticFriction, bounciness;
    }

    public class Collider : Component
    {
        public PhysicMaterial material;
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1f;
        /// <summary>
        /// Plays nothing in this stub, unlike Unity, where Play starts the source's clip.
        /// </summary>
        public void Play() { }
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }
    public interface IEventSystemHandler { }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
}

namespace UnityEngine.Audio
{
    using System.Collections.Generic;

    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            // Any name is stored and true returned here, unlike Unity, which returns false when
            // the mixer exposes no parameter by that name.
            values[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value) => values.TryGetValue(name, out value);
    }
}

namespace UnityEngine.Rendering.Universal
{
    public class Light2D : Component
    {
        public Color color = Color.white;
        public float intensity = 1f;
    }
}
