// Stand-in for the Unity engine's renderers, text, audio, particles, animator and camera, written
// from what the game's scripts call. Nothing is drawn or heard: these hold state, and the host
// reads it (a TextMesh's text change is printed).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class AudioClip : Object
    {
        /// <summary>
        /// Every clip lasts 1 second here, so a non-looping AudioSource reports isPlaying for 1 s
        /// after Play. In Unity the length comes from the clip's audio data.
        /// </summary>
        public float length = 1f;
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
        public string sortingLayerName = "Default";
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
        public Sprite sprite;
        public Vector2 size = Vector2.one;
    }

    public class MeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        readonly List<Vector3> m_points = new List<Vector3>();
        public Color startColor = Color.white;
        public Color endColor = Color.white;
        public bool useWorldSpace = true;

        public int positionCount
        {
            get { return m_points.Count; }
            set
            {
                while (m_points.Count < value) m_points.Add(Vector3.zero);
                if (m_points.Count > value) m_points.RemoveRange(value, m_points.Count - value);
            }
        }

        public void SetPosition(int index, Vector3 position) { m_points[index] = position; }
        public Vector3 GetPosition(int index) { return m_points[index]; }
    }

    public class TextMesh : Component
    {
        string m_text = "";
        public Color color = Color.white;

        /// <summary>Each change is printed as "text NAME: VALUE".</summary>
        public string text
        {
            get { return m_text; }
            set
            {
                if (m_text == value) return;
                m_text = value;
                Engine.Output("text " + name + ": " + value);
            }
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public bool playOnAwake = true;
        bool m_playing;
        float m_endTime;

        public bool isPlaying
        {
            get { return m_playing && clip != null && (loop || Time.time < m_endTime); }
        }

        public void Play()
        {
            m_playing = true;
            m_endTime = Time.time + (clip == null ? 0 : clip.length);
        }

        public void Stop() { m_playing = false; }

        /// <summary>
        /// Nothing is played or recorded here, whereas Unity's PlayOneShot plays the clip once on
        /// this source.
        /// </summary>
        public void PlayOneShot(AudioClip oneShot) { }

        internal override void EngineEnabled(bool value)
        {
            if (!value) Stop();
            else if (playOnAwake && clip != null) Play();
        }
    }

    public class ParticleSystem : Component
    {
        bool m_playing;
        internal Vector3 m_shapeScale = Vector3.one;

        public struct ShapeModule
        {
            internal ParticleSystem m_system;
            public Vector3 scale
            {
                get { return m_system.m_shapeScale; }
                set { m_system.m_shapeScale = value; }
            }
        }

        public ShapeModule shape { get { return new ShapeModule { m_system = this }; } }
        public bool isPlaying { get { return m_playing && gameObject.activeInHierarchy; } }
        public void Play() { m_playing = true; }
        public void Stop() { m_playing = false; }
    }

    public struct AnimatorStateInfo { }

    public struct AnimatorClipInfo { }

    /// <summary>Records what it is asked; it plays no animation.</summary>
    public class Animator : Behaviour
    {
        public float speed = 1f;
        public string lastTrigger;

        public void SetTrigger(string name) { lastTrigger = name; }
    }

    public class Camera : Behaviour
    {
        static Camera s_main;
        public float orthographicSize = 5f;

        /// <summary>The enabled camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                if (s_main != null && s_main.isActiveAndEnabled && s_main.CompareTag("MainCamera")) return s_main;
                s_main = null;
                foreach (Camera c in Engine.Live<Camera>())
                    if (c.isActiveAndEnabled && c.CompareTag("MainCamera")) return s_main = c;
                return null;
            }
        }

        public float aspect { get { return (float)Screen.width / Screen.height; } }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(
                c.x + (p.x / Screen.width * 2f - 1f) * orthographicSize * aspect,
                c.y + (p.y / Screen.height * 2f - 1f) * orthographicSize,
                c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(
                ((p.x - c.x) / (orthographicSize * aspect) + 1f) * 0.5f * Screen.width,
                ((p.y - c.y) / orthographicSize + 1f) * 0.5f * Screen.height,
                p.z - c.z);
        }

        /// <summary>From the camera plane along +z.</summary>
        public Ray ScreenPointToRay(Vector3 p)
        {
            return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), Vector3.forward);
        }
    }
}
