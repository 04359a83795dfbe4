// Stand-in for the Unity engine (namespace UnityEngine): the plain types the game's scripts call, written from
// their callers. Engine.cs beside it runs the scripts' lifecycle, invokes, coroutines, input and triggers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class Object
    {
        string mName = string.Empty;
        internal bool mDestroyed;

        public virtual string name { get { return mName; } set { mName = value; } }

        // As in Unity, a destroyed object, or a component made with new and on no GameObject, compares equal to null.
        public static bool operator ==(Object _a, Object _b)
        {
            bool aNull = ReferenceEquals(_a, null) || _a.mDestroyed || (_a is Component ca && ca.mGameObject == null);
            bool bNull = ReferenceEquals(_b, null) || _b.mDestroyed || (_b is Component cb && cb.mGameObject == null);
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(_a, _b);
        }
        public static bool operator !=(Object _a, Object _b) { return !(_a == _b); }
        public static implicit operator bool(Object _o) { return _o != null; }

        public static Object Instantiate(Object _original) { return Engine.Clone(_original); }
        /// <summary>
        /// The rotation argument is ignored, unlike Unity, which gives the copy that rotation; only
        /// the world position is set.
        /// </summary>
        public static Object Instantiate(Object _original, Vector3 _position, Quaternion _rotation)
        {
            Object copy = Engine.Clone(_original);
            Transform t = copy is GameObject go ? go.transform : ((Component)copy).transform;
            t.position = _position;
            return copy;
        }
        public static T Instantiate<T>(T _original) where T : Object { return (T)Engine.Clone(_original); }
        public static void Destroy(Object _obj, float _t = 0f) { Engine.Destroy(_obj, _t); }
        /// <summary>
        /// Gives the bare name, unlike Unity, whose Object.ToString adds the type in parentheses
        /// after it.
        /// </summary>
        public override string ToString() { return name; }
    }

    public class GameObject : Object
    {
        internal List<Component> mComponents = new List<Component>();
        internal bool mActiveSelf = true;
        internal bool mIsAsset;
        public string tag = "Untagged";
        public Transform transform { get; private set; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string _name)
        {
            name = _name;
            transform = new Transform();
            transform.mGameObject = this;
            mComponents.Add(transform);
            Engine.AddRoot(this);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return mActiveSelf; } }
        public bool activeInHierarchy
        {
            get { return mActiveSelf && !mDestroyed && !mIsAsset && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool _value)
        {
            if (mActiveSelf == _value) return;
            mActiveSelf = _value;
            Engine.Refresh(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type _type)
        {
            Component c = (Component)Activator.CreateInstance(_type, true);
            c.mGameObject = this;
            mComponents.Add(c);
            Engine.Refresh(this);
            return c;
        }
        public T GetComponent<T>() { return mComponents.OfType<T>().FirstOrDefault(); }
        public Component GetComponent(Type _type) { return mComponents.FirstOrDefault(c => _type.IsInstanceOfType(c)); }
        public T[] GetComponents<T>() { return mComponents.OfType<T>().ToArray(); }

        /// <summary>The first active object of that name, as Unity's Find.</summary>
        public static GameObject Find(string _name)
        {
            // Matches the whole name only, unlike Unity, which also reads a name with slashes as a
            // path down the hierarchy.
            return Engine.AllObjects().FirstOrDefault(g => g.name == _name && g.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        internal GameObject mGameObject;
        public GameObject gameObject { get { return mGameObject; } }
        public Transform transform { get { return mGameObject.transform; } }
        public override string name { get { return mGameObject.name; } set { mGameObject.name = value; } }
        public string tag { get { return mGameObject.tag; } set { mGameObject.tag = value; } }
        public T GetComponent<T>() { return mGameObject.GetComponent<T>(); }
        public Component GetComponent(Type _type) { return mGameObject.GetComponent(_type); }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field: setting it runs nothing, unlike Unity's property, which calls OnEnable or
        /// OnDisable on the change.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool mAwoken, mStarted, mEnabledCalled;

        public void Invoke(string _method, float _time) { Engine.AddInvoke(this, _method, _time, -1f); }
        public void InvokeRepeating(string _method, float _time, float _repeat) { Engine.AddInvoke(this, _method, _time, _repeat); }
        public void CancelInvoke() { Engine.CancelInvoke(this, null); }
        public void CancelInvoke(string _method) { Engine.CancelInvoke(this, _method); }
        public bool IsInvoking(string _method) { return Engine.IsInvoking(this, _method); }

        public Coroutine StartCoroutine(IEnumerator _routine) { return Engine.StartCoroutine(this, _routine, null); }
        public Coroutine StartCoroutine(string _method) { return StartCoroutine(_method, null); }
        public Coroutine StartCoroutine(string _method, object _value)
        {
            var m = Engine.FindMethod(GetType(), _method);
            object[] args = m.GetParameters().Length == 0 ? null : new object[] { _value };
            return Engine.StartCoroutine(this, (IEnumerator)m.Invoke(this, args), _method);
        }
        public void StopCoroutine(string _method) { Engine.StopCoroutines(this, _method); }
        public void StopAllCoroutines() { Engine.StopCoroutines(this, null); }
    }

    public class Coroutine
    {
        internal MonoBehaviour mOwner;
        internal string mMethod;
        internal Stack<IEnumerator> mStack = new Stack<IEnumerator>();
        internal object mWait;
        internal bool mDone;
        internal int mFrame;
    }

    public class WaitForSeconds
    {
        internal float mSeconds;
        public WaitForSeconds(float _seconds) { mSeconds = _seconds; }
    }

    public class Transform : Component
    {
        internal Transform mParent;
        internal List<Transform> mChildren = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 localEulerAngles;

        public Transform parent
        {
            get { return mParent; }
            set
            {
                // Keeps localPosition, so the world position moves with the new parent, unlike
                // Unity's parent setter, which keeps the world position.
                if (mParent != null) mParent.mChildren.Remove(this); else Engine.RemoveRoot(gameObject);
                mParent = value;
                if (value != null) value.mChildren.Add(this); else Engine.AddRoot(gameObject);
                Engine.Refresh(gameObject);
            }
        }
        public int childCount { get { return mChildren.Count; } }
        public Transform GetChild(int _index) { return mChildren[_index]; }
        public Vector3 lossyScale { get { return mParent == null ? localScale : Vector3.Scale(mParent.lossyScale, localScale); } }

        /// <summary>World position: the parent's world position plus its scaled local position.</summary>
        public Vector3 position
        {
            // Rotation plays no part, unlike Unity, where the parent's rotation also turns the
            // local offset.
            get { return mParent == null ? localPosition : mParent.position + Vector3.Scale(mParent.lossyScale, localPosition); }
            set
            {
                if (mParent == null) { localPosition = value; return; }
                Vector3 s = mParent.lossyScale, d = value - mParent.position;
                localPosition = new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
            }
        }
        public void Rotate(float _x, float _y, float _z) { localEulerAngles += new Vector3(_x, _y, _z); }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float _x, float _y) { x = _x; y = _y; }
        public static Vector2 zero { get { return new Vector2(0, 0); } }
        public static float Distance(Vector2 _a, Vector2 _b) { return (_a - _b).magnitude; }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }
        public static Vector2 MoveTowards(Vector2 _current, Vector2 _target, float _maxDelta)
        {
            Vector2 d = _target - _current;
            float m = d.magnitude;
            if (m <= _maxDelta || m == 0f) return _target;
            return new Vector2(_current.x + d.x / m * _maxDelta, _current.y + d.y / m * _maxDelta);
        }
        public static Vector2 operator -(Vector2 _a, Vector2 _b) { return new Vector2(_a.x - _b.x, _a.y - _b.y); }
        public static implicit operator Vector2(Vector3 _v) { return new Vector2(_v.x, _v.y); }
        public static implicit operator Vector3(Vector2 _v) { return new Vector3(_v.x, _v.y, 0); }
        public override string ToString() { return "(" + x.ToString("0.0") + ", " + y.ToString("0.0") + ")"; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float _x, float _y, float _z) { x = _x; y = _y; z = _z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
        public static Vector3 Scale(Vector3 _a, Vector3 _b) { return new Vector3(_a.x * _b.x, _a.y * _b.y, _a.z * _b.z); }
        public static Vector3 operator +(Vector3 _a, Vector3 _b) { return new Vector3(_a.x + _b.x, _a.y + _b.y, _a.z + _b.z); }
        public static Vector3 operator -(Vector3 _a, Vector3 _b) { return new Vector3(_a.x - _b.x, _a.y - _b.y, _a.z - _b.z); }
        public static Vector3 operator *(Vector3 _a, float _f) { return new Vector3(_a.x * _f, _a.y * _f, _a.z * _f); }
        public override string ToString() { return "(" + x.ToString("0.0") + ", " + y.ToString("0.0") + ", " + z.ToString("0.0") + ")"; }
    }

    public struct Vector4
    {
        public float x, y, z, w;
        public Vector4(float _x, float _y, float _z, float _w) { x = _x; y = _y; z = _z; w = _w; }
        public static Vector4 zero { get { return new Vector4(0, 0, 0, 0); } }
    }

    public struct Quaternion
    {
        /// <summary>
        /// A default Quaternion is all zeros, unlike Unity's identity, whose w is 1.
        /// </summary>
        public static Quaternion identity { get { return new Quaternion(); } }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float _r, float _g, float _b, float _a = 1f) { r = _r; g = _g; b = _b; a = _a; }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float _x, float _y, float _width, float _height) { x = _x; y = _y; width = _width; height = _height; }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 _origin, Vector3 _direction) { origin = _origin; direction = _direction; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
        public Transform transform { get { return collider.transform; } }
    }

    public static class Mathf
    {
        public static int CeilToInt(float _f) { return (int)Math.Ceiling(_f); }
    }

    public static class Random
    {
        internal static System.Random mRandom = new System.Random();
        public static void InitState(int _seed) { mRandom = new System.Random(_seed); }
        /// <summary>Both ends included.</summary>
        public static float Range(float _min, float _max) { return _min + (float)(mRandom.Next(0, int.MaxValue) / (double)(int.MaxValue - 1)) * (_max - _min); }
        /// <summary>The top excluded; equal ends give the bottom.</summary>
        public static int Range(int _min, int _max) { return _max <= _min ? _min : mRandom.Next(_min, _max); }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float time;
    }

    public static class Debug
    {
        public static void Log(object _message) { Engine.Log(Convert.ToString(_message)); }
        public static void LogError(object _message) { Engine.Log("ERROR " + _message); }
    }

    /// <summary>
    /// Only three keys, numbered 0, 1 and 2, unlike Unity, where W is 119 and S is 115.
    /// </summary>
    public enum KeyCode { None, W, S }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        internal static List<Touch> mTouches = new List<Touch>();
        internal static bool mMouseDown;
        internal static KeyCode mKeyDown;
        public static Vector3 mousePosition;
        public static int touchCount { get { return mTouches.Count; } }
        public static Touch GetTouch(int _index) { return mTouches[_index]; }
        /// <summary>
        /// Only button 0 can read as pressed; Unity also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButtonDown(int _button) { return _button == 0 && mMouseDown; }
        public static bool GetKeyDown(KeyCode _key) { return _key != KeyCode.None && mKeyDown == _key; }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed sizes; Unity reads them from the real display or window.
        /// </summary>
        public static int width = 1280;
        public static int height = 720;
    }

    /// <summary>Every camera maps the screen the same plain way: the screen's centre is world (0, 0), rays look along +z.</summary>
    public class Camera : Behaviour
    {
        public const float RayStartZ = -1000f;
        public static Camera main { get { return Engine.AllObjects().Where(g => g.activeInHierarchy && g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); } }
        public Ray ScreenPointToRay(Vector3 _screen) { return new Ray(new Vector3(_screen.x - Screen.width / 2, _screen.y - Screen.height / 2, RayStartZ), Vector3.forward); }
        public static Vector3 WorldToScreen(Vector3 _world) { return new Vector3(_world.x + Screen.width / 2, _world.y + Screen.height / 2, 0); }
    }

    /// <summary>A box in world space: the transform's position plus the scaled centre, the scaled size.</summary>
    public class Collider : Component
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        public bool isTrigger;
        public bool enabled = true;

        /// <summary>
        /// The box ignores rotation, unlike a Unity BoxCollider, which turns with its transform.
        /// </summary>
        internal void GetBox(out Vector3 _min, out Vector3 _max)
        {
            Vector3 s = transform.lossyScale, c = transform.position + Vector3.Scale(s, center);
            Vector3 e = Vector3.Scale(s, size) * 0.5f;
            e = new Vector3(Math.Abs(e.x), Math.Abs(e.y), Math.Abs(e.z));
            _min = c - e; _max = c + e;
        }
    }
    public class BoxCollider : Collider { }

    public static class Physics
    {
        public static bool Raycast(Ray _ray, out RaycastHit _hit, float _maxDistance = float.PositiveInfinity)
        {
            RaycastHit[] hits = RaycastAll(_ray, _maxDistance);
            _hit = hits.FirstOrDefault();
            return hits.Length > 0;
        }

        /// <summary>Every active collider the ray meets within the distance, nearest first.</summary>
        public static RaycastHit[] RaycastAll(Ray _ray, float _maxDistance = float.PositiveInfinity)
        {
            var result = new List<RaycastHit>();
            foreach (Collider c in Engine.ActiveColliders())
            {
                c.GetBox(out Vector3 min, out Vector3 max);
                // With t0 starting at 0, a ray that begins inside a box hits it at distance 0;
                // Unity's raycasts miss colliders that hold the ray's origin.
                double t0 = 0, t1 = _maxDistance;
                float[] o = { _ray.origin.x, _ray.origin.y, _ray.origin.z }, d = { _ray.direction.x, _ray.direction.y, _ray.direction.z };
                float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
                bool hit = true;
                for (int i = 0; i < 3 && hit; i++)
                {
                    if (d[i] == 0) { hit = o[i] >= lo[i] && o[i] <= hi[i]; continue; }
                    double a = (lo[i] - o[i]) / d[i], b = (hi[i] - o[i]) / d[i];
                    t0 = Math.Max(t0, Math.Min(a, b)); t1 = Math.Min(t1, Math.Max(a, b));
                    hit = t0 <= t1;
                }
                if (hit) result.Add(new RaycastHit { collider = c, distance = (float)t0, point = _ray.origin + _ray.direction * (float)t0 });
            }
            // Sorted by distance here; Unity gives RaycastAll's hits in no set order.
            return result.OrderBy(h => h.distance).ToArray();
        }
    }

    public class Animator : Behaviour
    {
        public float speed = 1f;
        public string mLastTrigger = string.Empty;
        /// <summary>
        /// Only stores the name; Unity's trigger drives the controller's state machine.
        /// </summary>
        public void SetTrigger(string _name) { mLastTrigger = _name; }
    }

    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class TextAsset : Object
    {
        public string text = string.Empty;
        public override string ToString() { return text; }
    }

    /// <summary>The device plays nothing; the source only knows what it is playing.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying;
        public float volume = 1f;
        public string mLastOneShot = string.Empty;
        /// <summary>
        /// Nothing here clears isPlaying when a clip would end; in Unity it turns false once a
        /// non-looping clip finishes.
        /// </summary>
        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip _clip, float _volume = 1f) { mLastOneShot = _clip == null ? string.Empty : _clip.name; }
    }

    public static class Resources
    {
        /// <summary>The game's Resources folder, copied beside the program at build.</summary>
        public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");
        internal static Dictionary<string, Object> mAssets = new Dictionary<string, Object>();

        /// <summary>For the host: a prefab that the game loads by path. It leaves the scene and never runs.</summary>
        public static void Register(string _path, GameObject _prefab)
        {
            Engine.RemoveRoot(_prefab);
            _prefab.mIsAsset = true;
            mAssets[_path] = _prefab;
        }

        public static Object Load(string _path) { return Load(_path, typeof(Object)); }
        public static T Load<T>(string _path) where T : Object { return Load(_path, typeof(T)) as T; }

        /// <summary>Text files as TextAsset, registered prefabs, and a blank placeholder of that name for art and sound.</summary>
        public static Object Load(string _path, Type _type)
        {
            if (mAssets.TryGetValue(_path, out Object asset) && _type.IsInstanceOfType(asset)) return asset;
            string leaf = _path.Substring(_path.LastIndexOf('/') + 1);
            // Any path gives a new placeholder for Sprite and AudioClip, even with no such file;
            // Unity returns null for a missing asset.
            if (_type == typeof(Sprite)) return new Sprite { name = leaf };
            if (_type == typeof(AudioClip)) return new AudioClip { name = leaf };
            if (_type != typeof(TextAsset) && _type != typeof(Object)) return null;
            string dir = Path.GetDirectoryName(Path.Combine(Root, _path));
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, leaf + ".*").FirstOrDefault() : null;
            return file == null ? null : new TextAsset { name = leaf, text = File.ReadAllText(file) };
        }
    }

    /// <summary>A real HTTP GET; isDone once the answer (or the failure) is in; text is the body, an error's too.</summary>
    public class WWW
    {
        static readonly HttpClient mClient = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task<string> mTask;
        public string error;

        public WWW(string _url)
        {
            mTask = Task.Run(async () =>
            {
                try
                {
                    HttpResponseMessage response = await mClient.GetAsync(_url);
                    if (!response.IsSuccessStatusCode) error = ((int)response.StatusCode).ToString();
                    return await response.Content.ReadAsStringAsync();
                }
                catch (Exception e) { error = e.Message; return string.Empty; }
            });
        }
        public bool isDone { get { return mTask.IsCompleted; } }
        public string text { get { return isDone ? mTask.Result : string.Empty; } }
        internal void Wait(int _milliseconds) { mTask.Wait(_milliseconds); }
    }

    public class SerializeField : Attribute { }
}

namespace UnityEngine.UI
{
    /// <summary>Unity's own UI kit, imported by the files but not used: the game draws with NGUI.</summary>
    public static class UnusedUnityUI { }
}
