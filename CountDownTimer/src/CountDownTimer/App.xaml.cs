#region

using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using InstantKeyLibrary;
using Utilities.Windows;

#endregion

namespace CountDownTimer
{
  /// <summary>
  ///   Interaction logic for App.xaml
  /// </summary>
  public partial class App
  {
    #region Constructors and Destructors

    static App()
    {
      g_config = new InstantKeyLibrary.IniFile(
                                               InstantKeyLibrary.Common
                                                                .m_config);
      l_str_lanID = "";
      Multi_lang  = new cls_Multi_lang();
      g_DPIX      = GlobalFunctionSet.GetDpiSetting()
                                     .Width;
      g_DPIY       = GlobalFunctionSet.GetDpiSetting().Height;
      g_szStart    = "";
      g_szPause    = "";
      g_szQuit     = "";
      g_szClose    = "";
      g_szMinimize = "";
      g_szAfter    = "";
      g_szCountDown = "";
      g_szShutdown  = "";
      g_szHibernate = "";
      g_szSleep     = "";
      g_szHour      = "";
      g_szMinute    = "";

      // If the keys are missing, the countdown defaults to 2 hours 0 minutes.
      g_int_Hour         = g_config.GetInt32("MODE6", "HOUR", 2);
      g_int_Min          = g_config.GetInt32("MODE6", "MIN", 0);
      g_str_PowerStatus = g_config.GetString(
        "MODE6", "STATUS", "Shut Down");
      // A named semaphore keyed on the assembly name lets processes detect each other.
      // s_createdNew is true only in the process that created it. The static field keeps the
      // handle, and so the name, alive for the life of the process.
      s_singleInstanceWatcher = new Semaphore(
        0,
        1,
        Assembly.GetExecutingAssembly()
                .GetName()
                .Name,
        out s_createdNew);

      //==== 	Check Display Resolution ======

      var x         = 0.0;
      var y         = 0.0;
      if (File.Exists(
          AppDomain.CurrentDomain.BaseDirectory + @"Resolution.txt"))
      {
        var alltext = File.ReadAllLines(
            AppDomain.CurrentDomain.BaseDirectory + @"Resolution.txt");
        // Only the first two lines are read, as width then height. A missing line or a non-numeric
        // line throws here, inside the static constructor.
        x = Double.Parse(alltext[0]);
        y = Double.Parse(alltext[1]);
      }
      else
      {
        x = (SystemParameters.PrimaryScreenWidth / g_DPIX);
        y = (SystemParameters.PrimaryScreenHeight / g_DPIY);
      }

      // The 4K test comes first so that a 4K screen gets the factor 2 and not 1.5. Both dimensions
      // must reach the threshold; for example, 3840x1600 falls through to the 1620p test and fails
      // that too.
      if ((x >= 3840) && (y >= 2160))
      {
        //=== Retina 4K ===
        g_DPIX *= 2;
        g_DPIY *= 2;
      }
      else if ((x >= 2880) && (y >= 1620))
      {
        //=== Retina 1620p ===
        g_DPIX *= 1.5;
        g_DPIY *= 1.5;
      }

      //===================================================

      if (s_createdNew) //First Run
      {
        // "-1" marks that no language has been saved, so the UI language of the system is used
        // instead.
        var l_ini_check = g_config.GetString("DEFAULT", "LANGID", "-1");
        if (l_ini_check == "-1")
        {
          // Formats the LANGID as eight hex digits and keeps the last four, which are its low 16
          // bits. Example: 0x0411 becomes "00000411", then "0411".
          l_str_lanID =
            GetUserDefaultUILanguage()
              .ToString("x8")
              .Substring(4, 4);
        }
        else
        {
          l_str_lanID = l_ini_check;
        }

        Multi_lang.get_all_lan(l_str_lanID);
        g_isRightToLeft = Multi_lang.isRightToLeft;
        LoadLang();
      }
      else
      {
        var current = Process.GetCurrentProcess();
        foreach
          (var process in
           Process.GetProcessesByName(current.ProcessName))
        {
          // Skips this process and restores only the first other copy found.
          if (process.Id != current.Id)
          {
            // Activate the window
            NativeMethods.SetForegroundWindow(process.MainWindowHandle);
            NativeMethods.ShowWindow(
                process.MainWindowHandle, WindowShowStyle.Restore);
            break;
          }
        }

        // A later copy ends here with code -2, inside the static constructor, so
        // Application_Startup never runs and no window is shown.
        Environment.Exit(-2);
      }
    }

    #endregion

    #region Public Properties

    /// <summary>
    ///   Say hello to Ini-File
    /// </summary>
    public static IniFile g_config;

    /// <summary>
    ///   Current Language ID
    /// </summary>
    public static string l_str_lanID;

    /// <summary>
    ///   Support Multi-Language
    /// </summary>
    public static cls_Multi_lang Multi_lang;

    /// <summary>
    ///   determined resource is read from right to left
    /// </summary>
    public static bool g_isRightToLeft;

    /// <summary>
    ///   Density independent pixel should divide for high-resolution screen(Support
    ///   4K or above)
    /// </summary>
    public static double g_DPIX;

    public static double g_DPIY;

    /// <summary>
    ///   Sentences Control
    /// </summary>
    public static string g_szStart;

    public static string g_szPause;

    public static string g_szQuit;

    public static string g_szClose;

    public static string g_szMinimize;

