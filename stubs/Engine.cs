// Stand-in for the Unity engine's player loop: the scene, the scripts' lifecycle (Awake, OnEnable, Start, Update,
// OnDisable), Invoke, coroutines, trigger boxes, copies of objects, and for the host a way to build the scene, step
// frames with a fixed delta time and feed a touch, a click or a key for one frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        class InvokeEntry { public MonoBehaviour mTarget; public string mMethod; public double mTime; public float mRepeat; }

        static List<GameObject> mRoots = new List<GameObject>();
        static List<InvokeEntry> mInvokes = new List<InvokeEntry>();
        static List<Coroutine> mCoroutines = new List<Coroutine>();
        static List<KeyValuePair<double, Object>> mDelayedDestroys = new List<KeyValuePair<double, Object>>();
        static HashSet<(Collider, Collider)> mOverlaps = new HashSet<(Collider, Collider)>();
        static double mTime;
        static int mFrame;
        static bool mLoading;
        public static Action<string> LogWriter = Console.WriteLine;

        static Engine() { CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture; CultureInfo.CurrentCulture = CultureInfo.InvariantCulture; }

        public static void Log(string _line) { LogWriter(_line); }

        /// <summary>Empties the scene, the clock, the prefabs and the input, as a fresh start of the player.</summary>
        public static void Reset()
        {
            foreach (GameObject g in AllObjects().ToList()) foreach (Object o in g.mComponents.Prepend<Object>(g)) o.mDestroyed = true;
            mRoots.Clear(); mInvokes.Clear(); mCoroutines.Clear(); mDelayedDestroys.Clear(); mOverlaps.Clear();
            Resources.mAssets.Clear();
            mTime = 0; Time.time = 0; Time.deltaTime = 0;
            ClearInput();
            PlayerPrefs.Reload();
        }

        /// <summary>Builds the scene as a scene load does: no script runs until it is all there, then Awake and OnEnable.</summary>
        public static void Load(Action _build)
        {
            mLoading = true;
            try { _build(); } finally { mLoading = false; }
            foreach (GameObject root in mRoots.ToList()) Refresh(root);
        }

        internal static void AddRoot(GameObject _go) { if (!mRoots.Contains(_go)) mRoots.Add(_go); }
        internal static void RemoveRoot(GameObject _go) { mRoots.Remove(_go); }

        public static IEnumerable<GameObject> AllObjects()
        {
            var stack = new Stack<Transform>(mRoots.ToArray().Reverse().Select(g => g.transform));
            while (stack.Count > 0)
            {
                Transform t = stack.Pop();
                yield return t.gameObject;
                for (int i = t.mChildren.Count - 1; i >= 0; i--) stack.Push(t.mChildren[i]);
            }
        }

        internal static IEnumerable<Collider> ActiveColliders()
        {
            return AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.mComponents.OfType<Collider>()).Where(c => c.enabled).ToList();
        }

        static IEnumerable<GameObject> Subtree(GameObject _go)
        {
            yield return _go;
            foreach (Transform child in _go.transform.mChildren.ToList())
                foreach (GameObject g in Subtree(child.gameObject)) yield return g;
        }

        internal static MethodInfo FindMethod(Type _type, string _name)
        {
            for (Type t = _type; t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == _name).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
                if (m != null) return m;
            }
            return null;
        }

        /// <summary>Calls a script's message, private ones included; an exception is logged and the loop goes on.</summary>
        static void Send(MonoBehaviour _target, string _message, params object[] _args)
        {
            MethodInfo m = FindMethod(_target.GetType(), _message);
            if (m == null || m.GetParameters().Length != _args.Length) return;
            Call(() => m.Invoke(_target, _args.Length == 0 ? null : _args));
        }

        static void Call(Action _action)
        {
            try { _action(); }
            catch (Exception e)
            {
                Exception inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                Log("Exception: " + inner.GetType().Name + ": " + inner.Message + " " + inner.StackTrace?.Split('\n').FirstOrDefault()?.Trim());
            }
        }

        /// <summary>Brings each script under the object in line with its activity: Awake and OnEnable, or OnDisable.</summary>
        internal static void Refresh(GameObject _go)
        {
            if (mLoading) return;
            foreach (GameObject g in Subtree(_go))
            {
                foreach (MonoBehaviour mb in g.mComponents.OfType<MonoBehaviour>().ToList())
                {
                    // Awake waits here until the script is enabled as well as its object active.
                    // Unity calls Awake on a disabled script as soon as its object is active, and
                    // holds back only OnEnable and Start.
                    bool live = g.activeInHierarchy && mb.enabled && !mb.mDestroyed;
                    if (live && !mb.mEnabledCalled)
                    {
                        mb.mEnabledCalled = true;
                        if (!mb.mAwoken) { mb.mAwoken = true; Send(mb, "Awake"); }
                        Send(mb, "OnEnable");
                    }
                    else if (!live && mb.mEnabledCalled)
                    {
                        mb.mEnabledCalled = false;
                        Send(mb, "OnDisable");
                        // Coroutines stop here even when only the script is disabled. Unity keeps
                        // them running in that case and stops them only when the object is
                        // deactivated or the script is destroyed.
                        StopCoroutines(mb, null);
                    }
                }
            }
        }

        // Invoke
        internal static void AddInvoke(MonoBehaviour _target, string _method, float _time, float _repeat)
        {
            mInvokes.Add(new InvokeEntry { mTarget = _target, mMethod = _method, mTime = mTime + Math.Max(0f, _time), mRepeat = _repeat });
        }
        internal static void CancelInvoke(MonoBehaviour _target, string _method)
        {
            mInvokes.RemoveAll(i => i.mTarget == (object)_target && (_method == null || i.mMethod == _method));
        }
        internal static bool IsInvoking(MonoBehaviour _target, string _method)
        {
            return mInvokes.Any(i => i.mTarget == (object)_target && i.mMethod == _method);
        }

        // Coroutines
        internal static Coroutine StartCoroutine(MonoBehaviour _owner, IEnumerator _routine, string _method)
        {
            if (!_owner.gameObject.activeInHierarchy)
            {
                Log("Coroutine couldn't be started because the game object '" + _owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { mOwner = _owner, mMethod = _method };
            c.mStack.Push(_routine);
            mCoroutines.Add(c);
            Advance(c);
            return c;
        }
        internal static void StopCoroutines(MonoBehaviour _owner, string _method)
        {
            foreach (Coroutine c in mCoroutines.Where(c => c.mOwner == (object)_owner && (_method == null || c.mMethod == _method))) c.mDone = true;
        }

        static bool Ready(Coroutine _c)
        {
            switch (_c.mWait)
            {
                case double until: return mTime >= until - 1e-6;
                case WWW www: www.Wait(5000); return www.isDone;
                case Coroutine inner: return inner.mDone;
                default: return true;
            }
        }

        static void Advance(Coroutine _c)
        {
            _c.mFrame = mFrame;
            while (!_c.mDone && _c.mStack.Count > 0)
            {
                IEnumerator top = _c.mStack.Peek();
                bool more = false;
                Call(() => more = top.MoveNext());
                if (_c.mDone) return;
                if (!more) { _c.mStack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { _c.mStack.Push(nested); continue; }
                _c.mWait = y is WaitForSeconds w ? (object)(mTime + w.mSeconds) : y;
                return;
            }
            _c.mDone = true;
        }

        // Destroy
        internal static void Destroy(Object _obj, float _t)
        {
            if (ReferenceEquals(_obj, null)) return;
            if (_t > 0f) { mDelayedDestroys.Add(new KeyValuePair<double, Object>(mTime + _t, _obj)); return; }
            // Destruction takes effect at once here: the component leaves its object and OnDisable
            // is sent before this returns. Unity delays the actual destroy until after the current
            // Update loop, so the object stays usable until the frame goes on.
            if (_obj is Component comp && !(_obj is Transform))
            {
                comp.gameObject.mComponents.Remove(comp);
                if (comp is MonoBehaviour mb && mb.mEnabledCalled) { mb.mEnabledCalled = false; Send(mb, "OnDisable"); }
                Forget(comp);
                return;
            }
            GameObject go = _obj as GameObject ?? ((Component)_obj).gameObject;
            if (go.mDestroyed) return;
            foreach (GameObject g in Subtree(go))
                foreach (MonoBehaviour mb in g.mComponents.OfType<MonoBehaviour>().Where(m => m.mEnabledCalled).ToList())
                { mb.mEnabledCalled = false; Send(mb, "OnDisable"); }
            if (go.transform.mParent != null) go.transform.mParent.mChildren.Remove(go.transform); else mRoots.Remove(go);
            foreach (GameObject g in Subtree(go)) { g.mDestroyed = true; foreach (Component c in g.mComponents) Forget(c); }
        }
        static void Forget(Component _c)
        {
            _c.mDestroyed = true;
            if (_c is MonoBehaviour mb) { CancelInvoke(mb, null); StopCoroutines(mb, null); }
        }

        // Instantiate
        /// <summary>A deep copy of the object's hierarchy; references inside the copied hierarchy point at the copies.</summary>
        internal static Object Clone(Object _original)
        {
            GameObject source = _original as GameObject ?? ((Component)_original).gameObject;
            var map = new Dictionary<Object, Object>();
            bool wasLoading = mLoading;
            mLoading = true;
            GameObject copy;
            try
            {
                copy = CopyTree(source, null, map);
                foreach (var pair in map.ToList())
                    if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            }
            finally { mLoading = wasLoading; }
            copy.name = source.name + "(Clone)";
            Refresh(copy);
            return map[_original];
        }

        static GameObject CopyTree(GameObject _source, Transform _parent, Dictionary<Object, Object> _map)
        {
            var go = new GameObject(_source.name) { tag = _source.tag, mActiveSelf = _source.mActiveSelf };
            if (_parent != null) go.transform.parent = _parent;
            go.transform.localPosition = _source.transform.localPosition;
            go.transform.localScale = _source.transform.localScale;
            go.transform.localEulerAngles = _source.transform.localEulerAngles;
            _map[_source] = go;
            _map[_source.transform] = go.transform;
            foreach (Component c in _source.mComponents.Where(c => !(c is Transform)))
            {
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.mGameObject = go;
                go.mComponents.Add(n);
                _map[c] = n;
            }
            foreach (Transform child in _source.transform.mChildren) CopyTree(child.gameObject, go.transform, _map);
            return go;
        }

        static void CopyFields(Component _from, Component _to, Dictionary<Object, Object> _map)
        {
            for (Type t = _from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.IsInitOnly) continue;
                    object value = f.GetValue(_from);
                    Type ft = f.FieldType;
                    if (value is Object o) f.SetValue(_to, _map.TryGetValue(o, out Object m) ? m : o);
                    else if (ft.IsValueType || ft == typeof(string) || ft.IsEnum) f.SetValue(_to, value);
                    else if (value is Array arr && ft.GetElementType().IsValueType) f.SetValue(_to, arr.Clone());
                    else if (value is IList list && ft.IsGenericType && typeof(Object).IsAssignableFrom(ft.GetGenericArguments()[0]))
                    {
                        IList n = (IList)Activator.CreateInstance(ft);
                        foreach (object e in list) n.Add(e is Object eo && _map.TryGetValue(eo, out Object em) ? em : e);
                        f.SetValue(_to, n);
                    }
                }
            }
        }

        // Frames
        /// <summary>One frame: Start for new scripts, Update, due invokes, coroutines, trigger boxes, delayed destroys.</summary>
        public static void Step(float _deltaTime)
        {
            mTime += _deltaTime;
            mFrame++;
            Time.time = (float)mTime;
            Time.deltaTime = _deltaTime;

            List<MonoBehaviour> live = AllObjects().Where(g => g.activeInHierarchy)
                .SelectMany(g => g.mComponents.OfType<MonoBehaviour>()).Where(m => m.enabled && m.mEnabledCalled).ToList();
            foreach (MonoBehaviour mb in live.Where(m => !m.mStarted))
            {
                mb.mStarted = true;
                if (!mb.mDestroyed) Send(mb, "Start");
            }
            foreach (MonoBehaviour mb in live)
                if (!mb.mDestroyed && mb.mEnabledCalled) Send(mb, "Update");

            while (true)
            {
                InvokeEntry due = mInvokes.Where(i => i.mTime <= mTime + 1e-6).OrderBy(i => i.mTime).FirstOrDefault();
                if (due == null) break;
                if (due.mRepeat >= 0f) due.mTime += Math.Max(due.mRepeat, 1e-4f); else mInvokes.Remove(due);
                if (due.mTarget.mDestroyed) { mInvokes.Remove(due); continue; }
                MethodInfo m = FindMethod(due.mTarget.GetType(), due.mMethod);
                if (m == null) Log("Trying to Invoke method: " + due.mTarget.GetType().Name + "." + due.mMethod + " couldn't be called.");
                else Call(() => m.Invoke(due.mTarget, null));
            }

            foreach (Coroutine c in mCoroutines.ToList())
                if (!c.mDone && c.mFrame != mFrame && Ready(c)) Advance(c);
            mCoroutines.RemoveAll(c => c.mDone);

            CheckTriggers();

            foreach (var pair in mDelayedDestroys.Where(p => p.Key <= mTime + 1e-6).ToList())
            {
                mDelayedDestroys.Remove(pair);
                Destroy(pair.Value, 0f);
            }
            ClearInput();
        }

        /// <summary>OnTriggerEnter to both sides when a trigger box starts to overlap another box.</summary>
        static void CheckTriggers()
        {
            List<Collider> colliders = ActiveColliders().ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (!a.isTrigger && !b.isTrigger) continue;
                    a.GetBox(out Vector3 amin, out Vector3 amax);
                    b.GetBox(out Vector3 bmin, out Vector3 bmax);
                    if (amin.x > bmax.x || bmin.x > amax.x || amin.y > bmax.y || bmin.y > amax.y || amin.z > bmax.z || bmin.z > amax.z) continue;
                    now.Add((a, b));
                    if (mOverlaps.Contains((a, b))) continue;
                    foreach (MonoBehaviour mb in a.gameObject.mComponents.OfType<MonoBehaviour>().ToList()) Send(mb, "OnTriggerEnter", b);
                    foreach (MonoBehaviour mb in b.gameObject.mComponents.OfType<MonoBehaviour>().ToList()) Send(mb, "OnTriggerEnter", a);
                }
            mOverlaps = now;
        }

        static void ClearInput()
        {
            Input.mTouches.Clear();
            Input.mMouseDown = false;
            Input.mKeyDown = KeyCode.None;
        }

        /// <summary>A finger down at that screen point for the next frame, which is also a left mouse click there.</summary>
        public static void Touch(Vector2 _screen)
        {
            Input.mTouches.Add(new Touch { fingerId = 0, position = _screen, phase = TouchPhase.Began });
            Input.mousePosition = _screen;
            Input.mMouseDown = true;
        }

        /// <summary>A key pressed for the next frame.</summary>
        public static void Key(KeyCode _key) { Input.mKeyDown = _key; }
    }

    /// <summary>Saved values, kept in the file that PLAYERPREFS_FILE names from one run to the next; Save writes it.</summary>
    public static class PlayerPrefs
    {
        static SortedDictionary<string, string> mValues;

        public static string FilePath
        {
            get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".tapjoyunity-prefs.json"); }
        }

        internal static void Reload()
        {
            mValues = new SortedDictionary<string, string>(File.Exists(FilePath)
                ? System.Text.Json.JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
                : new Dictionary<string, string>(), StringComparer.Ordinal);
        }

        static SortedDictionary<string, string> Values { get { if (mValues == null) Reload(); return mValues; } }

        public static string GetString(string _key, string _default = "") { return Values.TryGetValue(_key, out string v) ? v : _default; }
        public static void SetString(string _key, string _value) { Values[_key] = _value; }
        /// <summary>
        /// Values reach the file only when Save is called. Unity also writes its preferences to
        /// disk on its own when the application quits.
        /// </summary>
        public static void Save() { File.WriteAllText(FilePath, System.Text.Json.JsonSerializer.Serialize(Values)); }
        public static IEnumerable<KeyValuePair<string, string>> All() { return Values; }
    }
}
