// The host's part at a console: registers the scenes, loads "Menu" and reads typed commands, one a
// line (taps, clicks and time passing), printing what the game shows.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Vuforia;

public static class Program
{
    /// <summary>
    /// Reads one command per line until Application.Quit sets Host.quit, input ends or the line is
    /// quit. A failing command, such as one with too few words or a number that won't parse, only
    /// prints the exception's type and message, and the loop goes on.
    /// </summary>
    public static void Main()
    {
        Scenes.Register();
        Host.LoadScene("Menu");
        string line;
        while (!Host.quit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            try
            {
                if (words.Length > 0) Run(words);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.GetType().Name + ": " + e.Message);
            }
        }
    }

    /// <summary>
    /// Commands that act on the game are followed by one Host.Frame, so Start, Update, due invokes,
    /// coroutines and any requested scene load run before the next line is read. The wait, screen,
    /// show and unknown commands return without that frame.
    /// </summary>
    static void Run(string[] a)
    {
        bool found = true;
        switch (a[0])
        {
            case "click": found = Host.Click(a[1], a[2]); break;
            case "tap": found = Host.Tap(a[1]); break;
            case "key": Host.PressKey(Enum.Parse<KeyCode>(a[1], true)); break;
            case "marker":
                // Any third word other than found counts as losing the marker.
                var marker = Host.Find(a[1])?.GetComponent<TrackableBehaviour>();
                if (marker == null) found = false;
                else if (a[2] == "found") marker.Found();
                else marker.Lost();
                break;
            case "button":
                var button = Host.Find(a[1])?.GetComponent<VirtualButtonAbstractBehaviour>();
                button?.Press();
                found = button != null;
                break;
            case "pause": Host.Pause(true); break;
            case "resume": Host.Pause(false); break;
            // The number is parsed with the invariant culture so 0.5 reads the same on any locale.
            // Host.Run steps 1/64 second per frame, so wait 1 runs 64 frames.
            case "wait": Host.Run(float.Parse(a[1], CultureInfo.InvariantCulture)); return;
            // Only the fields change here; scripts read the new size whenever they next run, which
            // is the frame of a later command.
            case "screen": (Screen.width, Screen.height) = (int.Parse(a[1]), int.Parse(a[2])); return;
            case "show": Show(); return;
            default: Console.WriteLine("unknown command: " + a[0]); return;
        }
        if (!found) Console.WriteLine("no active object " + a[1] + (a[0] == "click" ? " with " + a[2] : ""));
        Host.Frame();
    }

    static void Show()
    {
        foreach (var o in Host.Active)
        {
            string s = Host.PathOf(o);
            var text = o.GetComponent<Text>();
            var image = o.GetComponent<Image>();
            var camera = o.GetComponent<Camera>();
            if (text != null) s += " text=\"" + text.text + "\"";
            if (image != null) s += $" sprite={image.sprite?.name} fill={image.fillAmount:0.##} width={image.rectTransform.sizeDelta.x}";
            if (camera != null) s += $" size={camera.orthographicSize} position={camera.transform.position}";
            Console.WriteLine(s);
        }
        // If there is no AudioManager instance, the next line throws and Main prints the error.
        var audio = AudioManager.SharedInstance;
        foreach (var (channel, source) in new[] { (1, audio.loopSource1), (2, audio.loopSource2) })
            Console.WriteLine($"channel {channel}: {source.clip?.name} volume={source.volume:0.##} {(source.isPlaying ? "playing" : "stopped")}");
        Console.WriteLine("prefs: " + string.Join(", ", PlayerPrefs.All.Select(p => p.Key + "=" + p.Value)));
    }
}
