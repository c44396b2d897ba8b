using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Firebase.Database;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts in a fresh game scene of example/, with nothing kept from the tests before it.
public abstract class SceneTest
{
    protected readonly StringWriter console = new StringWriter();

    protected SceneTest()
    {
        Console.SetOut(TextWriter.Synchronized(console));
        PlayerPrefs.DeleteAll();
        Write("TwistBall", null);
        Program.Open(2);
        Program.Run("");
    }

    protected static string Run(string line) => Program.Run(line);

    protected static void Write(string path, object value) =>
        FirebaseDatabase.DefaultInstance.RootReference.UpdateChildrenAsync(new Dictionary<string, object> { [path] = value });

    protected static GameObject Find(string name) => GameObject.Find(name);

    protected static string TextOf(string name) => Find(name).GetComponent<Text>().text;

    protected static string Played(string name) => Find(name).GetComponent<AudioSource>().lastPlayed.name;

    // Waits until the console shows the line, as a player waits for the screen.
    protected void WaitFor(string line)
    {
        for (int i = 0; i < 500 && !console.ToString().Contains(line); i++)
        {
            Thread.Sleep(10);
            Run("");
        }
        Assert.Contains(line, console.ToString());
    }
}
