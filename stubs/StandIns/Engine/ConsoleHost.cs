// Stand-in for the phone's screen and touch: a console host that boots the first scene and reads
// typed commands (tap NAME or A/B, wait SECONDS, show, refocus, quit); after each command it runs
// frames until no fade, tween, Invoke or coroutine wait is pending. Time is simulated.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using TMPro;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine.Internal
{
    public class ConsoleHost
    {
        const string Usage = "commands: tap NAME (or A/B), wait SECONDS, show, refocus, quit";

        public static int Run(string[] args, Assembly game)
        {
            var settings = new Settings();
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--lang": settings.Language = (SystemLanguage)Enum.Parse(typeof(SystemLanguage), args[++i], true); break;
                    case "--android": settings.Android = true; break;
                    case "--offline": settings.Online = false; break;
                    case "--prefs": settings.PrefsFile = args[++i]; break;
                    default:
                        Console.Error.WriteLine("options: --lang Japanese|English|Chinese, --android, --offline, --prefs FILE");
                        return 2;
                }
            }
            var host = new ConsoleHost(settings, game);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (Console.IsInputRedirected) Console.WriteLine("> " + line);
                if (!host.Command(line)) break;
            }
            host.Quit();
            return 0;
        }

        /// <summary>Launches the game: a fresh start of the program, booting the first scene.</summary>
        public ConsoleHost(Settings settings, Assembly game)
        {
            Player.Start(settings, game);
            Player.PendingScene = "BootScene";
            Player.EndOfFrame();
            Player.Run(0f);
        }

        /// <summary>Runs one typed command; false once the player quits.</summary>
        public bool Command(string line)
        {
            var words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            switch (words.FirstOrDefault())
            {
                case null: break;
                case "tap" when words.Length == 2: Tap(words[1]); break;
                case "wait" when words.Length == 2 && float.TryParse(words[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var seconds):
                    Player.Run(seconds);
                    break;
                case "show": Show(); break;
                case "refocus":
                    Player.Broadcast("OnApplicationFocus", false);
                    Player.Broadcast("OnApplicationFocus", true);
                    Player.Run(0.1f);
                    break;
                case "quit": return false;
                default: Player.Print("host", Usage); break;
            }
            return true;
        }

        /// <summary>Quits the app; Unity writes PlayerPrefs to disk then.</summary>
        public void Quit() { PlayerPrefs.Save(); }

        /// <summary>A finger on the topmost active object of that name: press, release, click.</summary>
        void Tap(string name)
        {
            var target = Player.Find(name, true);
            if (target == null)
            {
                Player.Print("host", "nothing named " + name + " is on screen");
                return;
            }
            var handler = target;
            // The tap finds its object by name, and whatever lies over that object does not block
            // it; Unity's EventSystem instead raycasts from a screen point, so a covering object
            // stops the tap. Climbing the parents to the nearest Button or EventTrigger is close
            // to how Unity bubbles a pointer event up to a handler.
            while (handler != null && handler.GetComponent<Button>() == null && handler.GetComponent<EventTrigger>() == null)
            {
                handler = handler.transform.parent?.gameObject;
            }
            if (handler == null)
            {
                Player.Print("host", name + " does not react to a tap");
                return;
            }
            Fire(handler, EventTriggerType.PointerDown);
            Player.Run(0.1f, false);
            Fire(handler, EventTriggerType.PointerUp);
            Fire(handler, EventTriggerType.PointerClick);
            var button = handler.GetComponent<Button>();
            // Only the button's own enabled and interactable flags are checked; Unity's Button
            // also refuses the click when a parent CanvasGroup is not interactable.
            if (button != null && button.enabled && button.interactable && handler.activeInHierarchy) button.onClick.Invoke();
            Player.Run(0.3f);
        }

        static void Fire(GameObject handler, EventTriggerType type)
        {
            foreach (var trigger in handler.components.OfType<EventTrigger>().ToList())
            {
                if (handler.activeInHierarchy && trigger.enabled) trigger.Fire(type);
            }
        }

        /// <summary>Prints the scene's active objects, indented by depth, with their text and pictures.</summary>
        void Show()
        {
            var text = new StringBuilder();
            foreach (var go in Player.ActiveObjects().Where(go => !go.transform.root.gameObject.persistent))
            {
                int depth = 0;
                for (var t = go.transform.parent; t != null; t = t.parent) depth++;
                text.Append(new string(' ', 2 * depth)).Append(go.name);
                var tm = go.GetComponent<TextMeshProUGUI>();
                if (tm != null && tm.text.Length > 0) text.Append(" \"").Append(tm.text.Replace("\n", " / ")).Append('"');
                var sprite = go.GetComponent<SpriteRenderer>()?.sprite ?? go.GetComponent<Image>()?.sprite;
                if (sprite != null) text.Append(" sprite=").Append(sprite.name).Append(sprite.source == null ? "" : "@" + sprite.source);
                float alpha = go.GetComponent<SpriteRenderer>()?.color.a ?? go.GetComponent<Image>()?.color.a ?? 1f;
                if (alpha < 1f) text.Append(" alpha=").Append(alpha.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                text.Append('\n');
            }
            Player.Settings.Output.Write(text.ToString());
        }
    }
}
