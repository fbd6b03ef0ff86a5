/*
 * Publishes a single instance through a static field and mirrors Unity's error, assert and
 * exception messages, with stack traces, to the console and to a timestamped text file in the
 * user's Documents folder. Awake sets the static instance and calls Init, which opens the file and
 * subscribes to Unity's log and quit events. Release closes the writer, and OnDestroy unsubscribes
 * first.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class fileLog : MonoBehaviour
{
    private bool isOutputLog = true;
    private bool isLoging = true;
    private bool isLogStack = true;
    private System.IO.StreamWriter m_LogTextFile;

    public static fileLog debug;
    /// <summary>
    /// Returns whichever instance ran Awake last, or null before any has.
    /// </summary>
    public static fileLog Get { get { return debug; } }

    /// <summary>
    /// Log and LogError both check this first and return at once when it is false.
    /// </summary>
    private bool isLog
    {
        get
        {
            return false;
        }
    }

    private void Awake()
    {
        debug = this;
        Init();
    }

    public void Init()
    {
        if (isOutputLog)
        {
            OpenFile();
        }

        Application.logMessageReceived += Application_logMessageReceived;
        Application.quitting += Release;
    }

    private void OnDestroy()
    {
        Application.logMessageReceived -= Application_logMessageReceived;
        Application.quitting -= Release;
        // Release nulls the writer, so calling it again after quitting already ran it does
        // nothing.
        Release();
    }

    private void Application_logMessageReceived(string condition, string stackTrace, LogType type)
    {
        switch (type)
        {
            case LogType.Exception:
            case LogType.Error:
            case LogType.Assert:
                LogError("condition : " + condition + "\nStackTrace : " + stackTrace, type);
                break;
            // Warnings and plain log messages are ignored here.
            default:
                break;
        }
    }

    /// <summary>
    /// 로그 파일을 생성하고 연다.
    /// </summary>
    private void OpenFile()
    {
        if (!isOutputLog) return;

        // The time part uses spaces instead of colons because Windows does not allow colons in
        // file names.
        string fileName = "Log_" + DateTime.Now.ToString("yyyy-MM-dd_HH mm ss") + ".txt";
        string dirName = @"\MatGodata";
        string path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + dirName;
        string file = path + @"\" + fileName;

        if (!Directory.Exists(path))
        {
            Directory.CreateDirectory(path);
        }
        if (File.Exists(file) == false)
        {
            File.Create(file).Dispose();
        }

        try
        {
            // File.OpenWrite does not truncate an existing file; it writes from the start.
            m_LogTextFile = new StreamWriter(File.OpenWrite(file));
        }
        catch (IOException ex)
        {
            ex.ToString();
            m_LogTextFile = null;
            m_LogTextFile = new StreamWriter(File.OpenWrite(file));
        }
    }

    /// <summary>
    /// 로그 파일에 시간과 함께 쓴다.
    /// </summary>
    private void OutputLog(string logData)
    {
        if (!isOutputLog) return;

        // For example, "LOG : ready" is written as "14:05:09 LOG : ready".
        string logLine = DateTime.Now.ToString("HH:mm:ss") + " " + logData;

        if (m_LogTextFile != null)
        {
            // AutoFlush is not set, so lines may stay buffered until Release closes the writer.
            m_LogTextFile.WriteLine(logLine);
        }
    }

    public void Log(string LogData)
    {
        if (!isLog)
        {
            return;
        }
        if (isOutputLog)
        {
            OutputLog("LOG : " + LogData);
        }

        if (isLogStack)
        {
            string stackTrace = StackTraceUtility.ExtractStackTrace();
            Debug.Log(string.Format("Stack : {0} \n Log : {1}", stackTrace, LogData));
        }
        else
        {
            Debug.Log(LogData);
        }
    }

    public void Log(object LogData)
    {
        if (!isLog)
        {
            return;
        }

        if (isLogStack)
        {
            string stackTrace = StackTraceUtility.ExtractStackTrace();
            Debug.Log(string.Format("Stack : {0} \n Log : {1}", stackTrace, LogData));
        }
        else
        {
            Debug.Log(LogData);
        }
    }

    public void LogError(string LogData, LogType type)
    {
        if (!isLog)
        {
            return;
        }
        if (isLogStack)
        {
            string stackTrace = StackTraceUtility.ExtractStackTrace();
            Debug.LogError(string.Format("Stack : {0} \n Log : {1}", stackTrace, LogData));
            Get.Log(string.Format("Stack : {0} \n Log : {1}", stackTrace, LogData));
        }
    }
    public void Release()
    {
        if (m_LogTextFile != null)
        {
            // Close flushes any buffered lines to the file.
            m_LogTextFile.Close();
            m_LogTextFile.Dispose();
            m_LogTextFile = null;
        }
    }
}
