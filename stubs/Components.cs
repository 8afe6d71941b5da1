// Stand-in for UnityEngine's colliders, audio, particles, renderers, cameras, art assets,
// Application and attributes, UnityEngine.UI's Image and Button, and TMPro's TextMeshProUGUI.
// Art is a blank placeholder with a name; sounds and opened addresses are printed.
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        public float radius = 0.5f;
    }

    public class CapsuleCollider : Collider
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;

        public void Play() => Console.WriteLine("sound: " + clip.name + (loop ? " (looping)" : ""));

        public void Stop() => Console.WriteLine("sound stopped: " + clip.name);

        public void PlayOneShot(AudioClip oneShot) => Console.WriteLine("sound: " + oneShot.name);
    }

    public class ParticleSystem : Component
    {
        public Color color;

        public ColorOverLifetimeModule colorOverLifetime => new ColorOverLifetimeModule { system = this };

        /// <summary>
        /// A handle: the colour set on a copy reaches the system.
        /// </summary>
        public struct ColorOverLifetimeModule
        {
            internal ParticleSystem system;

            public Color color
            {
                get => system.color;
                set => system.color = value;
            }
        }
    }

    public class Material : Object
    {
    }

    public class MeshRenderer : Component
    {
        public Material sharedMaterial;
    }

    public class Camera : Component
    {
    }

    public class Sprite : Object
    {
    }

    public static class Application
    {
        public static string identifier = "com.example.excavator";
        public static int targetFrameRate = 50;

        /// <summary>
        /// No browser here: the address is printed.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("open url: " + url);
    }

    public class SerializeField : Attribute
    {
    }

    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height)
        {
        }
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public float fillAmount = 1;
        public Sprite sprite;
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class Button : Component
    {
        public bool interactable = true;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component
    {
        public string text = "";
    }
}
