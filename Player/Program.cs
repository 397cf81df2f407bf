// The host's part: it plays the engine stand-in as Unity's player would. It creates the game's start
// object, runs frames, and reads commands, one a line (README, "Start"):
//   show                  the active objects, as a tree, with the texts of their labels
//   click NAME|PATH       a touch on that active object (NAME#2: the second of that name, in show's order)
//   press NAME|PATH       a touch held on it until release; release
//   touch NAME|PATH       a finger on that object of the 3D world (at its point on the screen)
//   shake                 the device shaken (its accelerometer)
//   type NAME|PATH TEXT   TEXT typed into that input
//   login ACCOUNT         the account typed into the platform's sign-in
//   call CALLBACK ARGS    the native core calls GameClientAdapter's CALLBACK with ARGS
//   put SETTER ARGS       a record put in one of the core stand-in's tables (CoreHost's SETTER)
//   message CMD FIELDS    a server message (EMsgCmdID CMD, then its typed fields) as the core hands it on
//   pause                 the app sent to the background and brought back (OnApplicationPause)
//   stop-server           the game's server stand-in (stubs/GameServer) goes down
//   run [N]               N frames (30 by default); every other command runs 30 after it
//   A; B                  commands in one frame (the 30 frames after the last), as the core hands callbacks
//   quit
// After each command it prints the text commands the game sent the native core ("sent: ...").
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.InteropServices;
using UnityEngine;

static class Program
{
    const int Frames = 30;

