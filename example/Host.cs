// The example host's player: steps frames with a fixed delta time and turns typed commands into input:
// wait SECONDS, tap NAME, click NAME METHOD [ARG ...], show [NAME], prefs. NAME#N is the N-th object of that name.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class Host
{
    /// <summary>
    /// 30 frames per second, so Wait(1) steps 30 frames.
    /// </summary>
    public const float FrameTime = 1f / 30f;
    readonly TextWriter mOut;

    public Host(TextWriter _out)
    {
        mOut = _out;
        // Engine log lines go to the same writer as command output, in order.
        Engine.LogWriter = _line => mOut.WriteLine(_line);
        Scene.Build();
    }

    public void Wait(float _seconds)
    {
        // The wait is rounded to whole frames: 0.5 s is 15 frames, and anything under half a frame
        // steps none.
        int frames = (int)Math.Round(_seconds / FrameTime);
        for (int i = 0; i < frames; i++) Engine.Step(FrameTime);
    }

    /// <summary>The active object of that name; "Name#2" is the second one.</summary>
    public static GameObject Find(string _name)
    {
        string[] parts = _name.Split('#');
        // "Name#2" gives index 1, and a name without '#' takes the first match; a non-number after
        // '#' throws FormatException.
        int index = parts.Length > 1 ? int.Parse(parts[1]) - 1 : 0;
        // Inactive objects are never matched, and the result is null when there are fewer matches
        // than the index.
        return Engine.AllObjects().Where(g => g.activeInHierarchy && g.name == parts[0]).Skip(index).FirstOrDefault();
    }

    public void Run(string _line)
    {
        string[] words = _line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines starting with '#' are comments; they return before the prefs save
        // below.
        if (words.Length == 0 || words[0].StartsWith("#")) return;
        switch (words[0])
        {
            // Parses with the invariant culture, so "0.5" reads the same under any machine locale.
            case "wait": Wait(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
            case "tap": Tap(words[1]); break;
            case "click": Click(words[1], words[2], words.Skip(3).ToArray()); break;
            case "show": Show(words.Length > 1 ? words[1] : null); break;
            case "prefs": foreach (var pair in PlayerPrefs.All()) mOut.WriteLine(pair.Key + "=" + pair.Value); break;
            default: mOut.WriteLine("unknown command: " + words[0]); break;
        }
        // Prefs are saved after every command, including unknown ones.
        PlayerPrefs.Save();
    }

    /// <summary>A finger on the object (its box's centre, else its position) for one frame, which is also a left click.</summary>
    void Tap(string _name)
    {
        GameObject go = Find(_name);
        if (go == null) { mOut.WriteLine("no object " + _name); return; }
        Collider box = go.GetComponent<Collider>();
        Vector3 at = go.transform.position;
        // The collider's centre is scaled but not rotated: a box centre at y 0.75 on an object of
        // scale 80 lands 60 units above its position.
        if (box != null) at = at + Vector3.Scale(go.transform.lossyScale, box.center);
        Engine.Touch(Camera.WorldToScreen(at));
        // One frame lets the engine handle the touch before the next command runs.
        Engine.Step(FrameTime);
    }

    /// <summary>What an NGUI button bound to that public method does, then one frame.</summary>
    void Click(string _name, string _method, string[] _args)
    {
        GameObject go = Find(_name);
        if (go == null) { mOut.WriteLine("no object " + _name); return; }
        foreach (Component c in go.GetComponents<Component>())
        {
            // The first component that has a public instance method of that name wins; among
            // overloads, the first one found is used.
            MethodInfo m = c.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance).FirstOrDefault(x => x.Name == _method);
            if (m == null) continue;
            // Convert also runs inside the try, so bad arguments print an exception line;
            // exceptions that Invoke wraps show their inner message.
            try { m.Invoke(c, Convert(m.GetParameters(), _args)); }
            catch (Exception e) { mOut.WriteLine("Exception: " + (e.InnerException ?? e).Message); }
            // A frame is stepped even after an exception.
            Engine.Step(FrameTime);
            return;
        }
        mOut.WriteLine("no method " + _method + " on " + _name);
    }

    /// <summary>KEY=VALUE arguments make the one Dictionary argument; the others are converted in order.</summary>
    static object[] Convert(ParameterInfo[] _parameters, string[] _args)
    {
        // Arguments containing '=' are held apart, so "click X M 3 a=1" passes 3 and {a: 1}.
        var plain = new Queue<string>(_args.Where(a => !a.Contains('=')));
        var values = new List<object>();
        // Each parameter takes the next plain argument in order; once they run out, the remaining
        // parameters get their default value, or null.
        foreach (ParameterInfo p in _parameters)
        {
            Type t = p.ParameterType;
            // Only the first '=' splits an argument, so a=b=c maps a to "b=c"; a repeated key
            // makes ToDictionary throw.
            if (t == typeof(Dictionary<string, string>))
                values.Add(_args.Where(a => a.Contains('=')).ToDictionary(a => a.Split('=')[0], a => a.Substring(a.IndexOf('=') + 1)));
            else if (plain.Count == 0) values.Add(p.HasDefaultValue ? p.DefaultValue : null);
            else
            {
                string a = plain.Dequeue();
                // BigInteger is read in base 10 and enums by member name.
                values.Add(t == typeof(string) ? a : t == typeof(BigInteger) ? new BigInteger(a, 10) : t.IsEnum ? Enum.Parse(t, a)
                    : System.Convert.ChangeType(a, t, CultureInfo.InvariantCulture));
            }
        }
        return values.ToArray();
    }

    /// <summary>The active objects, indented by depth, with their label texts, sprite names and animator triggers.</summary>
    void Show(string _name)
    {
        // With no name, every root object is shown; with a name, only that one object, or nothing
        // if it is not found.
        IEnumerable<GameObject> roots = _name == null ? Engine.AllObjects().Where(g => g.transform.parent == null) : new[] { Find(_name) };
        foreach (GameObject root in roots.Where(r => r != null && r.activeInHierarchy))
        {
            Vector3 turned = root.transform.localEulerAngles;
            // Only a named object prints its position, and it prints its rotation only when the
            // rotation is not zero.
            if (_name != null) mOut.WriteLine("at " + root.transform.localPosition + (turned.x != 0 || turned.y != 0 || turned.z != 0 ? " turned " + turned : ""));
            Show(root, 0);
        }
    }

    void Show(GameObject _go, int _depth)
    {
        var details = new List<string>();
        foreach (Component c in _go.GetComponents<Component>())
        {
            switch (c)
            {
                case UILabel l: details.Add("label \"" + l.text.Replace("\n", "\\n") + "\""); break;
                case UISprite s: details.Add("sprite " + s.spriteName + (s.fillAmount != 1f ? " fill " + s.fillAmount.ToString("0.00") : "")); break;
                case SpriteRenderer r: details.Add("renderer " + (r.sprite == null ? "-" : r.sprite.name)); break;
                // An animator is listed only once a trigger has been set, and its speed only when
                // it is not 1.
                case Animator a: if (a.mLastTrigger != string.Empty) details.Add("anim " + a.mLastTrigger + (a.speed != 1f ? " x" + a.speed : "")); break;
                case UIButton b: if (b.normalSprite != string.Empty) details.Add("button " + b.normalSprite); break;
            }
        }
        mOut.WriteLine(new string(' ', _depth * 2) + _go.name + (details.Count > 0 ? "  " + string.Join(", ", details) : ""));
        for (int i = 0; i < _go.transform.childCount; i++)
        {
            GameObject child = _go.transform.GetChild(i).gameObject;
            // Inactive children and their whole subtrees are left out.
            if (child.activeSelf) Show(child, _depth + 1);
        }
    }
}
