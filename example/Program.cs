// The start: it does the host's part and no more. It loads scene blank and gives it focus, as the
// device does at launch, so BlankScreen loads TotalBlast; then it runs frames and reads a player's
// commands from standard input, one a line. Arguments Key=Value override device.settings.
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        // Each argument containing '=' is split at its first '=': the left part is the key and the
        // rest is the value, so WebLinkURL=a=b stores "a=b" under WebLinkURL. A repeated key keeps
        // its last value, and arguments without '=' are ignored.
        foreach (string arg in args.Where(a => a.Contains("=")))
            Host.Settings[arg.Substring(0, arg.IndexOf('='))] = arg.Substring(arg.IndexOf('=') + 1);
        // The settings are filled in before Start, so the scenes built during its frames already
        // read the overrides, such as the web link's URL.
        Start();
        Console.WriteLine("commands: click NAME | gui LABEL | touch X Y SECONDS | wait SECONDS | show | focus | quit");
        string line;
        // Input ends at the end of the stream as well as at quit.
        while ((line = Console.ReadLine()) != null)
        {
            // Splitting at the first space only keeps the rest whole, spaces included: "gui Spin
            // Now" gives the name gui and the rest "Spin Now". A blank line is skipped without an
            // echo.
            string[] words = line.Trim().Split(new[] { ' ' }, 2);
            string rest = words.Length > 1 ? words[1].Trim() : string.Empty;
            if (words[0].Length == 0)
                continue;
            Console.WriteLine("> " + line.Trim());
            if (words[0] == "quit")
                break;
            else if (!Command(words[0], rest))
                Console.WriteLine("unknown command: " + line.Trim());
        }
    }

    /// <summary>
    /// Loads blank and focuses it; TotalBlast is loaded and started after.
    /// </summary>
    public static void Start()
    {
        // Scenes must be registered before LoadLevel can build blank. The frames after the focus
        // let BlankScreen react to it and let the scene it loads start before the first command is
        // read.
        Scenes.Register();
        Host.LoadLevel("blank");
        Host.Frame();
        Host.Focus(true);
        Host.Frame();
        Host.Frame();
    }

    public static bool Command(string name, string rest)
    {
        // Returns false only for a name not listed here. A known command returns true even when it
        // finds nothing to act on, because it has already printed why.
        switch (name)
        {
            case "click":
                Click(rest);
                return true;
            case "gui":
                if (!GUI.Press(rest))
                    Console.WriteLine("no button \"" + rest + "\" on screen; drawn: " + string.Join(", ", GUI.Drawn));
                return true;
            case "touch":
                // touch needs three space-separated numbers, X, Y and seconds, in that order.
                // Frames then run until the host has no input frames pending, so the whole touch
                // is played out before the next command is read.
                string[] values = rest.Split(' ');
                Host.Touch(new Vector2(float.Parse(values[0]), float.Parse(values[1])), float.Parse(values[2]));
                while (Host.PendingInputFrames > 0)
                    Host.Frame();
                return true;
            case "wait":
                Host.Run(float.Parse(rest));
                return true;
            case "show":
                Show();
                return true;
            case "focus":
                Host.Focus(true);
                Host.Frame();
                Host.Frame();
                return true;
        }
        return false;
    }

    /// <summary>
    /// A mouse press at the centre of the named active object's sprite, released a frame later.
    /// </summary>
    public static void Click(string objectName)
    {
        // GameObject.Find returns only active objects, so a hidden sprite is reported as missing.
        GameObject target = GameObject.Find(objectName);
        SpriteRoot sprite = target == null ? null : target.GetComponent<SpriteRoot>();
        if (sprite == null)
        {
            Console.WriteLine("no active sprite named " + objectName);
            return;
        }
        Vector3 scale = target.transform.localScale;
        // The sprite is taken to be anchored at its lower-left corner, so half its scaled size is
        // added. The 100x60 SpinButton at (60,-370) with scale 1 is pressed at world (110,-340).
        Vector3 centre = target.transform.position + new Vector3(sprite.width * scale.x / 2, sprite.height * scale.y / 2, 0);
        Host.Click(Camera.main.WorldToScreenPoint(centre));
        Host.Frame();
        Host.Frame();
    }

    public static void Show()
    {
        // Newlines in a GUIText become " | ", so multi-line text such as the line pays stays on
        // one output line. A SpriteText's colour is printed only when it is not white.
        Console.WriteLine("Game.State " + Game.State + ", Features.State " + Features.State + ", FreeSpins.State " + FreeSpins.State);
        foreach (GUIText text in UnityEngine.Object.FindObjectsOfType(typeof(GUIText)))
            Console.WriteLine("  " + text.name + ": \"" + text.text.Replace("\n", " | ") + "\"");
        foreach (SpriteText text in UnityEngine.Object.FindObjectsOfType(typeof(SpriteText)))
            Console.WriteLine("  " + text.name + ": \"" + text.Text + "\"" + (text.color == Color.white ? "" : " (" + text.color + ")"));
        foreach (Reel reel in UnityEngine.Object.FindObjectsOfType(typeof(Reel)).Cast<Reel>().OrderBy(r => r.ReelNumber))
            Console.WriteLine("  reel " + reel.ReelNumber + " " + reel.State + ": " + string.Join(" ", reel.Symbols.Take(4).Select(s => s.Name)));
        if (Game.State == GameState.FREESPINS)
            foreach (FSReel reel in UnityEngine.Object.FindObjectsOfType(typeof(FSReel)).Cast<FSReel>().OrderBy(r => r.ReelNumber))
                Console.WriteLine("  free-spin reel " + reel.ReelNumber + " " + reel.State + ": " + string.Join(" ", reel.Symbols.Take(4).Select(s => s.Name)));
        // UIManager.instance is null when no UIManager exists, so the ray state is printed only
        // when there is one.
        if (UIManager.instance != null)
            Console.WriteLine("  UIManager.RayActive " + UIManager.instance.RayActive);
    }
}
