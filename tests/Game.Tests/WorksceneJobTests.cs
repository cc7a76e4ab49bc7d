// The developer's error log (ExceptionLogging on the work scene's bench), called directly.
using System.IO;
using UnityEngine;
using Xunit;

public class WorksceneJobTests
{
    [Fact]
    public void ErrorsLoggedWhileEnabledLandInTheLogFile()
    {
        Rig.Fresh();
        string file = Path.GetTempFileName();
        GameObject bench = new GameObject("Bench");
        // Points _saveFile at a temp file the test reads back afterwards.
        Host.SetField(bench.AddComponent<ExceptionLogging>(), "_saveFile", file);
        // An ordinary Log, unlike LogError, is expected to stay out of the file.
        Debug.Log("all fine");
        Debug.LogError("the bench broke");
        // Once the bench is inactive, later errors must not be written.
        bench.SetActive(false);
        Debug.LogError("after the bench closed");
        string log = File.ReadAllText(file);
        Assert.Contains("Error\nthe bench broke", log.Replace("\r", ""));
        Assert.DoesNotContain("fine", log);
        Assert.DoesNotContain("closed", log);
    }
}
