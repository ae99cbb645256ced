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

    /// <summary>
    /// Makes an installer package with msibuild from SQL statements, each a -q argument.
    /// </summary>
    public string Msi(string name, params string[] queries)
    {
        string path = System.IO.Path.Combine(Path, name);
        var arguments = new System.Text.StringBuilder("\"" + path + "\"");
        foreach (string query in queries)
            arguments.Append(" -q \"").Append(query.Replace("\"", "\\\"")).Append("\"");
        Msibuild(arguments.ToString());
        return path;
    }

    static void Msibuild(string arguments)
    {
        using (var msibuild = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("msibuild", arguments) { UseShellExecute = false }))
        {
            msibuild.WaitForExit();
            Assert.Equal(0, msibuild.ExitCode);
        }
    }

    /// <summary>
    /// A package whose Property table holds the given name and value pairs, and whose
    /// InstallExecuteSequence holds the given actions, if any.
    /// </summary>
    public string Package(string name, string[] properties, params string[] actions)
    {
        var queries = new System.Collections.Generic.List<string> {
            "CREATE TABLE `Property` (`Property` CHAR(72) NOT NULL, `Value` LONGCHAR NOT NULL PRIMARY KEY `Property`)" };
        for (int i = 0; i < properties.Length; i += 2)
            queries.Add("INSERT INTO `Property` (`Property`, `Value`) VALUES ('" + properties[i] + "', '" + properties[i + 1] + "')");
        if (actions.Length > 0)
            queries.Add("CREATE TABLE `InstallExecuteSequence` (`Action` CHAR(72) NOT NULL, `Condition` CHAR(255), `Sequence` INT PRIMARY KEY `Action`)");
        for (int i = 0; i < actions.Length; i++)
            queries.Add("INSERT INTO `InstallExecuteSequence` (`Action`, `Sequence`) VALUES ('" + actions[i] + "', " + (1000 - i) + ")");
        return Msi(name, queries.ToArray());
    }

    public string Package(string name, params string[] properties)
    {
        return Package(name, properties, new string[0]);
    }

    /// <summary>
    /// Sets a package's summary information: its template and revision number.
    /// </summary>
    public void Summary(string path, string template, string revision)
    {
        Msibuild("\"" + path + "\" -s Patch Tests \"" + template + "\" \"" + revision + "\"");
    }

    public void Dispose()
    {
        Directory.Delete(Path, true);
    }
}
