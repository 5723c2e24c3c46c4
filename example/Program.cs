// The start: a console host that does the engine's part. It creates the persistent objects,
// registers and loads the scenes, then plays one action a line from standard input.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Program
{
    public static void Main()
    {
        // The local web server starts only when no base address is set yet; Stop runs at the end
        // either way.
        if (string.IsNullOrEmpty(WWW.baseAddress)) WWW.baseAddress = StandInWebServer.Start();
        Scenes.Start();
        string line;
        // Input ends on a quit request from the game or at end of input.
        while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            // Blank lines and lines starting with "#" are skipped, so a script can hold notes.
            if (line.Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            // RemoveEmptyEntries keeps repeated spaces from making empty words. A failing line is
            // reported and the loop goes on; the inner exception is shown because a reflected call
            // wraps the method's own exception.
            try { Act(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)); }
            catch (Exception e) { Console.WriteLine("Error: " + (e.InnerException ?? e).Message); }
        }
        StandInWebServer.Stop();
    }

    static void Act(string[] words)
    {
        switch (words[0])
        {
            case "wait": Engine.Run(Number(words[1])); return;
            case "key": Engine.HoldKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1]), words[2] == "down"); return;
            case "axis": Engine.SetAxis(words[1], Number(words[2])); return;
            case "put": Find(TypeNamed(words[1])).transform.position = new Vector3(Number(words[2]), Number(words[3]), Number(words[4])); return;
            case "show": Console.WriteLine(words[1] + " = " + Show(words[1])); return;
        }
        // Any other first word must read "Type.Method"; without a dot, name[1] throws and the line
        // is reported as an error.
        string[] name = words[0].Split('.');
        Type type = TypeNamed(name[0]);
        MethodInfo method = null;
        foreach (MethodInfo m in type.GetMethods())
            if (m.Name == name[1] && m.GetParameters().Length == words.Length - 1) method = m;
        if (method == null) throw new ArgumentException("no public method " + words[0] + " with " + (words.Length - 1) + " argument(s)");
        object[] args = new object[words.Length - 1];
        // A single argument is converted from its text to the parameter type with the invariant
        // culture, e.g. "1.5" becomes 1.5f for a float parameter.
        if (args.Length == 1) args[0] = Convert.ChangeType(words[1], method.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture);
        // Static methods get no target; instance methods run on the first active component of the
        // type.
        object result = method.Invoke(method.IsStatic ? null : Find(type), args);
        // A returned IEnumerator is started as a coroutine on that component, as the engine does
        // for a coroutine call.
        if (result is System.Collections.IEnumerator routine) ((MonoBehaviour)Find(type)).StartCoroutine(routine);
    }

    /// <summary>A field, property or argument-free method, on the first active component of the
    /// type or on the type itself, followed by further members: Type.member.member...</summary>
    static object Show(string path)
    {
        string[] parts = path.Split('.');
        Type type = TypeNamed(parts[0]);
        object value = null;
        for (int i = 1; i < parts.Length; i++)
        {
            // Only the first member is looked up on the named type; each later one is looked up on
            // the runtime type of the value before it.
            object target = i == 1 ? null : value;
            Type t = i == 1 ? type : value.GetType();
            const BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;
            // Lookup order is field, then property, then a method that takes no arguments.
            MemberInfo member = t.GetField(parts[i], flags) ?? (MemberInfo)t.GetProperty(parts[i], flags) ?? t.GetMethod(parts[i], flags, null, Type.EmptyTypes, null);
            if (member == null) throw new ArgumentException("no member " + parts[i] + " on " + t.Name);
            bool isStatic = member is FieldInfo f ? f.IsStatic : member is PropertyInfo p ? p.GetGetMethod().IsStatic : ((MethodInfo)member).IsStatic;
            // Only the first step can have no target, so only an instance member there needs a
            // live component.
            if (target == null && !isStatic) target = Find(type);
            value = member is FieldInfo fi ? fi.GetValue(target) : member is PropertyInfo pi ? pi.GetValue(target) : ((MethodInfo)member).Invoke(target, null);
            // A null ends the walk and shows as "null" instead of failing on the next member.
            if (value == null) return "null";
        }
        return value;
    }

    static Component Find(Type type)
    {
        // FindObjectOfType returns active objects only, so an inactive component counts as
        // missing.
        Component found = (Component)Object.FindObjectOfType(type);
        if (found == null) throw new ArgumentException("no active " + type.Name);
        return found;
    }

    static Type TypeNamed(string name)
    {
        // The game assembly is searched before the engine one; the first non-nested type with that
        // simple name wins.
        foreach (Assembly a in new[] { typeof(GameController).Assembly, typeof(Engine).Assembly })
            foreach (Type t in a.GetTypes())
                if (t.Name == name && !t.IsNested) return t;
        throw new ArgumentException("no type " + name);
    }

    /// <summary>
    /// The invariant culture makes "0.5" parse the same under any system locale.
    /// </summary>
    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
}