    static void Main()
    {
        Directory.SetCurrentDirectory(AppContext.BaseDirectory);
        SignInSdk.Register(Environment.GetEnvironmentVariable("SIGNIN_ACCOUNT"));
        HWInfoDevice.Register();
        GameServer.Start();
        // The start object, as the start scene holds it: an object with the game's start script.
        Type start = typeof(GameClient).Assembly.GetType("GameStart");
        if (start == null) Console.WriteLine("! the start class (GameStart) is not in the build yet");
        else new GameObject("GameStart").AddComponent(start);
        RunFrames(Frames);
        ShowSent();
        Console.WriteLine("ready: show, click, press, release, touch, shake, type, login, call, put, message, pause, stop-server, run, quit");
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            try
            {
                // Commands separated by ; reach the game in one frame, as the core hands several
                // callbacks in one update; the frames run after the last.
                string[] commands = line.Split(';');
                for (int i = 0; i < commands.Length; i++) Execute(Split(commands[i]), i == commands.Length - 1);
                ShowSent();
            }
            catch (Exception e)
            {
                Console.WriteLine("! " + e.Message);
            }
        }
        Broadcast("OnApplicationQuit", null);
    }

    // What Unity's player tells every script when the app quits or goes to the background.
    static void Broadcast(string message, object value)
    {
        foreach (GameObject root in EngineLoop.Roots.ToArray())
        {
            root.BroadcastMessage(message, value, SendMessageOptions.DontRequireReceiver);
        }
    }

    static void Execute(List<string> words, bool frames = true)
    {
        if (words.Count == 0) return;
        string rest = string.Join(" ", words.Skip(2));
        switch (words[0])
        {
            case "show": foreach (GameObject root in EngineLoop.Roots) Show(root, ""); return;
            case "run": RunFrames(words.Count > 1 ? int.Parse(words[1]) : Frames); return;
            case "click": Report(UICamera.Click(Find(words[1]))); break;
            case "press": Report(UICamera.Press(Find(words[1]))); break;
            case "release": Report(UICamera.Release()); break;
            case "touch": Report(UICamera.Tap(Find(words[1]))); break;
            case "shake": Input.SetAcceleration(Vector3.up * 3); EngineLoop.Step(); Input.SetAcceleration(Vector3.zero); break;
            case "type": Report(UIInput.Type(Find(words[1]), rest, false)); break;
            case "login": Report(SignInSdk.Login(string.Join(" ", words.Skip(1)))); break;
            case "call": Call(words[1], words.Skip(2).ToList()); break;
            case "put": Put(words[1], words.Skip(2).ToList()); break;
            case "message": Message(words[1], words.Skip(2).ToList()); break;
            case "pause": foreach (bool paused in new[] { true, false }) Broadcast("OnApplicationPause", paused); break;
            case "stop-server": GameServer.Stop(); break;
            default: Console.WriteLine("? " + words[0]); return;
        }
        if (frames) RunFrames(Frames);
    }

    // The text commands the game handed the core stand-in (stubs/ClientDll).
    static void ShowSent()
    {
        foreach (string text in CoreHost.TakeTextInputs().Split('\n', StringSplitOptions.RemoveEmptyEntries))
            Console.WriteLine("sent: " + text);
    }

    // Frames at the pace Unity's player keeps, 30 a second, so that the files and the addresses the
    // game reads in the background answer in the frames they would.
    static void RunFrames(int frames)
    {
        var clock = System.Diagnostics.Stopwatch.StartNew();
        for (int i = 1; i <= frames; i++)
        {
            EngineLoop.Step();
            int wait = (int)(i * 1000L / Frames - clock.ElapsedMilliseconds);
            if (wait > 0) System.Threading.Thread.Sleep(wait);
        }
    }

    static void Report(bool done)
    {
        Console.WriteLine(done ? "ok" : "refused");
    }

    // Words split at spaces; "double quotes" keep spaces in one word.
    static List<string> Split(string line)
    {
        return System.Text.RegularExpressions.Regex.Matches(line, "\"([^\"]*)\"|(\\S+)")
            .Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value).ToList();
    }

    static void Show(GameObject go, string indent)
    {
        if (!go.activeSelf) return;
        UILabel label = go.GetComponent<UILabel>();
        Console.WriteLine(indent + go.name + (label != null && !string.IsNullOrEmpty(label.text) ? "  \"" + label.text + "\"" : ""));
        foreach (Transform child in go.transform) Show(child.gameObject, indent + "  ");
    }

    static string PathOf(GameObject go)
    {
        return go.transform.parent == null ? go.name : PathOf(go.transform.parent.gameObject) + "/" + go.name;
    }

    // The first active object whose name, or whose path's end, is what was typed; NAME#N the Nth,
    // in the order show lists them.
    static GameObject Find(string nameOrPath)
    {
        var found = new List<GameObject>();
        foreach (GameObject root in EngineLoop.Roots) Collect(root, found);
        int hash = nameOrPath.LastIndexOf('#'), n = 1;
        if (hash > 0 && int.TryParse(nameOrPath.Substring(hash + 1), out n)) nameOrPath = nameOrPath.Substring(0, hash);
        return found.Where(go => go.name == nameOrPath || ("/" + PathOf(go)).EndsWith("/" + nameOrPath)).Skip(Math.Max(n, 1) - 1).FirstOrDefault()
            ?? throw new ArgumentException("no active object " + nameOrPath);
    }

    static void Collect(GameObject go, List<GameObject> into)
    {
        if (!go.activeSelf) return;
        into.Add(go);
        foreach (Transform child in go.transform) Collect(child.gameObject, into);
    }

    static Type Adapter => typeof(GameClient).Assembly.GetType("GameClientAdapter");

    static int ClientId => EldaRaCore.GetIntance().local_client_id_;

    // What the native core does: a callback it was handed, called with the client's id first (the
    // running client's, unless one more argument is given) and the typed arguments converted to the
    // parameters' types. A pointer argument is written TYPE{field=value,...}: a GameClient.TYPE
    // with those fields, put in native memory as the core keeps its records.
    static void Call(string name, List<string> args)
    {
        MethodInfo method = Adapter.GetMethod(name, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
            ?? throw new ArgumentException("no callback " + name);
        if (args.Count == method.GetParameters().Length - 1) args.Insert(0, ClientId.ToString());
        Invoke(method, args);
        Console.WriteLine("called " + name);
    }

    // A record put in the core stand-in's tables: CoreHost's setter of that name, its arguments
    // converted as call converts them (a record passed by value is written as a pointer's is).
    static void Put(string name, List<string> args)
    {
        Invoke(typeof(CoreHost).GetMethod(name) ?? throw new ArgumentException("no setter " + name), args);
        Console.WriteLine("called " + name);
    }

    static void Invoke(MethodInfo method, List<string> args)
    {
        ParameterInfo[] parameters = method.GetParameters();
        if (args.Count != parameters.Length) throw new ArgumentException(method.Name + " takes " + string.Join(", ", parameters.Select(p => p.ParameterType.Name + " " + p.Name)));
        method.Invoke(null, parameters.Select((p, i) => Convert(args[i], p.ParameterType, p.GetCustomAttribute<MarshalAsAttribute>())).ToArray());
    }

    // A server message as the core hands it on: CoreHost.Message's bytes to the callback
    // ReceieveMessageFormServer, for the running client.
    static void Message(string cmd, List<string> fields)
    {
        byte[] bytes = CoreHost.Message(Enum.Parse<EMsgCmdID>(cmd), fields.Select(Field).ToArray());
        IntPtr data = Marshal.AllocHGlobal(bytes.Length);
        Marshal.Copy(bytes, 0, data, bytes.Length);
        Adapter.GetMethod("ReceieveMessageFormServer", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { ClientId, data, bytes.Length });
        Marshal.FreeHGlobal(data);
        Console.WriteLine("delivered " + cmd);
    }

    // A message's field, its width written as C# writes a literal's: 5 an int, 5L a long, 5u a
    // uint, 1.5f a float, and 5b a byte; any other word is a string.
    static object Field(string text)
    {
        if (int.TryParse(text, out int i)) return i;
        string number = text.Length > 1 ? text.Substring(0, text.Length - 1) : "";
        switch (text.LastOrDefault())
        {
            case 'L': if (long.TryParse(number, out long l)) return l; break;
            case 'u': if (uint.TryParse(number, out uint u)) return u; break;
            case 'f': if (float.TryParse(number, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float f)) return f; break;
            case 'b': if (byte.TryParse(number, out byte b)) return b; break;
        }
        return text;
    }

    // A typed argument as its type takes it. An array's elements are separated by |, and a
    // fixed-length one (MarshalAs SizeConst) is filled out to its length. A record is written
    // TYPE{field=value,...}, its fields converted alike (an array field it has not given is filled
    // out empty); 0 is none. A pointer gets the record in native memory, a GameClient.TYPE (or a
    // class of that name), a plain number (int{2}), or, written as plain text, that text (a C string).
    static object Convert(string text, Type type, MarshalAsAttribute marshal = null)
    {
        if (type == typeof(string)) return text;
        if (type.IsEnum) return Enum.Parse(type, text);
        if (type.IsArray)
        {
            List<string> items = Parts(text, '|');
            Array array = Array.CreateInstance(type.GetElementType(), Math.Max(items.Count, marshal?.SizeConst ?? 0));
            for (int i = 0; i < items.Count; i++) array.SetValue(Convert(items[i], type.GetElementType()), i);
            return array;
        }
        if (type.IsPrimitive && type != typeof(IntPtr)) return System.Convert.ChangeType(text, type);
        if (text == "0") return type == typeof(IntPtr) ? IntPtr.Zero : null;
        int brace = text.IndexOf('{');
        if (brace < 0 && type == typeof(IntPtr)) return Marshal.StringToHGlobalAnsi(text);
        if (brace < 0 || !text.EndsWith("}")) throw new ArgumentException("not a record: " + text);
        string name = text.Substring(0, brace), inside = text.Substring(brace + 1, text.Length - brace - 2);
        Type record = type != typeof(IntPtr) ? type : Numbers.GetValueOrDefault(name)
            ?? typeof(GameClient).GetNestedType(name) ?? typeof(GameClient).Assembly.GetType(name) ?? throw new ArgumentException("no record " + name);
        object value = record.IsPrimitive ? System.Convert.ChangeType(inside, record) : Activator.CreateInstance(record);
        foreach (FieldInfo field in record.GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.FieldType.IsArray && f.GetValue(value) == null))
            field.SetValue(value, Convert("", field.FieldType, field.GetCustomAttribute<MarshalAsAttribute>()));
        foreach (string pair in record.IsPrimitive ? new List<string>() : Parts(inside, ','))
        {
            int equals = pair.IndexOf('=');
            FieldInfo field = record.GetField(pair.Substring(0, Math.Max(equals, 0)).Trim()) ?? throw new ArgumentException("no field " + pair + " in " + name);
            Set(field, value, Convert(pair.Substring(equals + 1).Trim(), field.FieldType, field.GetCustomAttribute<MarshalAsAttribute>()));
        }
        if (type != typeof(IntPtr)) return value;
        IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(record));
        Marshal.StructureToPtr(value, ptr, false);
        return ptr;
    }

    // A field set as compiled code sets it: reflection's SetValue stops the process (ARM64) on a long
    // or a double that a record packed by 4 leaves unaligned (FamilyPrayCell.person_pray_times). A
    // struct's field is set in its box (Unbox), not in an unboxed copy.
    static void Set(FieldInfo field, object record, object value)
    {
        ParameterExpression target = Expression.Parameter(typeof(object)), given = Expression.Parameter(typeof(object));
        Expression.Lambda<Action<object, object>>(Expression.Assign(Expression.Field(field.DeclaringType.IsValueType ? Expression.Unbox(target, field.DeclaringType) : Expression.Convert(target, field.DeclaringType), field),
            Expression.Convert(given, field.FieldType)), target, given).Compile()(record, value);
    }

    // The plain numbers a pointer may point to, written as a record of their C# type: int{2}.
    static readonly Dictionary<string, Type> Numbers = new Dictionary<string, Type> { ["int"] = typeof(int), ["long"] = typeof(long), ["float"] = typeof(float), ["byte"] = typeof(byte) };

    // The text's parts between the marks that stand outside braces (none for an empty text).
    static List<string> Parts(string text, char mark)
    {
        var parts = new List<string>();
        int depth = 0, start = 0;
        for (int i = 0; i < text.Length; i++)
        {
            if (text[i] == '{') depth++;
            else if (text[i] == '}') depth--;
            else if (text[i] == mark && depth == 0)
            {
                parts.Add(text.Substring(start, i - start));
                start = i + 1;
            }
        }
        if (text.Length > 0) parts.Add(text.Substring(start));
        return parts;
    }
}
