using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the ad modules' log lines and writes each to the console.
/// </summary>
public class LogManager
{
    public static LogManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new LogManager();
            }
            return instance;
        }
    }
    private static LogManager instance = null;

    public List<string> listLog = new List<string>();

    public void AddLog(string _line)
    {
        listLog.Add(_line);
        Debug.Log(_line);
    }
}
