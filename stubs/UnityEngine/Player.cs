// Stand-in for the Unity player's window: reads typed commands, one a line (click, type, slide, drag,
// key, wait, look, quit), echoes each as "> command", runs it and lets one frame pass. Tests drive the
// same calls. Written for this project; not Unity's code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Player
    {
        private const int DragFrames = 10;

        public static IReadOnlyList<Exception> Errors => Engine.errors;

        public static bool Quitting => Engine.quit;

        // Drops every object, for a fresh scene; what is built next sleeps until Begin.
        public static void Reset() => Engine.Reset();

        // The scene is loaded: its active objects wake, and the first frame passes.
        public static void Begin()
        {
            Engine.Begin();
            Frame();
        }

        public static void Frame(int count = 1)
        {
            for (int i = 0; i < count; i++) Engine.Frame(null);
        }

        public static void Run(TextReader input)
        {
            string line;
            while (!Engine.quit && (line = input.ReadLine()) != null) Command(line);
        }

        public static void Command(string line)
        {
            Console.WriteLine("> " + line);
            string[] words = line.Trim().Split(' ', 2);
            string rest = words.Length > 1 ? words[1] : "";
            switch (words[0])
            {
                case "click": Click(rest); break;
                case "type": Type(rest); break;
                case "slide": Slide(rest); break;
                case "drag": Drag(rest); break;
                case "key": if (rest.Trim() == "space") KeySpace(); else Console.WriteLine("Only 'key space' is known"); break;
                case "wait": Frame((int)Math.Round(Number(rest) / Time.FrameLength)); break;
                case "look": Console.Write(Look()); break;
                case "quit": Engine.quit = true; return;
                case "": break;
                default: Console.WriteLine("Commands: click NAME, type NAME TEXT, slide NAME VALUE, drag NAME TARGET, key space, wait SECONDS, look, quit"); break;
            }
            Frame();
        }

        public static GameObject Find(string name)
        {
            GameObject found = Engine.Tree(null, false).FirstOrDefault(g => g.name == name);
            if (!found) Console.WriteLine("No active object named " + name);
            return found;
        }

        // The screen as text: active objects on the screen, indented by depth.
        public static string Look()
        {
            var screen = new StringBuilder();
            foreach (GameObject root in Engine.roots.ToArray()) Draw(root, 0, screen);
            return screen.ToString();
        }

        private static void Draw(GameObject g, int depth, StringBuilder screen)
        {
            Vector3 p = g.transform.position;
            if (!g.activeInHierarchy || Math.Abs(p.x) > Screen.width / 2 || Math.Abs(p.y) > Screen.height / 2) return;
            screen.Append(new string(' ', depth * 2)).Append(g.name);
            if (g.GetComponent<Text>() is Text text && text.enabled) screen.Append(" \"").Append(text.text?.Replace("\n", "\\n")).Append('"');
            if (g.GetComponent<Toggle>() is Toggle toggle) screen.Append(toggle.isOn ? " [x]" : " [ ]");
            if (g.GetComponent<InputField>() is InputField field) screen.Append(" [input: ").Append(field.text).Append(']');
            if (g.GetComponent<Button>() is Button button && !button.interactable) screen.Append(" (not interactable)");
            screen.AppendLine();
            foreach (Transform child in g.transform.children.ToArray()) Draw(child.gameObject, depth + 1, screen);
        }

        private static void Click(string name)
        {
            GameObject g = Find(name.Trim());
            if (!g) return;
            // Input.mousePosition holds world coordinates, the object's own position, not screen
            // pixels from the bottom-left corner as in Unity.
            Input.mousePosition = g.transform.position;
            Frame();
            Press(() =>
            {
                if (g.GetComponent<Button>() is Button button && button.interactable) button.onClick.Invoke();
                if (g.GetComponent<Toggle>() is Toggle toggle && toggle.enabled) toggle.isOn = !toggle.isOn;
            });
        }

        private static void Press(Action onPress)
        {
            Input.buttonDown = Input.buttonHeld = true;
            Engine.Frame(onPress);
            Input.Release();
        }

        private static void Type(string rest)
        {
            string[] words = rest.Split(' ', 2);
            GameObject g = Find(words[0]);
            InputField field = g ? g.GetComponent<InputField>() : null;
            if (!field) return;
            string text = words.Length > 1 ? words[1] : "";
            field.text = text;
            field.onEndEdit.Invoke(text);
        }

        private static void Slide(string rest)
        {
            string[] words = rest.Trim().Split(' ');
            GameObject g = Find(words[0]);
            Slider slider = g ? g.GetComponent<Slider>() : null;
            if (slider && words.Length > 1) slider.value = Number(words[1]);
        }

        // drag NAME TARGET: NAME is an object (it gets OnDrag and OnDragEnd) or a point "X Y"; so is TARGET.
        private static void Drag(string rest)
        {
            string[] words = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            GameObject dragged = null;
            int used = 2;
            if (!Point(words, 0, out Vector3 from))
            {
                used = 1;
                dragged = words.Length > 0 ? Find(words[0]) : null;
                if (!dragged) return;
                from = dragged.transform.position;
            }
            if (!Point(words, used, out Vector3 to))
            {
                GameObject target = words.Length > used ? Find(words[used]) : null;
                if (!target) return;
                to = target.transform.position;
            }
            Input.mousePosition = from;
            Frame();
            Input.buttonDown = Input.buttonHeld = true;
            Frame();
            Input.buttonDown = false;
            for (int k = 1; k <= DragFrames; k++)
            {
                float t = (float)k / DragFrames;
                Input.mousePosition = new Vector3(from.x + (to.x - from.x) * t, from.y + (to.y - from.y) * t, 0);
                Engine.Frame(() => { if (dragged) dragged.SendMessage("OnDrag"); });
            }
            Input.Release();
            Engine.Frame(() => { if (dragged) dragged.SendMessage("OnDragEnd"); });
        }

        private static void KeySpace()
        {
            Input.spaceDown = true;
            Frame();
            Input.Release();
        }

        private static bool Point(string[] words, int at, out Vector3 point)
        {
            point = Vector3.zero;
            if (words.Length < at + 2
                || !float.TryParse(words[at], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)
                || !float.TryParse(words[at + 1], NumberStyles.Float, CultureInfo.InvariantCulture, out float y)) return false;
            point = new Vector3(x, y, 0);
            return true;
        }

        private static float Number(string word) =>
            float.TryParse(word.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out float value) ? value : 0;
    }
}
