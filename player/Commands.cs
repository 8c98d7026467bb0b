// The player's command interpreter: one line in, the printed text out. Program feeds it standard
// input between frames; tests can drive it the same way.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Turns one command line into the text to print: empty for a plain action, a report for "show" and
/// "scene", or one "error: ..." line ending in a newline.
/// </summary>
public static class Commands
{
    /// <summary>
    /// Set by "quit". Program's loop checks it before each frame and each queued line, so any lines
    /// still queued after "quit" are not run.
    /// </summary>
    public static bool QuitRequested;

    /// <summary>
    /// DeclaredOnly makes each lookup return only that type's own members. Hierarchy walks the base
    /// types, so inherited private fields and methods are found too.
    /// </summary>
    private const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

    public static string Execute(string line)
    {
        // At most three words, so everything after the second word stays whole. For example, "call
        // UserAuth.Login a b" gives the argument "a b", and "mouse down 10 20" gives the position
        // "10 20".
        string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#")) return "";
        // A missing word (IndexOutOfRange), an unparsable number or enum, or an exception thrown
        // by invoked game code each become one error line, so the loop keeps running.
        try
        {
            switch (words[0])
            {
                case "call": return Call(words[1], words.Length > 2 ? words[2] : null);
                case "set": return Set(words[1], words.Length > 2 ? words[2] : "");
                case "mouse": return Mouse(words[1], words[2]);
                case "key": EngineHost.Key(Enum.Parse<KeyCode>(words[1], true)); return "";
                case "wait": EngineHost.Run(float.Parse(words[1], CultureInfo.InvariantCulture)); return "";
                case "show": return Show(words.Length > 1 ? words[1] : null);
                case "scene": return "scene " + SceneManager.GetActiveScene().name + "\n";
                case "quit": QuitRequested = true; return "";
                default: return "error: unknown command " + words[0] + "\n";
            }
        }
        catch (Exception e)
        {
            // Method.Invoke wraps what the invoked method throws. Unwrapping it reports the game's
            // own exception type and message.
            if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            return "error: " + e.GetType().Name + ": " + e.Message + "\n";
        }
    }

