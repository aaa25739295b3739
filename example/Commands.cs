/*
 * Turns typed lines into simulated input, fixed frame steps, reflective calls and field writes on
 * scene components, or a text dump of what the scene shows. Run splits a line into a verb and up
 * to three more words, and it picks a case by the verb together with the word count, so a known
 * verb with the wrong count falls through to the usage line. Find looks up components among
 * SceneBuilder.Roots, while Call and Arg fit text to a method's parameters. Parse and argument
 * errors become "error:" lines instead of escaping, and Run returns false only for quit.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

// The typed commands: input, frames, calls into the scene, and a look at what it shows.
public static class Commands
{
    public static void Frame()
    {
        // Time moves by a fixed sixtieth of a second regardless of wall time, and every command
        // that advances time goes through here.
        EngineHost.RunFrame(1f / 60f);
    }

    static void Frames(int n)
    {
        // A zero or negative count runs no frames.
        for (int i = 0; i < n; i++)
        {
            Frame();
        }
    }

    static KeyCode Key(string name)
    {
        // Matching ignores case, so "space" and "Space" both work; an unknown name throws
        // ArgumentException, which Run reports.
        return (KeyCode)Enum.Parse(typeof(KeyCode), name, true);
    }

    static float Num(string s)
    {
        // Invariant culture makes "0.5" parse the same under any machine locale.
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    // The scene's component of that type name: TYPE:N is the Nth active one (from 0); plain TYPE
    // the first active one, else the first hidden one.
    static Component Find(string type)
    {
        string[] parts = type.Split(':');
        // "TYPE:" with nothing after the colon, or a non-numeric index, throws FormatException.
        int n = parts.Length > 1 ? int.Parse(parts[1]) : 0;
        Component hidden = null;
        foreach (GameObject root in SceneBuilder.Roots)
        {
            // Inactive objects are included so a hidden component can serve as the fallback.
            foreach (Component c in root.GetComponentsInChildren<Component>(true))
            {
                // Only the short class name is compared, so same-named types from different
                // namespaces all match.
                if (c.GetType().Name != parts[0])
                {
                    continue;
                }
                // The post-decrement counts only active, enabled matches: for "Text:1" the first
                // such Text takes n from 1 to 0 and is skipped, and the second is returned. A
                // component that is not a Behaviour has no enabled flag and counts whenever its
                // object is active.
                if (c.gameObject.activeInHierarchy && (!(c is Behaviour) || ((Behaviour)c).enabled) && n-- == 0)
                {
                    return c;
                }
                // With a plain TYPE the first active match returns at once, so this can only hold
                // an inactive or disabled one.
                hidden = hidden ?? c;
            }
        }
        // An indexed lookup never falls back, so asking past the active count fails.
        if (parts.Length == 1 && hidden != null)
        {
            return hidden;
        }
        throw new ArgumentException("no " + type + " in the scene");
    }

    static object Arg(string s, Type t)
    {
        // For example, "3" becomes an int and "true" a bool; a failed conversion throws, which
        // makes Call try the next candidate.
        return t.IsEnum ? Enum.Parse(t, s, true) : Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
    }

    // Invokes the first public method of that name whose parameters take the arguments; a single
    // parameter takes the whole rest of the line.
    static object Call(Component target, string method, string rest)
    {
        foreach (MethodInfo m in target.GetType().GetMethods())
        {
            ParameterInfo[] ps = m.GetParameters();
            // With a single parameter, the whole rest of the line is passed, spaces included. An
            // empty rest splits into no words, which fits parameterless methods.
            string[] args = ps.Length == 1 ? new[] { rest } : rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // GetMethods includes inherited and static public methods, so the first candidate in
            // reflection order with this name and argument count is tried.
            if (m.Name != method || ps.Length != args.Length)
            {
                continue;
            }
            object[] values = new object[args.Length];
            try
            {
                for (int i = 0; i < args.Length; i++)
                {
                    values[i] = Arg(args[i], ps[i].ParameterType);
                }
            }
            catch (Exception)
            {
                // A conversion failure skips only this overload.
                continue;
            }
            // Whatever the invoked method throws arrives wrapped in TargetInvocationException,
            // which Run catches.
            return m.Invoke(target, values);
        }
        throw new ArgumentException("no " + method + " of " + target.GetType().Name + " takes '" + rest + "'");
    }

    static void Show(TextWriter output)
    {
        foreach (GameObject root in SceneBuilder.Roots)
        {
            // Without the include-inactive flag, only components on active objects are listed.
            foreach (Text t in root.GetComponentsInChildren<Text>())
            {
                if (t.enabled)
                {
                    output.WriteLine("text " + t.name + ": " + t.text);
                }
            }
            foreach (InputField f in root.GetComponentsInChildren<InputField>())
            {
                output.WriteLine("input " + f.name + ": " + f.text);
            }
            foreach (Dropdown d in root.GetComponentsInChildren<Dropdown>())
            {
                output.WriteLine("dropdown " + d.name + ": " + d.value);
            }
        }
        foreach (Entity e in EntityManager.instance.m_Entities.Values)
        {
            output.WriteLine("entity " + e.m_Id + " " + e.m_GameObject.name + " at " + e.m_GameObject.transform.position);
        }
        foreach (GameObject root in SceneBuilder.Roots)
        {
            foreach (Outfitter o in root.GetComponentsInChildren<Outfitter>())
            {
                PlayerCharacter pc = o.GetComponent<PlayerCharacter>();
                // The tint is read from the first team piece of the current skin.
                Color tint = o.m_CurrentSkin.m_TeamPieces[0].material.GetColor("_Tint");
                // A car bound to an entity is labelled by its id, and any other car, such as the
                // menu's preview car, by its object name.
                output.WriteLine(string.Format(CultureInfo.InvariantCulture, "car {0} skin {1} tint ({2:F2}, {3:F2}, {4:F2}) heading {5:F0}",
                    pc != null && pc.m_Entity != null ? "entity " + pc.m_Entity.m_Id : o.name, o.m_CurrentSkin.name, tint.r, tint.g, tint.b, o.transform.eulerAngles.y));
            }
        }
        GameCanvas canvas = LevelSingleton.instance.GameCanvas;
        output.WriteLine("camera " + canvas.m_CameraMode.m_ModeLabel.text + " (" + canvas.m_CameraMode.m_CurrentMode + ") at " + LevelSingleton.instance.m_GameCamera.transform.position);
        BallIcon icon = canvas.GetComponentInChildren<BallIcon>();
        Vector3 at = icon.transform.position;
        // Both angle and alpha are always passed; the chosen format uses {2} for the arrow or {3}
        // for the point.
        output.WriteLine(!icon.m_Point.enabled ? "ball marker hidden" : string.Format(CultureInfo.InvariantCulture, icon.m_Direction.enabled
            ? "ball marker arrow at ({0:F0}, {1:F0}) pointing {2:F0}" : "ball marker point at ({0:F0}, {1:F0}) alpha {3:F2}", at.x, at.y, icon.m_Direction.transform.eulerAngles.z, icon.m_Point.color.a));
        output.WriteLine("boost " + canvas.m_BoostUI.m_BoostBar.fillAmount);
        output.WriteLine("state " + LevelSingleton.instance.GameState);
    }

    public static bool Run(string line, TextWriter output)
    {
        // The split stops at four pieces, so the last piece keeps the rest of the line: "call Chat
        // Send hi there" gives w[3] = "hi there".
        string[] w = line.Trim().Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
        // A blank line does nothing and keeps the loop going.
        if (w.Length == 0)
        {
            return true;
        }
        try
        {
            // For example, "hold space 10" becomes the case "hold 2".
            switch (w[0] + " " + (w.Length - 1))
            {
                case "frames 1":
                    Frames(int.Parse(w[1]));
                    break;
                case "hold 2":
                    // The key stays down for N frames, then it is released; with N = 0 it is
                    // pressed and released with no frame between.
                    Input.SetKey(Key(w[1]), true);
                    Frames(int.Parse(w[2]));
                    Input.SetKey(Key(w[1]), false);
                    break;
                case "press 1":
                    Input.SetKey(Key(w[1]), true);
                    Frame();
                    Input.SetKey(Key(w[1]), false);
                    break;
                case "key 2":
                    // Only "1" presses the key; any other value releases it.
                    Input.SetKey(Key(w[1]), w[2] == "1");
                    break;
                case "axis 2":
                case "axis 3":
                    // The axis name may hold a space: every word but the last.
                    string axis = line.Trim().Substring(5).TrimStart();
                    // "axis Mouse X 0.5" gives axis "Mouse X 0.5", so the name is "Mouse X" and
                    // the value is 0.5.
                    int last = axis.LastIndexOf(' ');
                    Input.SetAxis(axis.Substring(0, last).Trim(), Num(axis.Substring(last + 1)));
                    break;
                case "mouse 3":
                    // The position is in screen coordinates with z = 0; no frame is run, so the
                    // change shows on the next one.
                    Input.SetMousePosition(new Vector3(Num(w[1]), Num(w[2]), 0));
                    Input.SetMouseButton(0, w[3] == "1");
                    break;
                case "stick 2":
                    // This sets the cross-platform virtual axis, not the one Input.SetAxis writes.
                    CrossPlatformInputManager.SetAxis(w[1], Num(w[2]));
                    break;
                case "button 1":
                    Input.SetButton(w[1], true);
                    Frame();
                    Input.SetButton(w[1], false);
                    break;
                case "call 2":
                case "call 3":
                    // Without arguments the empty string is passed, which fits a parameterless
                    // method or a single string parameter.
                    object result = Call(Find(w[1]), w[2], w.Length > 3 ? w[3] : "");
                    // A void method gives null and prints nothing.
                    if (result != null)
                    {
                        output.WriteLine(result);
                    }
                    break;
                case "type 2":
                case "type 3":
                    Component c = Find(w[1]);
                    FieldInfo field = c.GetType().GetField(w[2]);
                    if (field == null)
                    {
                        throw new ArgumentException(w[1] + " has no field " + w[2]);
                    }
                    // The field must hold a component, and the text goes to every matching widget
                    // on that object: "type MainMenu m_PlayerName Bob" sets both the Text and the
                    // InputField that SceneBuilder puts together.
                    GameObject go = ((Component)field.GetValue(c)).gameObject;
                    string text = w.Length > 3 ? w[3] : "";
                    if (go.GetComponent<Text>() != null)
                    {
                        go.GetComponent<Text>().text = text;
                    }
                    if (go.GetComponent<InputField>() != null)
                    {
                        go.GetComponent<InputField>().text = text;
                    }
                    if (go.GetComponent<Dropdown>() != null)
                    {
                        // A non-number throws here after any Text or InputField on the object has
                        // already been changed.
                        go.GetComponent<Dropdown>().value = int.Parse(text);
                    }
                    break;
                case "show 0":
                    Show(output);
                    break;
                case "quit 0":
                    // Quit is the only command that ends the caller's loop.
                    return false;
                default:
                    output.WriteLine("unknown command or wrong arguments: " + line.Trim() + " (frames N, hold KEY N, press KEY, key KEY 1|0, axis NAME VALUE, stick NAME VALUE, button NAME, mouse X Y 1|0, call TYPE[:N] METHOD [ARGS], type TYPE[:N] FIELD TEXT, show, quit)");
                    break;
            }
        }
        catch (Exception e) when (e is FormatException || e is ArgumentException || e is OverflowException)
        {
            // Only these three kinds become error lines; any other exception propagates to the
            // caller.
            output.WriteLine("error: " + e.Message);
        }
        catch (TargetInvocationException e)
        {
            // As Unity logs what a UI call throws.
            output.WriteLine("error: " + e.InnerException);
        }
        return true;
    }
}