    public static string g_szAfter;

    public static string g_szCountDown;

    public static string g_szShutdown;

    public static string g_szHibernate;

    public static string g_szSleep;

    public static string g_szHour;

    public static string g_szMinute;

    /// <summary>
    ///   Custom Time Span : Hour
    /// </summary>
    public static int g_int_Hour;

    /// <summary>
    ///   Custom Time Span : Minute
    /// </summary>
    public static int g_int_Min;

    /// <summary>
    ///   Default Power Status
    /// </summary>
    public static string g_str_PowerStatus;

    public static readonly Semaphore s_singleInstanceWatcher;
    public static readonly bool      s_createdNew;

    #endregion

    #region Methods

    [System.Runtime.InteropServices.DllImport(
      "kernel32.dll", EntryPoint = "GetUserDefaultUILanguage")]
    public static extern int GetUserDefaultUILanguage();

    /// <summary>
    ///   Refresh all sentences while switch language
    /// </summary>
    public static void LoadLang()
    {
      //Give value to Global varibles whlie run the application
      g_szClose        = Multi_lang.Fun_n_CLOSE;
      g_szMinimize     = Multi_lang.Fun_n_MINIMIZE;
      g_szAfter        = Multi_lang.Fun_n_AFTER;
      g_szHour         = Multi_lang.Fun_n_HOUR;
      g_szMinute       = Multi_lang.Fun_n_MINUTE;
      g_szCountDown    = Multi_lang.Cat_n_CDT;
      g_szShutdown     = Multi_lang.Fun_n_SHUTDOWN;
      g_szSleep        = Multi_lang.Fun_n_SLEEP;
      g_szHibernate    = Multi_lang.Fun_n_HIBERNATE;
      g_szStart = Multi_lang.Fun_n_START;
      g_szPause = Multi_lang.Fun_n_PAUSE;
      g_szQuit  = Multi_lang.Fun_n_QUIT;

      // The config stores the English key, and this maps it to the localized text. It must run
      // after get_all_lan has filled Multi_lang. After the first mapping, g_str_PowerStatus holds
      // localized text, so later calls match only where that text equals an English key.
      if (g_str_PowerStatus == "Shut Down")
        g_str_PowerStatus = g_szShutdown;
      else if (g_str_PowerStatus == "Hibernate")
        g_str_PowerStatus = g_szHibernate;
      else if (g_str_PowerStatus == "Sleep")
        g_str_PowerStatus = g_szSleep;
    }

    private void Application_Startup(object sender, StartupEventArgs e)
    {
      var splashScreen = new SplashView.Startup.SplashScreen();
      splashScreen.Show();

      // The one-second sleep runs on a pool thread, which keeps the splash screen visible without
      // blocking the UI thread.
      var worker = new Task(
        () => { Thread.Sleep(1000); });

      // The continuation runs on the UI synchronization context because MainWindow must be created
      // on the dispatcher thread. FromCurrentSynchronizationContext has to be called here, on that
      // thread.
      worker.ContinueWith(
        t =>
        {
          var mw = new MainWindow();
          // The handler is attached before Show so that the Loaded event cannot be missed. The
          // splash screen closes only once the main window has loaded.
          mw.Loaded +=
            (l_sender, args) => { splashScreen.Close(); }; // Handle main window fully jit loaded and close splash screen

          MainWindow = mw;
          mw.Show();
        },
        TaskScheduler.FromCurrentSynchronizationContext());

      worker.Start();
    }

    #endregion

    /// <summary>
    ///   Enables running a singleton application.
    /// </summary>
    private static class NativeMethods
    {
      [DllImport("user32.dll")]
      internal static extern bool SetForegroundWindow(IntPtr hWnd);

      [DllImport("user32.dll")]
      internal static extern bool ShowWindow(
        IntPtr hWnd, WindowShowStyle nCmdShow);
    }

    /// <summary>
    ///   Reduced Version of the ShowWindowCommands enumeration.
    ///   <para>
    ///     Enables choosing how a window should be shown when starting a
    ///     process
    ///     (such as normal, minimized, or maximized).
    ///   </para>
    /// </summary>
    internal enum WindowShowStyle : uint
    {
      /// <summary>Hides the window.</summary>
      Hide = 0,

      /// <summary>Shows a window in its most recent size and position.</summary>
      ShowNormal = 1,

      /// <summary>Shows the window minimized.</summary>
      ShowMinimized = 2,

      /// <summary>Shows the window maximized.</summary>
      ShowMaximized = 3,

      /// <summary>Same as SW_SHOWMAXIMIZED.</summary>
      Maximize = 3,

      /// <summary>Shows the window without activating it.</summary>
      ShowNormalNoActivate = 4,

      /// <summary>Shows the window.</summary>
      Show = 5,

      /// <summary>Minimizes the specified window and activates the next top-level window.</summary>
      Minimize = 6,

      /// <summary>Minimizes the window without activating it.</summary>
      ShowMinNoActivate = 7,

      /// <summary>Shows the window without activating it.</summary>
      ShowNoActivate = 8,

      /// <summary>Activates and displays the window. If the window is minimized, restores it.</summary>
      Restore = 9,

      /// <summary>Shows the window in its default state.</summary>
      ShowDefault = 10,

      /// <summary>
      ///   Minimizes a window, even if the thread that owns the window is not
      ///   responding.
      /// </summary>
      ForceMinimized = 11,
    }
  }
}
