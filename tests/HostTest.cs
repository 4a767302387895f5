using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Cada prueba empieza con el motor limpio y sus PlayerPrefs en una carpeta temporal
public abstract class HostTest : IDisposable
{
    protected readonly string dir = Directory.CreateTempSubdirectory().FullName;

    protected HostTest()
    {
        Host.Reset();
        Application.persistentDataPath = dir;
    }

    public void Dispose() => Directory.Delete(dir, true);

    // Arranca el juego como el ejemplo: las escenas y el menú
    protected static void StartGame()
    {
        Scenes.Register();
        Host.LoadScene("Menu");
        Host.Frame();
    }

    // Una partida sin AR, salteando los tutoriales, hasta el final de la cuenta regresiva
    protected static GameManager PlayNoARGame()
    {
        SkipTutorials();
        StartGame();
        Click("MenuScreen", "GoToNormalGame");
        Host.Run(4);
        return GameManager.SharedInstance;
    }

    protected static void SkipTutorials()
    {
        PlayerPrefs.SetInt("FirstTutorialAR", 1);
        PlayerPrefs.SetInt("FirstTutorialNoAR", 1);
    }

    // Un botón de la UI, seguido de su frame
    protected static void Click(string name, string method)
    {
        Assert.True(Host.Click(name, method), name + " " + method);
        Host.Frame();
    }

    protected static bool Shown(string name) => Host.Find(name) != null;

    protected static string Output(Action action)
    {
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        try { action(); } finally { Console.SetOut(console); }
        return output.ToString();
    }
}
