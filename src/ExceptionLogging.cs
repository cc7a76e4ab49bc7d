/*
 * While enabled, takes over the engine's log callback and appends every Error or Exception message
 * to a text file, with a timestamp and its stack trace; other log types are ignored.
 */
using UnityEngine;
using System.IO;
using System;

public class ExceptionLogging : MonoBehaviour
{
    private StringWriter _logWriter;
    [SerializeField]
    private string _saveFile = "Log.txt";

    void OnEnable()
    {
        Application.RegisterLogCallback(ExceptionWriter);
    }

    void OnDisable()
    {
        Application.RegisterLogCallback(null);
    }

    void ExceptionWriter(string logString, string stackTrace, LogType type)
    {
        switch (type)
        {
            case LogType.Exception:
                WriteToFile(logString, stackTrace, type);
                break;
            case LogType.Error:
                WriteToFile(logString, stackTrace, type);
                break;
        }
    }

    private void WriteToFile(string logString, string stackTrace, LogType type)
    {
        // The file is opened in append mode for each message, so earlier entries are kept. The
        // path is relative, so it resolves against the process's working directory.
        using (StreamWriter sw = new StreamWriter(new FileStream(_saveFile, FileMode.Append)))
        {
            sw.WriteLine(string.Empty);
            sw.WriteLine(DateTime.Now + " - " + type);
            sw.WriteLine(logString);
            sw.WriteLine(stackTrace);
        }
    }
}
