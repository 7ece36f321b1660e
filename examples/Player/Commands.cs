// The player's commands (README): each runs frames, sends input or events, or prints what a player
// would see, through the stand-in's host class.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Commands
{
    static readonly CultureInfo invariant = CultureInfo.InvariantCulture;

    public static void Run(string line)
    {
        string[] words = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        string Word(int i) => i < words.Length ? words[i] : null;
        float Number(int i) => float.Parse(Word(i), invariant);
        // Holds an input for the given seconds, or for one frame.
        void During(int i, Action start, Action stop)
        {
            start();
            if (Word(i) is null) Host.Frame();
            else Host.Run(Number(i));
            stop();
        }
        switch (words[0])
        {
            case "scene": Host.Load(Word(1)); break;
            case "wait": Host.Run(Number(1)); break;
            case "key": During(2, () => Host.Press(Word(1)), () => Host.Release(Word(1))); break;
            case "axis": During(3, () => Host.SetAxis(Word(1), Number(2)), () => Host.SetAxis(Word(1), 0)); break;
            case "touch":
                float w = Screen.width;
                float[] fingers = Word(1) == "left" ? new[] { w / 4 } : Word(1) == "right" ? new[] { w * 3 / 4 } : new[] { w / 4, w * 3 / 4 };
                During(2, () => Host.SetTouches(fingers), () => Host.SetTouches());
                break;
            case "hit": Hit(Word(1), Word(2)); break;
            case "click":
                // A button is pressed only while interactable; its object's own events are refused too.
                GameObject receiver = Active(Word(1));
                if (receiver is null) break;
                Button button = receiver.GetComponent<Button>();
                if (button?.interactable == false || (Word(2) is null && button is null)) Console.WriteLine("can't press " + Word(1));
                else if (Word(2) is null) Act(() => Host.Click(button));
                else Act(() => Host.Click(receiver, Word(2), Argument(Word(3))));
                break;
            case "type": Act(() => Field<InputField>(Word(1)).text = string.Join(" ", words.Skip(2))); break;
            case "slide": Act(() => Field<Slider>(Word(1)).value = Number(2)); break;
            case "mouse":
                GameObject clicked = Active(Word(1));
                if (clicked != null) Act(() => Host.MouseDown(clicked));
                break;
            case "background": Act(() => Host.ApplicationPause(Word(1) == "on")); break;
            case "platform": Host.Platform = Enum.Parse<RuntimePlatform>(Word(1)); break;
            case "pref": Pref(Word(1), Word(2)); break;
            case "prefs":
                foreach (var pref in Host.Prefs) Console.WriteLine(pref.Key + " = " + Convert.ToString(pref.Value, invariant));
                break;
            case "show": Show(); break;
            default: Console.WriteLine("unknown command: " + line); break;
        }
    }

    // An event happens in a frame, after Start; the frame also runs what it set off.
    static void Act(Action action) => Host.Frame(action);

    static GameObject Active(string name)
    {
        GameObject found = GameObject.Find(name);
        if (found is null) Console.WriteLine("no active object " + name);
        return found;
    }

    static T Field<T>(string name) => Host.Components<T>().First(c => (c as Component).name == name);

    static object Argument(string word)
    {
        if (word is null) return null;
        if (int.TryParse(word, NumberStyles.Integer, invariant, out int i)) return i;
        if (float.TryParse(word, NumberStyles.Float, invariant, out float f)) return f;
        if (bool.TryParse(word, out bool b)) return b;
        return Host.Components<InputField>().FirstOrDefault(field => field.name == word) ?? (object)word;
    }

    // A contact: the named collider enters the target (the sheep by default). When no such collider
    // is in the scene, the prefab holding it is spawned first and given a frame to start.
    static void Hit(string name, string targetName)
    {
        Collider Present() => Host.Components<Collider>().FirstOrDefault(c => (c.name == name || c.name == name + "(Clone)") && c.enabled);
        Collider collider = Present();
        if (collider is null && Scenes.ColliderPrefabs.TryGetValue(name, out GameObject prefab))
        {
            UnityEngine.Object.Instantiate(prefab, prefab.transform.position, prefab.transform.rotation);
            Host.Frame();
            collider = Present();
        }
        GameObject target = targetName is null ? GameObject.FindGameObjectWithTag("sheep") : GameObject.Find(targetName);
        if (collider is null || target is null) Console.WriteLine("nothing to hit: " + name + " " + targetName);
        else Act(() => Host.Contact(collider, target));
    }

    static void Pref(string key, string value)
    {
        object old = Host.Prefs.FirstOrDefault(p => p.Key == key).Value;
        if (!(old is float) && !(old is string) && int.TryParse(value, NumberStyles.Integer, invariant, out int i)) PlayerPrefs.SetInt(key, i);
        else if (!(old is string) && float.TryParse(value, NumberStyles.Float, invariant, out float f)) PlayerPrefs.SetFloat(key, f);
        else PlayerPrefs.SetString(key, value);
    }

    // What a player would see: the scene, every active Text and input field, the sheep's hat and the
    // buttons to press.
    static void Show()
    {
        Console.WriteLine("scene " + Application.loadedLevelName);
        foreach (Text text in Host.Components<Text>()) Console.WriteLine("text " + text.name + ": " + text.text);
        foreach (InputField field in Host.Components<InputField>()) Console.WriteLine("field " + field.name + ": " + field.text);
        Hats hats = Host.Components<Hats>().FirstOrDefault();
        if (hats != null) Console.WriteLine("hat " + (hats.GetCurrentHat() == null ? "none" : hats.GetCurrentHat().name));
        foreach (Button button in Host.Components<Button>().Where(b => b.interactable)) Console.WriteLine("button " + button.name);
    }
}
