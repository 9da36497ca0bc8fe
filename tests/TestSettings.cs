using System;
using System.IO;
using NUnit.Framework;

/// <summary>
/// Keeps the program's per-user settings files of a test run in a folder of their own, so that
/// neither the user's settings nor an earlier run change what a test sees.
/// </summary>
[SetUpFixture]
public class TestSettings
{
    [OneTimeSetUp]
    public void IsolateUserSettings()
    {
        string dir = Path.Combine(Path.GetTempPath(), "MCXShape.Tests.config");
        if (Directory.Exists(dir)) Directory.Delete(dir, true);
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", dir);
    }
}
