using System.Reflection;
using UnityEngine;

namespace ZooHost
{
    /// <summary>
    /// Small helpers the layout files use to make objects as the editor would have: blank
    /// placeholder sprites and clips, curves from (time, value) pairs, buttons on the button layer.
    /// </summary>
    public static class B
    {
        public const int ButtonLayer = 8;
        public const int TargetLayer = 9;
        public const int BaloonLayer = 10;

        public static GameObject Go(string name, Transform parent, float x = 0, float y = 0, float z = 0)
        {
            GameObject go = new GameObject(name);
            if (parent != null) go.transform.SetParent(parent, false);
            go.transform.localPosition = new Vector3(x, y, z);
            return go;
        }

        public static T Make<T>(string name, Transform parent, float x = 0, float y = 0, float z = 0) where T : Component, new()
        {
            return Go(name, parent, x, y, z).AddComponent<T>();
        }

        /// <summary>A curve from (time, value) pairs.</summary>
        public static AnimationCurve Curve(params float[] tv)
        {
            Keyframe[] keys = new Keyframe[tv.Length / 2];
            for (int i = 0; i < keys.Length; i++) keys[i] = new Keyframe(tv[2 * i], tv[2 * i + 1]);
            return new AnimationCurve(keys);
        }

        public static AnimationCurve Rise() { return Curve(0, 0, 1, 1); }
        public static AnimationCurve Fall() { return Curve(0, 1, 1, 0); }
        public static AnimationCurve Pulse() { return Curve(0, 1, 0.5f, 1.2f, 1, 1); }

        /// <summary>A blank placeholder sprite on the object.</summary>
        public static SpriteRenderer Sprite(GameObject go)
        {
            SpriteRenderer r = go.AddComponent<SpriteRenderer>();
            r.sprite = new Sprite { name = go.name };
            return r;
        }

        public static AudioClip Clip(string name) { return new AudioClip { name = name }; }

        public static TextMesh Text(string name, Transform parent, float x = 0, float y = 0, string text = "")
        {
            TextMesh t = Make<TextMesh>(name, parent, x, y);
            t.text = text;
            return t;
        }

        /// <summary>A trigger box of that size on the object; with body, a kinematic Rigidbody2D
        /// too, which a trigger pair needs on one side (players and detectors).</summary>
        public static BoxCollider2D Trigger(GameObject go, float w, float h, bool body = false)
        {
            BoxCollider2D c = go.AddComponent<BoxCollider2D>();
            c.size = new Vector2(w, h);
            c.isTrigger = true;
            if (body) go.AddComponent<Rigidbody2D>().isKinematic = true;
            return c;
        }

        public static BoxCollider Box(GameObject go, float w = 0.4f, float h = 0.4f)
        {
            BoxCollider b = go.AddComponent<BoxCollider>();
            b.size = new Vector3(w, h, 0.2f);
            go.layer = ButtonLayer;
            return b;
        }

        /// <summary>A pressable button (ButtonBase + BoxCollider) sending function to receiver at the
        /// end of its press, with _int as its parameter when sendParams.</summary>
        public static ButtonBase Button(GameObject go, MonoBehaviour receiver, string function, bool sendParams = false, int param = 0)
        {
            Sprite(go);
            Box(go);
            ButtonBase b = go.AddComponent<ButtonBase>();
            b.m_receiver = receiver;
            b.m_function = function;
            b.m_send_params = sendParams;
            b.m_params = new CButton_Prm { _int = param };
            b.m_curveActivate = Rise();
            b.m_curvePress = Curve(0, 1, 0.5f, 0.85f, 1, 1);
            return b;
        }

        public static ButtonBase Button(string name, Transform parent, float x, float y, MonoBehaviour receiver, string function, bool sendParams = false, int param = 0)
        {
            return Button(Go(name, parent, x, y), receiver, function, sendParams, param);
        }

        /// <summary>A TimeScale on the object: curve to open, curve2 to close.</summary>
        public static TimeScale Scaler(GameObject go, AnimationCurve curve, AnimationCurve curve2, float time = 0.25f)
        {
            TimeScale s = go.AddComponent<TimeScale>();
            s.m_curve = curve;
            s.m_curve2 = curve2;
            s.m_TimeScale = time;
            return s;
        }

        /// <summary>A one-point Touch help finger.</summary>
        public static CFingerPrms Finger(Transform point, MonoBehaviour sender = null, string function = null)
        {
            return new CFingerPrms { _finger = EFinger.Touch, _points = new[] { point }, _senderScript = sender, _function = function };
        }

        /// <summary>A sprite animation with one clip of frames child objects.</summary>
        public static SpriteObjAnimation Anim(GameObject go, int frames, EAnim name = EAnim.anim_Idle, bool loop = true)
        {
            GameObject[] f = new GameObject[frames];
            for (int i = 0; i < frames; i++) Sprite(f[i] = Go(go.name + "_frame" + i, go.transform));
            SpriteObjAnimation a = go.AddComponent<SpriteObjAnimation>();
            a.m_autostartAnim = name;
            a.m_animations = new[] { new C_Animation { m_animName = name, m_Loop = loop, m_Frames = f } };
            return a;
        }

        /// <summary>Sets a field the editor would have set, private ones included.</summary>
        public static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
        }

        /// <summary>A manager on a screen root, with the arrays the serializer would leave empty.</summary>
        public static T Root<T>(string name, Transform parent) where T : Game_Manager, new()
        {
            T m = Make<T>(name, parent);
            m.m_Items = new G_Following_Item[0];
            m.m_Help_Fingers = new CFingerPrms[0];
            m.m_all_GameObj = new GameObj_Base[0];
            return m;
        }
    }
}
