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
}
