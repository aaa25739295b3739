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
        EngineHost.RunFrame(1f / 60f);
    }

    static void Frames(int n)
    {
        for (int i = 0; i < n; i++)
        {
            Frame();
        }
    }

    static KeyCode Key(string name)
    {
        return (KeyCode)Enum.Parse(typeof(KeyCode), name, true);
    }

    static float Num(string s)
    {
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    // The scene's component of that type name, inactive objects included.
    static Component Find(string type)
    {
        foreach (GameObject root in SceneBuilder.Roots)
        {
            foreach (Component c in root.GetComponentsInChildren<Component>(true))
            {
                if (c.GetType().Name == type)
                {
                    return c;
                }
            }
        }
        throw new ArgumentException("no " + type + " in the scene");
    }

    static object Arg(string s, Type t)
    {
        return t.IsEnum ? Enum.Parse(t, s, true) : Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
    }

    // Invokes the first public method of that name whose parameters take the arguments; a single
    // parameter takes the whole rest of the line.
    static object Call(Component target, string method, string rest)
    {
        foreach (MethodInfo m in target.GetType().GetMethods())
        {
            ParameterInfo[] ps = m.GetParameters();
            string[] args = ps.Length == 1 ? new[] { rest } : rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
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
                continue;
            }
            return m.Invoke(target, values);
        }
        throw new ArgumentException("no " + method + " of " + target.GetType().Name + " takes '" + rest + "'");
    }

    static void Show(TextWriter output)
    {
        foreach (GameObject root in SceneBuilder.Roots)
        {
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
        }
        foreach (Entity e in EntityManager.instance.m_Entities.Values)
        {
            output.WriteLine("entity " + e.m_Id + " " + e.m_GameObject.name + " at " + e.m_GameObject.transform.position);
        }
        GameCanvas canvas = LevelSingleton.instance.GameCanvas;
        output.WriteLine("camera " + canvas.m_CameraMode.m_ModeLabel.text + " (" + canvas.m_CameraMode.m_CurrentMode + ")");
        output.WriteLine("boost " + canvas.m_BoostUI.m_BoostBar.fillAmount);
        output.WriteLine("state " + LevelSingleton.instance.GameState);
    }

    public static bool Run(string line, TextWriter output)
    {
        string[] w = line.Trim().Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0)
        {
            return true;
        }
        try
        {
            switch (w[0] + " " + (w.Length - 1))
            {
                case "frames 1":
                    Frames(int.Parse(w[1]));
                    break;
                case "hold 2":
                    Input.SetKey(Key(w[1]), true);
                    Frames(int.Parse(w[2]));
                    Input.SetKey(Key(w[1]), false);
                    break;
                case "press 1":
                    Input.SetKey(Key(w[1]), true);
                    Frame();
                    Input.SetKey(Key(w[1]), false);
                    break;
                case "axis 2":
                    Input.SetAxis(w[1], Num(w[2]));
                    break;
                case "stick 2":
                    CrossPlatformInputManager.SetAxis(w[1], Num(w[2]));
                    break;
                case "button 1":
                    Input.SetButton(w[1], true);
                    Frame();
                    Input.SetButton(w[1], false);
                    break;
                case "call 2":
                case "call 3":
                    object result = Call(Find(w[1]), w[2], w.Length > 3 ? w[3] : "");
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
                    break;
                case "show 0":
                    Show(output);
                    break;
                case "quit 0":
                    return false;
                default:
                    output.WriteLine("unknown command or wrong arguments: " + line.Trim() + " (frames N, hold KEY N, press KEY, axis NAME VALUE, stick NAME VALUE, button NAME, call TYPE METHOD [ARGS], type TYPE FIELD TEXT, show, quit)");
                    break;
            }
        }
        catch (Exception e) when (e is FormatException || e is ArgumentException || e is OverflowException)
        {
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
