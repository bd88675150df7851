// Stands in for the Unity player: builds a scene from its settings (assets/scenes/<Scene>.json),
// calls Awake and Start, delivers the user's acts as typed commands, moves the engine clock and
// prints what changed on the screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Host
{
    const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
    static readonly Assembly game = typeof(GOR).Assembly, engine = typeof(GameObject).Assembly;

    readonly TextWriter output;
    readonly Dictionary<string, MonoBehaviour> scripts = new Dictionary<string, MonoBehaviour>();
    readonly Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();
    readonly HashSet<GameObject> blanks = new HashSet<GameObject>();
    JObject settings;
    Dictionary<string, string> screen = new Dictionary<string, string>();
    public string Scene { get; private set; }
    public bool Quit { get; private set; }

    public Host(string dataDir, TextWriter output)
    {
        this.output = output;
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        System.Threading.Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        Directory.CreateDirectory(dataDir);
        Application.persistentDataPath = Path.GetFullPath(dataDir);
        Application.dataPath = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\');
        Application.quitRequested = false;
        PlayerReport.Lines.Clear();
        Time.Reset();
        UnityEngine.Advertisements.Advertisement.Reset();
        GoogleMobileAds.Api.RewardBasedVideoAd.Reset();
        LoadScene("Start");
    }

    public T Script<T>() where T : MonoBehaviour => scripts.Values.OfType<T>().FirstOrDefault();

    // ---- scene building ----

    void LoadScene(string name)
    {
        SceneManager.pendingScene = null;
        // Objects of the old scene are dropped without OnDisable or OnDestroy, and none survive
        // the change. Unity calls those methods on each object it unloads and keeps
        // DontDestroyOnLoad objects.
        GameObject.all.Clear();
        GameObject.pendingStart.Clear();
        Time.Reset();
        Input.touches.Clear();
        Event.current = null;
        scripts.Clear();
        objects.Clear();
        blanks.Clear();
        Scene = name;
        settings = JObject.Parse(File.ReadAllText(Path.Combine(Application.dataPath, "assets", "scenes", name + ".json")));
        foreach (string s in Strings("scripts"))
        {
            Type t = FindType(s) ?? throw new InvalidDataException("no script " + s);
            MonoBehaviour mb = (MonoBehaviour)new GameObject(t.Name).AddComponent(t);
            scripts[t.Name] = mb;
            objects[t.Name] = mb.gameObject;
        }
        foreach (var o in Section("objects")) objects[o.Key] = NewObject(o.Key, o.Value.ToObject<string[]>());
        foreach (var p in Section("prefabs")) SetPath(p.Key, Prefab(p.Key, (JObject)p.Value));
        foreach (var s in Section("sizes")) SetPath(s.Key, Array.CreateInstance(FieldType(s.Key).GetElementType(), (int)s.Value));
        foreach (var v in Section("values")) SetPath(v.Key, Convert(v.Value, FieldType(v.Key)));
        foreach (MonoBehaviour mb in scripts.Values.ToList()) FillBlanks(mb, mb.GetType().Name);
        foreach (var s in Section("same")) Same(s.Key, (string)s.Value);
        foreach (var c in Section("components"))
            foreach (GameObject g in Objects(c.Key))
                foreach (string comp in c.Value.ToObject<string[]>()) g.AddComponent(FindType(comp));
        foreach (var c in Section("children"))
            foreach (var group in (JObject)c.Value)
                foreach (string child in group.Value.ToObject<string[]>())
                    NewObject(child, new[] { group.Key }).transform.SetParent(ObjectAt(c.Key).transform, false);
        foreach (var o in Section("options"))
            foreach (GameObject g in Objects(o.Key))
                g.GetComponent<Dropdown>().options = o.Value.ToObject<string[]>().Select(x => new Dropdown.OptionData(x)).ToList();
        foreach (var r in Section("ranges"))
            foreach (GameObject g in Objects(r.Key))
            {
                Slider slider = g.GetComponent<Slider>();
                slider.minValue = (float)r.Value[0];
                slider.maxValue = (float)r.Value[1];
            }
        foreach (var p in Section("polygons"))
            ObjectAt(p.Key).GetComponent<PolygonCollider2D>().points = p.Value.ToObject<float[][]>().Select(v => new Vector2(v[0], v[1])).ToArray();
        foreach (var t in Section("textures"))
        {
            Texture2D tex = new Texture2D(2, 2) { name = (string)t.Value };
            tex.LoadImage(File.ReadAllBytes(Path.Combine(Application.dataPath, "assets", (string)t.Value)));
            SetPath(t.Key, tex);
        }
        foreach (string g in Strings("toggleGroups"))
        {
            ToggleGroup group = new GameObject(g).AddComponent<ToggleGroup>();
            foreach (GameObject t in Objects(g)) t.GetComponent<Toggle>().group = group;
        }
        foreach (var p in Section("parents")) ObjectAt(p.Key).transform.SetParent(ObjectAt((string)p.Value).transform, false);
        foreach (var t in Section("tags")) ObjectAt((string)t.Value).tag = t.Key;
        foreach (string p in Strings("inactive"))
            foreach (GameObject g in Objects(p)) g.SetActive(false);
        foreach (var l in Section("listeners")) Listen(l.Key, (string)l.Value);
        if (Settle()) return;
        output.WriteLine("scene " + name);
        screen = Snapshot();
        foreach (var s in screen.Where(s => s.Value[0] == '-' || s.Value.Contains("\"") || s.Value.Contains("[")))
            output.WriteLine(Line(s.Key, null, s.Value));
        Report();
    }

    IEnumerable<KeyValuePair<string, JToken>> Section(string key) => (JObject)settings[key] ?? new JObject();
    IEnumerable<string> Strings(string key) => settings[key]?.ToObject<string[]>() ?? new string[0];

    static Type FindType(string name) =>
        game.GetType(name) ?? engine.GetType(name) ?? engine.GetType("UnityEngine." + name) ?? engine.GetType("UnityEngine.UI." + name) ?? engine.GetType("UnityEngine.EventSystems." + name);

    GameObject NewObject(string name, IEnumerable<string> components)
    {
        GameObject g = new GameObject(name);
        foreach (string c in components.Where(c => c != "")) g.AddComponent(FindType(c) ?? throw new InvalidDataException("no component " + c));
        return g;
    }

    GameObject Prefab(string name, JObject spec)
    {
        GameObject root = NewObject(name, spec["components"]?.ToObject<string[]>() ?? new string[0]);
        string[] children = spec["children"]?.ToObject<string[]>() ?? new string[0];
        for (int i = 0; i < children.Length; i++)
            NewObject("part" + i, children[i].Split(',')).transform.SetParent(root.transform, false);
        MarkPrefab(root);
        return root;
    }

    static void MarkPrefab(GameObject g)
    {
        g.isPrefab = true;
        for (int i = 0; i < g.transform.childCount; i++) MarkPrefab(g.transform.GetChild(i).gameObject);
    }

    // Gives every public field that the settings left empty a fresh blank object of its type, or the
    // scene's script of that type.
    void FillBlanks(MonoBehaviour mb, string owner)
    {
        foreach (FieldInfo f in mb.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            if (f.IsInitOnly) continue;
            object value = f.GetValue(mb);
            Type t = f.FieldType;
            string path = owner + "." + f.Name;
            if (t == typeof(string)) { if (value == null) f.SetValue(mb, ""); continue; }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) { if (value == null) f.SetValue(mb, Activator.CreateInstance(t)); continue; }
            if (t.IsArray)
            {
                Array a = (Array)value ?? Array.CreateInstance(t.GetElementType(), 0);
                f.SetValue(mb, a);
                if (!t.GetElementType().IsValueType && t.GetElementType() != typeof(string))
                    for (int i = 0; i < a.Length; i++)
                        if (a.GetValue(i) == null) a.SetValue(Blank(t.GetElementType(), path + "[" + i + "]"), i);
                continue;
            }
            // Unity's player leaves an unassigned public reference to an engine object null. Here
            // such a field gets the scene's script of a matching type or a new blank object of its
            // own type, so scripts can read it after loading without a null check.
            if (value == null && (t.Assembly == engine || t.Assembly == game) && !t.IsValueType) f.SetValue(mb, Blank(t, path));
        }
    }

    object Blank(Type t, string path)
    {
        if (scripts.Values.FirstOrDefault(t.IsInstanceOfType) is MonoBehaviour s) return s;
        if (t.Assembly == game) return null;
        if (t == typeof(GameObject)) return Track(new GameObject(path));
        if (t == typeof(Transform) || t == typeof(RectTransform)) return Track(new GameObject(path)).transform;
        if (typeof(Component).IsAssignableFrom(t)) return Track(new GameObject(path)).AddComponent(t);
        if (t == typeof(Sprite)) return new Sprite { name = path };
        if (typeof(Texture).IsAssignableFrom(t)) return new Texture2D(1, 1) { name = path };
        return null;
    }

    GameObject Track(GameObject g) { blanks.Add(g); return g; }

    // Points a field at an object that the scene holds already (as its GameObject or one of its components).
    void Same(string target, string source)
    {
        object old = Value(target);
        GameObject g = ObjectAt(source);
        Type t = FieldType(target);
        object value = t == typeof(GameObject) ? g : (object)(g.GetComponent(t) ?? g.AddComponent(t));
        if (AsObject(old) is GameObject o && blanks.Contains(o) && o != g) GameObject.all.Remove(o);
        SetPath(target, value);
    }

    void Listen(string path, string call)
    {
        GameObject g = ObjectAt(path);
        if (g.GetComponent<Dropdown>() is Dropdown d) d.onValueChanged.AddListener(v => Call(call));
        else if (g.GetComponent<Slider>() is Slider s) s.onValueChanged.AddListener(v => Call(call));
        else if (g.GetComponent<Toggle>() is Toggle t) t.onValueChanged.AddListener(v => Call(call));
        else (g.GetComponent<Button>() ?? g.AddComponent<Button>()).onClick.AddListener(() => Call(call));
    }

    // ---- paths: Type, Type.field, Type.field[i], an object's name, then /child (name or index) ----

    object Value(string path)
    {
        string[] parts = path.Split('/');
        object v = Head(parts[0]);
        foreach (string p in parts.Skip(1))
        {
            Transform tr = AsObject(v).transform;
            Transform child = Enumerable.Range(0, tr.childCount).Select(tr.GetChild).FirstOrDefault(c => c.name == p);
            if (child == null && int.TryParse(p.TrimStart('#'), out int i) && i < tr.childCount) child = tr.GetChild(i);
            v = child?.gameObject ?? throw new ArgumentException("no child " + p + " in " + path);
        }
        return v;
    }

    object Head(string head)
    {
        if (objects.TryGetValue(head, out GameObject o)) return o;
        var (owner, f, i) = Slot(head);
        object v = f.GetValue(owner);
        return i < 0 ? v : ((IList)v)[i];
    }

    (object owner, FieldInfo field, int index) Slot(string path)
    {
        int dot = path.IndexOf('.');
        if (dot < 0 || !scripts.TryGetValue(path.Substring(0, dot), out MonoBehaviour mb)) throw new ArgumentException("unknown object " + path);
        string field = path.Substring(dot + 1);
        int bracket = field.IndexOf('[');
        FieldInfo f = mb.GetType().GetField(bracket < 0 ? field : field.Substring(0, bracket), Any) ?? throw new ArgumentException("unknown field " + path);
        return (mb, f, bracket < 0 ? -1 : int.Parse(field.Substring(bracket + 1).TrimEnd(']')));
    }

    Type FieldType(string path)
    {
        var (_, f, i) = Slot(path);
        return i < 0 ? f.FieldType : f.FieldType.GetElementType();
    }

    void SetPath(string path, object value)
    {
        var (owner, f, i) = Slot(path);
        if (i < 0) f.SetValue(owner, value);
        else ((Array)f.GetValue(owner)).SetValue(value, i);
    }

    static GameObject AsObject(object v) => v as GameObject ?? (v as Component)?.gameObject;

    GameObject ObjectAt(string path) => AsObject(Value(path)) ?? throw new ArgumentException("no object at " + path);

    // "Type.field[*]" stands for every element of the array.
    IEnumerable<GameObject> Objects(string path) =>
        path.EndsWith("[*]") ? ((IEnumerable)Head(path.Substring(0, path.Length - 3))).Cast<object>().Select(AsObject) : new[] { ObjectAt(path) };

    static object Convert(JToken token, Type t)
    {
        if (t == typeof(Color[])) return token.ToObject<float[][]>().Select(c => new Color(c[0], c[1], c[2], c[3])).ToArray();
        return token.ToObject(t);
    }

    // ---- commands ----

    public void Run(string line)
    {
        line = line.Trim();
        if (line == "" || line.StartsWith("#")) return;
        string[] words = line.Split(new[] { ' ' }, 2);
        string rest = words.Length > 1 ? words[1].Trim() : null;
        try
        {
            switch (words[0])
            {
                case "quit": Quit = true; return;
                case "show": Show(); return;
                case "wait": Time.Advance(float.Parse(rest), Error); break;
                case "set": SetControl(rest); break;
                case "click": Click(rest); break;
                case "dblclick": DoubleClick(rest); break;
                case "drag": Drag(rest); break;
                case "buy": Buy(rest); break;
                default: // a purchase-complete listener is the store's alone
                    if (settings["purchases"]?["complete"]?.Children<JProperty>().Any(p => (string)p.Value == words[0]) == true)
                        throw new ArgumentException(words[0] + " is called only by the store's answer to a paid purchase");
                    Call(line);
                    break;
            }
            Frame();
        }
        catch (Exception e) when (e is ArgumentException || e is FormatException || e is KeyNotFoundException)
        {
            output.WriteLine("? " + e.Message);
            return;
        }
        catch (Exception e) { Error(e is TargetInvocationException t ? t.InnerException : e); }
    }

    void Error(Exception e)
    {
        string where = new System.Diagnostics.StackTrace(e, true).GetFrames()?.Select(f => f.GetMethod()).FirstOrDefault(m => m?.DeclaringType?.Assembly == game) is MethodBase m ? " in " + m.DeclaringType.Name + "." + m.Name : "";
        output.WriteLine("error " + e.GetType().Name + ": " + e.Message + where);
    }

    // A button's or an animation event's call: "Type.Method [arg]".
    void Call(string line)
    {
        string[] words = line.Split(new[] { ' ' }, 2);
        int dot = words[0].IndexOf('.');
        if (dot < 0 || !scripts.TryGetValue(words[0].Substring(0, dot), out MonoBehaviour mb)) throw new ArgumentException("unknown command " + words[0]);
        int argc = words.Length > 1 ? 1 : 0;
        MethodInfo m = mb.GetType().GetMethods(Any).FirstOrDefault(x => x.Name == words[0].Substring(dot + 1) && x.GetParameters().Length == argc)
            ?? throw new ArgumentException("unknown method " + words[0] + (argc == 1 ? " with an argument" : ""));
        object[] args = argc == 0 ? null : new[] { Argument(words[1].Trim(), m.GetParameters()[0].ParameterType) };
        m.Invoke(mb, args);
    }

    object Argument(string text, Type t)
    {
        if (t == typeof(GameObject)) return ObjectAt(text);
        if (typeof(Component).IsAssignableFrom(t)) return ObjectAt(text).GetComponent(t);
        return System.Convert.ChangeType(text, t, CultureInfo.InvariantCulture);
    }

    // The user changes a Dropdown, Slider or Toggle: "Type.field[i] value".
    void SetControl(string rest)
    {
        string[] w = (rest ?? "").Split(' ');
        if (w.Length != 2) throw new ArgumentException("set takes a control and a value");
        GameObject g = ObjectAt(w[0]);
        if (g.GetComponent<Dropdown>() is Dropdown d) d.value = int.Parse(w[1]);
        else if (g.GetComponent<Slider>() is Slider s) s.value = float.Parse(w[1], CultureInfo.InvariantCulture);
        else if (g.GetComponent<Toggle>() is Toggle t) t.isOn = w[1] == "1" || w[1].ToLowerInvariant() == "true";
        else throw new ArgumentException(w[0] + " is no dropdown, slider or toggle");
    }

    // A tap on a marker or button, found by path or by name (the deepest object of that name).
    void Click(string rest)
    {
        string[] w = (rest ?? "").Split(' ');
        GameObject g;
        try { g = ObjectAt(w[0]); }
        catch (ArgumentException)
        {
            g = GameObject.all.Where(o => o.name == w[0] && !o.isPrefab && o.activeInHierarchy).OrderByDescending(Depth).FirstOrDefault()
                ?? throw new ArgumentException("nothing named " + w[0] + " on the screen");
        }
        Vector2 point = w.Length >= 3 ? new Vector2(float.Parse(w[1], CultureInfo.InvariantCulture), float.Parse(w[2], CultureInfo.InvariantCulture)) : new Vector2(Screen.width / 2f, Screen.height / 2f);
        if (g.Components.OfType<Image>().Any(i => !i.IsRaycastLocationValid(point, Camera.main)))
        {
            output.WriteLine("(the tap at " + point + " misses " + w[0] + ")");
            return;
        }
        Input.mousePosition = point;
        // OnMouseUp goes to every behaviour on the object and on all its descendants, with no
        // OnMouseDown before it and no collider hit test. Unity sends it only to the object whose
        // collider was pressed.
        foreach (MonoBehaviour mb in Descendants(g).SelectMany(o => o.Components.OfType<MonoBehaviour>()).ToList())
            mb.GetType().GetMethod("OnMouseUp", Any)?.Invoke(mb, null);
        // Only PointerClick entries fire. Unity's EventSystem also sends PointerDown and PointerUp
        // for the same tap, so entries of those types never run here.
        foreach (EventTrigger.Entry e in g.GetComponent<EventTrigger>()?.triggers.Where(e => e.eventID == EventTriggerType.PointerClick).ToList() ?? new List<EventTrigger.Entry>())
            e.callback.Invoke(new BaseEventData());
        // The stub Button has no interactable state, and when the object came from a path it may
        // be inactive. Unity's Button ignores clicks unless it is active and interactable.
        g.GetComponent<Button>()?.onClick.Invoke();
    }

    static int Depth(GameObject g) => g.transform.parent == null ? 0 : 1 + Depth(g.transform.parent.gameObject);

    static IEnumerable<GameObject> Descendants(GameObject g) =>
        new[] { g }.Concat(Enumerable.Range(0, g.transform.childCount).SelectMany(i => Descendants(g.transform.GetChild(i).gameObject)));

    // A double-click at a map point, turned into a screen point through the current view.
    void DoubleClick(string rest)
    {
        string[] w = (rest ?? "").Split(' ');
        MAP map = Script<MAP>() ?? throw new ArgumentException("no map in this scene");
        float x = float.Parse(w[0], CultureInfo.InvariantCulture), y = float.Parse(w[1], CultureInfo.InvariantCulture);
        Input.mousePosition = Camera.main.WorldToScreenPoint(new Vector3((x - map.fMapX) * map.iScale / 100f, (y - map.fMapY) * map.iScale / 100f, 0));
        Event.current = new Event { isMouse = true, clickCount = 2 };
        try { typeof(EvenDblclickMove).GetMethod("OnGUI", Any).Invoke(Script<EvenDblclickMove>(), null); }
        finally { Event.current = null; }
    }

    // Drags the map by screen pixels.
    void Drag(string rest)
    {
        string[] w = (rest ?? "").Split(' ');
        EvenMapUnit unit = Script<EvenMapUnit>() ?? throw new ArgumentException("no map in this scene");
        Vector3 centre = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
        Input.mousePosition = centre;
        unit.OnMouseDown();
        Input.mousePosition = centre + new Vector3(float.Parse(w[0], CultureInfo.InvariantCulture), float.Parse(w[1], CultureInfo.InvariantCulture), 0);
        unit.OnMouseDrag();
    }

    // A purchase through the billing stand-in; its answer goes to the scene's purchase listeners.
    void Buy(string productId)
    {
        JObject purchases = (JObject)settings["purchases"] ?? throw new ArgumentException("nothing is sold in this scene");
        string complete = (string)purchases["complete"]?[productId ?? ""] ?? throw new ArgumentException("unknown product " + productId);
        if (!Billing.Purchase(productId))
        {
            // Failed listeners are called with no arguments, whereas Unity IAP's OnPurchaseFailed
            // receives the Product and a PurchaseFailureReason.
            foreach (string failed in purchases["failed"].ToObject<string[]>()) Call(failed);
            return;
        }
        string[] call = complete.Split('.');
        MonoBehaviour mb = scripts[call[0]];
        MethodInfo m = mb.GetType().GetMethod(call[1], Any);
        // Unity IAP's ProcessPurchase receives PurchaseEventArgs and returns a
        // PurchaseProcessingResult. Here the listed method gets a bare Product, or nothing when it
        // takes no parameter, and any return value is dropped.
        m.Invoke(mb, m.GetParameters().Length == 1 ? new object[] { new Product(productId) } : null);
    }

    // One frame: due coroutine steps, Awake and Start of new behaviours, a pending scene change,
    // then what changed on the screen.
    void Frame()
    {
        if (Settle()) return;
        var now = Snapshot();
        foreach (var s in now)
        {
            screen.TryGetValue(s.Key, out string before);
            if (before != s.Value && (s.Value[0] == '+' || before?[0] == '+') && !(before == null && s.Value == "+")) output.WriteLine(Line(s.Key, before, s.Value));
        }
        screen = now;
        Report();
        if (Application.quitRequested) Quit = true;
    }

    // Runs what is due now; true when that switched the scene.
    bool Settle()
    {
        Time.Advance(0, Error);
        while (GameObject.pendingStart.Count > 0)
        {
            var list = GameObject.pendingStart.Where(b => !b.gameObject.isPrefab).ToList();
            GameObject.pendingStart.Clear();
            // Each batch of non-prefab behaviours waiting to start gets Awake for all of them,
            // then Start for all of them. In Unity, Awake runs when the component is created on an
            // active object, and Start runs just before that behaviour's first Update.
            foreach (string step in new[] { "Awake", "Start" })
                foreach (MonoBehaviour b in list)
                    try { b.GetType().GetMethod(step, Any, null, Type.EmptyTypes, null)?.Invoke(b, null); }
                    catch (TargetInvocationException e) { Error(e.InnerException); }
            Time.Advance(0, Error);
        }
        if (SceneManager.pendingScene == null) return false;
        Report();
        LoadScene(SceneManager.pendingScene);
        return true;
    }

    void Report()
    {
        foreach (string l in PlayerReport.Lines) output.WriteLine("> " + l);
        PlayerReport.Lines.Clear();
    }

    static string Line(string path, string before, string now)
    {
        bool shown = now[0] == '+', wasShown = before == null || before[0] == '+';
        string state = now.Substring(1);
        return (shown == wasShown ? "" : shown ? "+" : "-") + path + (shown && state != "" ? ": " + state : "");
    }

    void Show()
    {
        foreach (var s in Snapshot().Where(s => s.Value[0] == '+')) output.WriteLine(s.Key + (s.Value.Length > 1 ? ": " + s.Value.Substring(1) : ""));
    }

    // ---- the screen: every object of the scene with its visible state; map tiles one line each ----

    Dictionary<string, string> Snapshot()
    {
        var result = new Dictionary<string, string>();
        foreach (GameObject root in GameObject.all.Where(g => g.transform.parent == null && !g.isPrefab).ToList())
            Walk(root, root.name, result);
        return result;
    }

    void Walk(GameObject g, string path, Dictionary<string, string> result)
    {
        if (result.ContainsKey(path)) path += "#" + g.GetHashCode();
        result[path] = (g.activeSelf ? "+" : "-") + State(g);
        if (Script<MAP>() is MAP map && map.go_mapUnit.Contains(g))
        {
            result[path] += Markers(g);
            return;
        }
        Transform t = g.transform;
        for (int i = 0; i < t.childCount; i++)
        {
            GameObject c = t.GetChild(i).gameObject;
            bool unique = Enumerable.Range(0, t.childCount).Count(j => t.GetChild(j).name == c.name) == 1;
            Walk(c, path + "/" + (unique ? c.name : "#" + i), result);
        }
    }

    static string State(GameObject g)
    {
        var parts = new List<string>();
        foreach (Component c in g.Components)
            switch (c)
            {
                case Text t when !string.IsNullOrEmpty(t.text): parts.Add("\"" + t.text.Replace("\n", "\\n") + "\""); break;
                case TextMesh m when !string.IsNullOrEmpty(m.text): parts.Add("\"" + m.text.Replace("\n", " ") + "\""); break;
                case Image i:
                    if (i.sprite != null) parts.Add("[" + i.sprite.name + "]");
                    if (!White(i.color)) parts.Add(i.color.ToString());
                    break;
                case RawImage r when !White(r.color): parts.Add(r.color.ToString()); break;
                case SpriteRenderer s when !White(s.color): parts.Add(s.color.ToString()); break;
                case Toggle t: parts.Add(t.isOn ? "on" : "off"); break;
                case Slider s: parts.Add("value " + s.value); break;
                case Dropdown d: parts.Add("choice " + d.value); break;
            }
        return string.Join(" ", parts);
    }

    static bool White(Color c) => c.r == 1 && c.g == 1 && c.b == 1 && c.a == 1;

    // "tile N: K cities (losses); armies A<ID> label, ..." for the markers on a map tile.
    static string Markers(GameObject tile)
    {
        int cities = 0;
        var shown = new List<string>();
        var armies = new List<string>();
        for (int i = 0; i < tile.transform.childCount; i++)
        {
            GameObject m = tile.transform.GetChild(i).gameObject;
            if (!m.activeSelf || m.transform.childCount < 4) continue;
            string label = m.transform.GetChild(3).GetComponent<TextMesh>()?.text?.Replace("\n", " ") ?? "";
            string loss = m.transform.GetChild(0).GetComponent<TextMesh>()?.text;
            bool city = m.transform.GetChild(2).GetComponent<EvenBuild>() != null;
            if (city) cities++;
            if (!city || !string.IsNullOrEmpty(loss)) (city ? shown : armies).Add(m.name + " " + label + (string.IsNullOrEmpty(loss) ? "" : " (" + loss + ")"));
        }
        if (cities + armies.Count == 0) return "";
        return "tile " + tile.name + ": " + cities + " cities" + (shown.Count > 0 ? " (" + string.Join(", ", shown) + ")" : "") + (armies.Count > 0 ? "; armies " + string.Join(", ", armies) : "");
    }
}
