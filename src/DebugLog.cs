/*
 * Appends timestamped lines to log files by path, emptying an existing file the first time it is
 * written during a run so it holds only this run's output. A static list records every path
 * already opened, so later calls only append.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Profiling;

public class DebugLog : MonoBehaviour
{
    static private List<string> _currentlyOpenFiles;

    [CodeProfiler.Profile]
    static public void To(string _filename, string _msg)
    {
        if (_currentlyOpenFiles == null)
        {
            _currentlyOpenFiles = new List<string>();
        }

        if (!File.Exists(_filename))
        {
            using (var outFile = File.CreateText(_filename))
            {
                // "using" closes the file outFile variable when finishes statements
            }
            _currentlyOpenFiles.Add(_filename);
        }
        else
        {
            if (!_currentlyOpenFiles.Contains(_filename))
            {
                File.WriteAllText(_filename, string.Empty);
                _currentlyOpenFiles.Add(_filename);
            }
        }

        _msg += "\n";
        // The date follows the time, with no separator before the message, and each call reopens
        // the file to append.
        File.AppendAllText(_filename, DateTime.Now.ToString("HH:mm:ss:ffff") + " / " + DateTime.Now.ToString("dd/MM/yyyy") + _msg);



    }
}
