using System;
using System.Diagnostics;
using System.Collections;
using System.Threading;
using System.IO;

namespace MELSALIO.IO.File
{
  /// <summary>
  /// Class for launching files asynchronically.
  /// </summary>
  public class ProcessLauncher
  {
    /// <summary>
    /// Stub for thread launching.
    /// </summary>
    /// <param name="oParam"></param>
    static private void ThreadLaunch(object oParam)
    {
      try
      {
        // Anything other than an ArrayList is ignored silently, since the thread has no caller to
        // report to.
        if (oParam == null || oParam.GetType() != typeof(ArrayList)) return;
        
        ArrayList oList = oParam as ArrayList;
        if (oList == null || oList.Count < 1) return;

        string strPath = "";
        string strParams = "";

        if (oList.Count > 0)
        {
          // A null first element would throw here and be swallowed by the catch, so a null path
          // launches nothing.
          if (oList[0].GetType() != typeof(string)) return; 
          strPath = oList[0] as string;
          if (strPath == null) strPath = ""; 
        }
        
        if (oList.Count > 1)
        {
          if (oList[1].GetType() != typeof(string)) return;
          strParams = oList[1] as string;
          if (strParams == null) strParams = "";
        }

        if (strPath.Length < 1) return;

        string strCommand = strPath;
        string strDir = Path.GetDirectoryName(strPath);

        // With no separate arguments, anything after the file name in strPath is split off as
        // arguments.
        if (strParams.Length < 1)
        {
          // Если в пути указаны параметры, то выделяем их особо.
          // A path that is no file ends its name at the first space: "C:\x\a.exe -f" gives
          // "C:\x\a.exe" and " -f". A bare name keeps no directory in front.
          string strName = Path.GetFileName(strPath);
          if (!System.IO.File.Exists(strPath) && strName.IndexOf(' ') > 0)
            strName = strName.Substring(0, strName.IndexOf(' '));
          strCommand = Path.Combine(strDir, strName); 
          
          // Only when the rebuilt command is shorter than the original path is the tail taken as
          // parameters.
          if (strCommand.Length < strPath.Length)
            strParams = strPath.Substring(strCommand.Length);
        }

        // Start new process
        Process oProc = new Process();
        // Shell execution lets documents and URLs open in their associated program, not just
        // executables.
        oProc.StartInfo.UseShellExecute = true;
        oProc.StartInfo.FileName = strCommand;
        oProc.StartInfo.WorkingDirectory = strDir;
        oProc.StartInfo.Arguments = strParams;
        oProc.Start();
      }
      catch
      {
      }
    }

    /// <summary>
    /// Stub for thread launching.
    /// </summary>
    /// <param name="strProcess"></param>
    static public void Launch(string strProcess)
    {
      // Starting on a new thread keeps a slow or blocking launch off the UI thread; failures are
      // swallowed and never reported.
      Thread oThread = new Thread(new ParameterizedThreadStart(ThreadLaunch));
      
      ArrayList oList = new ArrayList();
      oList.Add(strProcess);

      oThread.Start(oList);
    }

    
    /// <summary>
    /// Stub for thread launching.
    /// </summary>
    /// <param name="strProcess"></param>
    /// <param name="strArgument"></param>
    static public void Launch(string strProcess, string strArgument)
    {
      Thread oThread = new Thread(new ParameterizedThreadStart(ThreadLaunch));

      ArrayList oList = new ArrayList();
      oList.Add(strProcess);
      oList.Add(strArgument);

      oThread.Start(oList);
    }
    
    /// <summary>
    /// The codec tool, CodecInstaller.exe in the program's folder; empty when it is not there.
    /// </summary>
    static public string FindToolPath()
    {
      string strPath = Path.Combine(System.Windows.Forms.Application.StartupPath, "CodecInstaller.exe");
      return System.IO.File.Exists(strPath) ? strPath : "";
    }

    /// <summary>
    /// Starts a tool at once and gives back its process. A point other than Point.Empty is added
    /// to the arguments as -cx:X -cy:Y, the screen point the tool centres its window on.
    /// </summary>
    static public Process Launch(string strProcess, string strArguments, System.Drawing.Point oCenter, bool bShellExecute)
    {
      string strParams = strArguments;
      if (!oCenter.IsEmpty)
        strParams += " -cx:" + oCenter.X + " -cy:" + oCenter.Y;

      Process oProc = new Process();
      oProc.StartInfo.UseShellExecute = bShellExecute;
      oProc.StartInfo.FileName = strProcess;
      oProc.StartInfo.WorkingDirectory = Path.GetDirectoryName(strProcess);
      oProc.StartInfo.Arguments = strParams.Trim();
      oProc.Start();
      return oProc;
    }
  }
}
