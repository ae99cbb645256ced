using System;
using System.IO;
using Xunit;

// LogFile is one instance for the whole process, so tests that count its messages must not run
// beside others.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh folder for one test, deleted afterwards.
/// </summary>
public sealed class TempDir : IDisposable
{
    public TempDir()
    {
        Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "setupcore-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path);
    }

    public string Path { get; private set; }

    public string File(string name, string content)
    {
        string path = System.IO.Path.Combine(Path, name);
        System.IO.File.WriteAllText(path, content);
        return path;
    }

    public void Dispose()
    {
        Directory.Delete(Path, true);
    }
}
