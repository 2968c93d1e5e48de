// The start: boots the game as Unity would, runs its frames and hands the player's commands to it.
// Commands, one a line: tap TYPE.METHOD [ARG] | click BUTTON [LABEL] | press/hold/release NAME | axis X Y | key NAME |
// wait SECONDS | frames N | show | quit
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using ControlFreak2;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    public static int Main(string[] args)
    {
        // Builds the four scenes and loads the boot scene, which creates the persistent managers,
        // before any frame runs.
        Scenes.Boot();
        // Runs five seconds of game time before the first command is read, so the boot scene can
        // finish starting up.
        EngineLoop.Run(5f);
        string line;
        // The loop ends at end of input, on "quit", or when the game itself asks to quit.
        while (!EngineLoop.QuitRequested && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            // Blank lines and lines starting with # are skipped, so a script of commands can hold
            // notes.
            if (line.Length == 0 || line.StartsWith("#")) continue;
            if (line == "quit") break;
            try
            {
                Console.Write(Commands.Run(line));
            }
            catch (Exception e)
            {
                // Any failure in a command is printed with a leading "! " and the loop moves on to
                // the next line, so one bad command never ends the session.
                Console.WriteLine("! " + e.Message);
            }
        }
        // Returns 0 however the loop ended.
        return 0;
    }
}