    private static string Call(string target, string arg)
    {
        var (component, name) = Target(target);
        // Methods match by name and parameter count only. The first match wins, searching the most
        // derived type first, so among same-count overloads the earliest declared one is used.
        MethodInfo method = Hierarchy(component.GetType()).SelectMany(t => t.GetMethods(All))
            .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == (arg == null ? 0 : 1));
        if (method == null) return "error: no method " + target + (arg == null ? "()" : "(arg)") + "\n";
        object[] args = arg == null ? new object[0] : new[] { Convert(arg, method.GetParameters()[0].ParameterType) };
        object result = method.Invoke(method.IsStatic ? null : component, args);
        // A returned IEnumerator is started as a coroutine on the target, so it runs across later
        // frames. If the target is not a MonoBehaviour, the cast throws and is reported as an
        // error.
        if (result is IEnumerator routine) ((MonoBehaviour)component).StartCoroutine(routine);
        return "";
    }

    private static string Set(string target, string text)
    {
        var (component, name) = Target(target);
        FieldInfo field = Hierarchy(component.GetType()).SelectMany(t => t.GetFields(All)).FirstOrDefault(f => f.Name == name);
        if (field == null) return "error: no field " + target + "\n";
        object value = field.GetValue(component);
        // Input and toggle widgets are changed through their value property instead of replacing
        // the field, so the widget itself sees the new text. "set UserAuth.toggleRemember true"
        // goes through bool.Parse.
        if (value is UIInput input) input.value = text;
        else if (value is UIToggle toggle) toggle.value = bool.Parse(text);
        else field.SetValue(field.IsStatic ? null : component, Convert(text, field.FieldType));
        return "";
    }

    private static string Mouse(string what, string position)
    {
        string[] xy = position.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Only the first two numbers are read, parsed invariantly. For example, "120.5 300"
        // becomes (120.5, 300, 0). Down and up always use mouse button 0.
        Vector3 at = new Vector3(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture), 0f);
        switch (what)
        {
            case "down": EngineHost.Mouse(0, true, at); break;
            case "up": EngineHost.Mouse(0, false, at); break;
            case "move": EngineHost.Move(at); break;
            default: return "error: mouse down|move|up <x> <y>\n";
        }
        return "";
    }

    /// <summary>The scene's name, then "path: text" for each visible label (under the component).</summary>
    public static string Show(string componentName)
    {
        // With a name, only labels at or below that component's transform are listed. The name
        // must resolve to an active component, or FirstActive throws.
        Transform under = componentName == null ? null : FirstActive(componentName).transform;
        StringBuilder text = new StringBuilder("scene " + SceneManager.GetActiveScene().name + "\n");
        foreach (UILabel label in EngineHost.FindAll<UILabel>())
        {
            // Hidden, disabled and empty labels are skipped.
            if (!label.gameObject.activeInHierarchy || !label.enabled || string.IsNullOrEmpty(label.text)) continue;
            if (under != null && !IsUnder(label.transform, under)) continue;
            text.Append("  ").Append(PathOf(label.transform)).Append(": ").Append(label.text).Append('\n');
        }
        return text.ToString();
    }

    private static (Component, string) Target(string target)
    {
        // Splits at the last dot. For example, "UserAuth.panelLogin" gives the component
        // "UserAuth" and the member "panelLogin".
        int dot = target.LastIndexOf('.');
        if (dot < 0) throw new ArgumentException("expected <Component>.<member>");
        return (FirstActive(target.Substring(0, dot)), target.Substring(dot + 1));
    }

    /// <summary>The first component of that type whose object is active in the hierarchy; "Type#n" the n-th
    /// (from 1, in the hierarchy's order, as Show lists their labels).</summary>
    public static Component FirstActive(string typeName)
    {
        string[] parts = typeName.Split('#');
        // For example, "UILabel#3" gives n = 3. Each active match counts down once, so the third
        // active one is returned. "#0" never reaches zero and ends in the exception.
        int n = parts.Length > 1 ? int.Parse(parts[1], CultureInfo.InvariantCulture) : 1;
        Type type = FindType(parts[0]) ?? throw new ArgumentException("no component type " + typeName);
        // FindAll is generic, so it is invoked through MakeGenericMethod with the type found at
        // run time.
        IEnumerable all = (IEnumerable)typeof(EngineHost).GetMethod("FindAll").MakeGenericMethod(type).Invoke(null, null);
        foreach (Component c in all)
        {
            if (c.gameObject.activeInHierarchy && --n == 0) return c;
        }
        throw new ArgumentException("no active " + typeName);
    }

    private static Type FindType(string name)
    {
        // The assemblies are searched in this order, and the first type with that simple name that
        // derives from Component wins.
        foreach (Assembly assembly in new[] { typeof(UserAuth).Assembly, typeof(UILabel).Assembly, typeof(Commands).Assembly })
        {
            Type type = assembly.GetTypes().FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
            if (type != null) return type;
        }
        return null;
    }

    private static IEnumerable<Type> Hierarchy(Type type)
    {
        for (; type != null; type = type.BaseType) yield return type;
    }

    private static object Convert(string text, Type type)
    {
        if (type == typeof(string)) return text;
        // Enums parse ignoring case. A GameObject is looked up by name, and other types use
        // ChangeType invariantly, so "1.5" becomes a float.
        if (type.IsEnum) return Enum.Parse(type, text, true);
        if (type == typeof(GameObject)) return GameObject.Find(text);
        return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    private static bool IsUnder(Transform t, Transform root)
    {
        for (; t != null; t = t.parent) if (t == root) return true;
        return false;
    }

    private static string PathOf(Transform t)
    {
        string path = t.name;
        // Builds the path from the leaf upward. A label "Title" under "Panel" under "Root" gives
        // "Root/Panel/Title".
        for (t = t.parent; t != null; t = t.parent) path = t.name + "/" + path;
        return path;
    }
}
