using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the player's own scenes with the player's own commands.
static class Play
{
    static Play() => Scenes.RegisterAll();

    public static void Start(params string[] commands) => Seeded(0, commands);

    public static void Seeded(int seed, params string[] commands)
    {
        Host.Reset(seed);
        Do(commands);
    }

    public static void Do(params string[] commands)
    {
        foreach (string command in commands) Commands.Run(command);
    }

    public static T One<T>() => Host.Components<T>().First();
    public static GameObject Find(string name) => GameObject.Find(name);
    public static string Text(string name) => Host.Components<UnityEngine.UI.Text>().First(t => t.name == name).text;
    public static int Pref(string key) => PlayerPrefs.GetInt(key);
    public static int Count(string tag) => GameObject.FindGameObjectsWithTag(tag).Length;
    public static bool Printed(string line) => Host.Lines.Contains(line);

    // A run with the tutorial done, where hat boxes give only the listed hats.
    public static void Run(params int[] hats)
    {
        Start("pref Tutorial 1", "pref firstRun 1");
        foreach (int hat in hats) PlayerPrefs.SetInt("isHatUnlocked" + hat, 1);
        Do("scene Game", "wait 0.5");
    }

    // The pickup a wizard hat box makes: the given hat from a hat box.
    public static void Wear(int hat)
    {
        GameObject box = Object.Instantiate(Scenes.ColliderPrefabs["hatBox"], Vector3.zero, Quaternion.identity);
        One<Hats>().CreateNewHat(box.transform.Find("hatBox").gameObject, hat);
        Host.Frame();
    }

    public static void Clean() => Assert.True(Host.Exceptions == 0, string.Join("\n", Host.Lines));
}