/// <summary>The host's commands; each answers the text it prints.</summary>
public static class Commands
{
    public static string Run(string line)
    {
        // Main passes only trimmed, non-empty lines, so parts[0] always exists.
        string[] parts = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // arg is everything after the command word and second is everything after the second word;
        // for "click BuyBtn Fighter Pack", parts[1] is "BuyBtn" and second is "Fighter Pack".
        string arg = parts.Length > 1 ? string.Join(" ", parts.Skip(1)) : null;
        string second = parts.Length > 2 ? string.Join(" ", parts.Skip(2)) : null;
        switch (parts[0])
        {
            case "tap":
                // A missing target makes parts[1] throw, and Main prints that error.
                Tap(parts[1], second);
                // Each input command steps one frame, so the game can react before the next
                // command is read.
                EngineLoop.Step();
                return "";
            case "click":
                Click(parts[1], second);
                EngineLoop.Step();
                return "";
            case "press":
                CF2Input.Press(arg);
                EngineLoop.Step();
                return "";
            case "hold":
                CF2Input.Hold(arg);
                EngineLoop.Step();
                return "";
            case "release":
                CF2Input.Release(arg);
                EngineLoop.Step();
                return "";
            case "axis":
                // Both values are parsed with the invariant culture, so "axis 0.5 -1" reads the
                // same on any machine.
                CF2Input.SetAxis("Horizontal", float.Parse(parts[1], CultureInfo.InvariantCulture));
                CF2Input.SetAxis("Vertical", float.Parse(parts[2], CultureInfo.InvariantCulture));
                EngineLoop.Step();
                return "";
            case "key":
                // The key name must match a KeyCode member exactly; two frames run afterwards.
                Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg));
                EngineLoop.Frames(2);
                return "";
            case "wait":
                EngineLoop.Run(float.Parse(arg, CultureInfo.InvariantCulture));
                return "";
            case "frames":
                EngineLoop.Frames(int.Parse(arg));
                return "";
            case "show":
                return Show();
            default:
                throw new ArgumentException("unknown command: " + parts[0]);
        }
    }

    /// <summary>Calls a public handler of the active component of that type, as its button would.</summary>
    public static void Tap(string target, string arg)
    {
        // Splits at the last dot; a target with no dot makes dot -1, and Substring then throws.
        int dot = target.LastIndexOf('.');
        string typeName = target.Substring(0, dot);
        string methodName = target.Substring(dot + 1);
        // Matches the short type name only and takes the last match if several objects of that
        // type exist.
        MonoBehaviour component = Object.FindObjectsOfType<MonoBehaviour>().LastOrDefault(c => c.GetType().Name == typeName);
        if (component == null) throw new ArgumentException("no active " + typeName);
        // Keeps the public instance methods with that name and zero or one parameter, depending on
        // whether an argument was given; when both a string overload and another overload exist,
        // the string one sorts last, so the other is tried first.
        MethodInfo method = component.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
            .Where(m => m.Name == methodName && m.GetParameters().Length == (arg == null ? 0 : 1))
            .OrderBy(m => m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType == typeof(string) ? 1 : 0)
            .FirstOrDefault();
        if (method == null) throw new ArgumentException("no handler " + target);
        object[] values = null;
        if (arg != null)
        {
            System.Type type = method.GetParameters()[0].ParameterType;
            // Enum parameters take a member name or a number; other types are converted with the
            // invariant culture, so "3" becomes 3 for an int.
            values = new object[] { type.IsEnum ? Enum.Parse(type, arg) : Convert.ChangeType(arg, type, CultureInfo.InvariantCulture) };
        }
        try
        {
            method.Invoke(component, values);
        }
        catch (TargetInvocationException e)
        {
            // An exception thrown inside the handler is logged rather than rethrown, so the
            // command prints no "!" line; a failure to convert the argument still reaches Main.
            Debug.LogException(e.InnerException);
        }
    }

    /// <summary>Presses the last active, interactable button named NAME (the one beside the label
    /// LABEL, when given, or the picture LABEL), as a touch on it would.</summary>
    public static void Click(string name, string label)
    {
        // The label is matched against any Text or Image sprite under the button's parent, so
        // siblings of the button count, as well as its own children.
        Button button = Object.FindObjectsOfType<Button>().LastOrDefault(b => b.name == name && b.interactable
            && (label == null || b.transform.parent.GetComponentsInChildren<Text>().Any(t => t.text == label)
                || b.transform.parent.GetComponentsInChildren<Image>().Any(i => i.sprite != null && i.sprite.name == label)));
        if (button == null) throw new ArgumentException("no active button " + name);
        button.onClick.Invoke();
    }

    /// <summary>The current view, the open dialogs and the text of their active labels; in battle
    /// also both hubs' HP fill, KI and avatar; on the tournament bracket each slot's fighter.</summary>
    public static string Show()
    {
        StringBuilder sb = new StringBuilder();
        sb.AppendLine("scene: " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        View view = Object.FindObjectsOfType<View>().LastOrDefault();
        sb.AppendLine("view: " + (view != null ? view.GetType().Name : "none"));
        if (view != null) Labels(sb, view.gameObject);
        foreach (TournamentFighterUI slot in Object.FindObjectsOfType<TournamentFighterUI>())
        {
            // A slot with no sprite prints an empty name rather than failing.
            sb.AppendLine("  " + slot.name + ": " + slot.FighterIcon.sprite?.name + (slot.LoseImage.gameObject.activeSelf ? " (out)" : ""));
        }
        InGameGUI gui = Object.FindObjectOfType<InGameGUI>();
        if (gui != null)
        {
            foreach (Hub hub in new[] { gui.p1Hub, gui.p2Hub })
            {
                // The HP fill is printed with two decimals, for example 0.75.
                sb.AppendLine("  " + hub.name + ": HP " + hub.IMG_HP.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) + " KI " + hub.TXT_KI.text + " " + hub.IMG_AVATAR.sprite?.name);
            }
        }
        // Lists every open dialog with its id, then its labels.
        foreach (BaseDialog dialog in Object.FindObjectsOfType<BaseDialog>())
        {
            sb.AppendLine("dialog: " + dialog.GetType().Name + " (" + dialog.dialogID + ")");
            Labels(sb, dialog.gameObject);
        }
        return sb.ToString();
    }

    /// <summary>
    /// Writes the text of each label under root whose text is not empty; by Unity's default, labels
    /// on inactive objects are not returned.
    /// </summary>
    static void Labels(StringBuilder sb, GameObject root)
    {
        foreach (Text text in root.GetComponentsInChildren<Text>())
        {
            if (!string.IsNullOrEmpty(text.text)) sb.AppendLine("  " + text.name + ": " + text.text);
        }
    }
}
