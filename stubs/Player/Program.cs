// Stand-in for the host's part of the Unity player: it loads the first view, runs the frames and
// takes a user's input (screen, click, type, wait, quit) from standard input or a file.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static class Program
    {
        public const string FirstView = "Canvas";

        public static int Main(string[] args)
        {
            Console.OutputEncoding = new UTF8Encoding(false);
            var input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
            bool quit = false;
            Engine.Quit += () => quit = true;
            System.Reflection.Assembly.Load("Game");
            var scene = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(FirstView));
            scene.name = FirstView;
            Engine.Frame();
            string line;
            while (!quit && (line = input.ReadLine()) != null)
            {
                var parts = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length == 0 || parts[0].StartsWith("#")) continue;
                switch (parts[0])
                {
                    case "screen": Screen(); break;
                    case "click": Click(string.Join(" ", parts.Skip(1))); Engine.Frame(); break;
                    case "type": Type(parts[1], parts.Length > 2 ? parts[2] : ""); Engine.Frame(); break;
                    case "wait":
                        var frames = Math.Round(float.Parse(parts[1], CultureInfo.InvariantCulture) / Engine.FrameStep);
                        for (int i = 0; i < frames && !quit; i++) Engine.Frame();
                        break;
                    case "quit": quit = true; break;
                    default: Console.WriteLine("unknown command: " + parts[0]); break;
                }
            }
            Console.WriteLine(quit ? "game quit" : "end of input");
            return 0;
        }

        static string Path(Transform t) => t.parent == null ? t.name : Path(t.parent) + "/" + t.name;

        static void Screen()
        {
            Console.WriteLine($"=== screen at {Time.time.ToString("F2", CultureInfo.InvariantCulture)}s");
            var canvas = GameObject.Find("Canvas");
            if (canvas == null) return;
            foreach (var t in canvas.GetComponentsInChildren<Transform>())
            {
                var sb = new StringBuilder(Path(t));
                if (t.localScale != Vector3.one) sb.Append(" scale=").Append(t.localScale.x.ToString("0.##", CultureInfo.InvariantCulture));
                var text = t.GetComponent<Text>();
                if (text != null && text.enabled) sb.Append(" text=\"").Append(text.text.Replace("\n", "\\n")).Append('"');
                var image = t.GetComponent<Image>();
                if (image != null && image.enabled) sb.Append(" sprite=").Append(image.sprite != null ? image.sprite.name : "none");
                var field = t.GetComponent<InputField>();
                if (field != null) sb.Append(" input=\"").Append(field.text).Append('"');
                var slider = t.GetComponent<Slider>();
                if (slider != null) sb.Append(" slider=").Append(slider.value.ToString(CultureInfo.InvariantCulture)).Append('/').Append(slider.maxValue.ToString(CultureInfo.InvariantCulture));
                var button = t.GetComponent<Button>();
                if (button != null) sb.Append(button.interactable && button.enabled ? " [button]" : " [button disabled]");
                Console.WriteLine(sb.ToString());
            }
        }

        static GameObject Target(string path)
        {
            var go = path.Contains('#') ? Nth(path) : GameObject.Find(path);
            if (go == null) Console.WriteLine("no active object at " + path);
            return go;
        }

        /// <summary>A path whose parts may say Name#N: the Nth active child of that name (rows of a list share one name).</summary>
        static GameObject Nth(string path)
        {
            Transform t = null;
            foreach (var part in path.Split('/'))
            {
                int i = part.LastIndexOf('#'), n = i < 0 ? 1 : int.Parse(part.Substring(i + 1));
                var name = i < 0 ? part : part.Substring(0, i);
                var all = t == null ? new[] { GameObject.Find(name)?.transform } : Enumerable.Range(0, t.childCount).Select(t.GetChild);
                t = all.Where(c => c != null && c.name == name && c.gameObject.activeInHierarchy).Skip(n - 1).FirstOrDefault();
                if (t == null) return null;
            }
            return t.gameObject;
        }

        static void Click(string path)
        {
            var go = Target(path);
            if (go == null) return;
            var button = go.GetComponent<Button>();
            if (button == null) { Console.WriteLine("no button at " + path); return; }
            // A real Unity click reaches onClick only through a pointer raycast, so UI drawn on
            // top can block it, and Unity also checks the interactable flag of any enclosing
            // CanvasGroup. This path checks only the button's own interactable and enabled flags
            // before invoking onClick directly, so an overlapping object or a non-interactable
            // CanvasGroup does not stop the click here.
            if (!button.interactable || !button.enabled) { Console.WriteLine("button not interactable: " + path); return; }
            button.onClick.Invoke();
        }

        static void Type(string path, string text)
        {
            var field = Target(path)?.GetComponent<InputField>();
            if (field == null) { Console.WriteLine("no input field at " + path); return; }
            field.text = text;
            field.onEndEdit.Invoke(text);
        }
    }
}
