namespace MELSALIO.Explorer.Classes
{
  using System.IO;
  using System.Windows.Forms;

  /// <summary>
  /// Shared constants and paths: captions for list entries, tool window names, and folders under
  /// the user's temp directory.
  /// </summary>
  public class Common
  {
    #region Constants

    /// <summary>
    /// To go to parent folder item title
    /// </summary>
    public const string c_strParentFolder = "..";

    /// <summary>
    /// Short Title for a File Item
    /// </summary>
    public const string c_strShortTitleFile = "<FILE>";

    /// <summary>
    /// Short Title for a Folder Item
    /// </summary>
    public const string c_strShortTitleFolder = "<DIR>";

    /// <summary>
    /// Short Title for a drive Item
    /// </summary>
    public const string c_strShortTitleDrive = "<DISK>";

    /// <summary>
    /// Short Title for a Network computer Item
    /// </summary>
    public const string c_strShortTitleNetwork = "<NET-PC>";

    /// <summary>
    /// Window File Manager name string
    /// </summary>
    public const string c_strWindowFileManager = "FileManager";

    /// <summary>
    /// Window File Explorer name string
    /// </summary>
    public const string c_strWindowFileExplorer = "FileExplorer";

    /// <summary>
    /// Window File Finder/Search name string
    /// </summary>
    public const string c_strWindowFileSearch = "FileSearch";

    /// <summary>
    /// Window File Tasks name string
    /// </summary>
    public const string c_strWindowFileTasks = "FileTasks";

    /// <summary>
    /// Window Size Scanner name string
    /// </summary>
    public const string c_strWindowSizeScanner = "SizeScanner";

    /// <summary>
    /// Window Temporary Panel name string
    /// </summary>
    public const string c_strWindowTemporaryPanel = "TemporaryPanel";

    /// <summary>
    /// Window Command Prompt name string
    /// </summary>
    public const string c_strWindowCommandPrompt = "CommandPrompt";

    /// <summary>
    /// Window Ftp Client name string
    /// </summary>
    public const string c_strWindowFtpClient = "FtpClient";

    /// <summary>
    /// Window File Compare name string
    /// </summary>
    public const string c_strWindowFileCompare = "FileCompare";

    #endregion

    #region Public properties

    /// <summary>
    /// Temporary path of the application
    /// </summary>
    public static string TemporaryPathApp
    {
      // Path.GetTempPath ends with a separator, so plain concatenation gives e.g.
      // ...\Temp\MELSALIO-Explorer. The result has no trailing separator. This only builds the
      // path and creates no folder.
      get { return Path.GetTempPath() + "MELSALIO-Explorer"; }
    }

    /// <summary>
    /// Temporary path to store unpacked archives
    /// </summary>
    public static string TemporaryPathArchives
    {
      // Sub-paths start with a backslash because TemporaryPathApp ends without one. Every
      // temporary folder lives under that one root, so removing it removes them all.
      get { return TemporaryPathApp + @"\Archives"; }
    }

    /// <summary>
    /// Temporary path to store mime-type files
    /// </summary>
    public static string TemporaryPathMime
    {
      get { return TemporaryPathApp + @"\Mime"; }
    }

    /// <summary>
    /// Temporary path to store Help tips files
    /// </summary>
    public static string TemporaryPathHelpTips
    {
      get { return TemporaryPathApp + @"\Help\Tips"; }
    }

    /// <summary>
    /// Temporary path to store unpacked image files
    /// </summary>
    public static string TemporaryPathViewImages
    {
      // The View folder is shared by the image, FLV, RAR and STDU caches below.
      get { return TemporaryPathApp + @"\View\Images"; }
    }

    /// <summary>
    /// Temporary path to store unpacked FLV files
    /// </summary>
    public static string TemporaryPathViewFLV
    {
      get { return TemporaryPathApp + @"\View\FLV"; }
    }

    /// <summary>
    /// Temporary path to store unpacked RAR files
    /// </summary>
    public static string TemporaryPathViewRAR
    {
      get { return TemporaryPathApp + @"\View\RAR"; }
    }

    /// <summary>
    /// Temporary path to store unpacked STDU files
    /// </summary>
    public static string TemporaryPathViewSTDU
    {
      get { return TemporaryPathApp + @"\View\STDU"; }
    }

    /// <summary>
    /// Temporary path to store unpacked plugins
    /// </summary>
    public static string TemporaryPathBrowserPlugins
    {
      get { return TemporaryPathApp + @"\File Explorer\Plugins"; }
    }

    /// <summary>
    /// Application path
    /// </summary>
    public static string  ApplicationPath
    {
      // Folder of the executable that started the application.
      get { return Application.StartupPath; }
    }    

    #endregion
  }
}
