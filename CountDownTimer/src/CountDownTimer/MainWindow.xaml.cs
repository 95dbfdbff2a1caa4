/*
 * Shows a countdown of hours, minutes and seconds drawn from digit images. When it reaches zero,
 * it calls NativeMethods to shut down, hibernate or sleep, according to the text on
 * m_CountDownBtn, and then closes the window. m_bIsStart holds one of two states. In the running
 * state a one-second DispatcherTimer drives OnCountDown and a 30-second Forms timer keeps
 * resetting the system idle timer; in the paused state PauseState reveals arrow buttons and a type
 * drop-down for editing the time. ChangeState switches between the two and is reached from the
 * start/pause button, the Return key, the constructor when the preset is 0:00, and a registered
 * window message caught by WindowProc. The arrow buttons step a value once on press and then start
 * a repeat timer whose period shrinks on each tick until release or mouse leave resets it, and all
 * handlers share the three counter fields, m_TimerInterval and m_bIsHit.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Utilities.Media2D;
using Utilities.Windows;
using InstantKeyLibrary;
using System.Runtime.InteropServices;
using System.Windows.Interop;
using System.Threading;

namespace CountDownTimer
{
    /// <summary>
    /// MainWindow.xaml 的互動邏輯
    /// </summary>

    public partial class MainWindow : Window
    {
        /// 一般設置
        [DllImport("kernel32.dll")]
        static extern uint SetThreadExecutionState(uint esFlags);

        // 定義函數原型
        [DllImport("user32.dll")]
        public static extern int RegisterWindowMessage(string msgName);

        // 常量標誌來指示執行模式
        const uint ES_SYSTEM_REQUIRED = 1; // 阻止系統進入睡眠
        const uint ES_DISPLAY_REQUIRED = 2; // 阻止顯示器關閉
        const uint ES_CONTINUOUS = 0x80000000; // 確保之後的設置持續有效

        //button
        private CButtonObj m_MinBtn, m_StartBtn, m_QuitBtn, m_IncreaseHourBtn, m_DecreaseHoursBtn;                      //button
        /// <summary>
        /// The minute arrow buttons, like the hour arrows above, are hidden until PauseState shows
        /// and positions them, and each arrow is paired with its own repeat DispatcherTimer.
        /// </summary>
        private CButtonObj m_IncreaseMinsBtn, m_DecreaseMinsBtn;

        //object
        private Image m_LeftUpLine, m_LeftDownLine, m_RightUpLine, m_RightDownLine;                                      //object
        /// <summary>
        /// One image per digit of HH:MM:SS. Each holds a file named after the single digit it
        /// shows, such as 7.png, and is reloaded whenever its counter changes.
        /// </summary>
        private Image m_TensHour, m_UnitsHour, m_TensMinute, m_UnitsMinute, m_TensSecond, m_UnitsSecond;
        /// <summary>
        /// The colons between the digit pairs; m_TimeDot2 and the seconds digits are hidden in the
        /// paused state, leaving only HH:MM.
        /// </summary>
        private Image m_TimeDot1, m_TimeDot2;
        private Label m_Title;
        /// <summary>
        /// Captions indexed 0 = shutdown, 1 = hibernate, 2 = sleep. The one matching the chosen
        /// action is shown while running; matching is by text, since the combo lists sleep before
        /// hibernate and its index would not line up.
        /// </summary>
        private TextBlock[] m_After1;                                                                                   //Processing Shuting down, Hibernating, Sleeping
        /// <summary>
        /// m_After2 is the caption shown only while paused, and m_Hour and m_Minute are the unit
        /// labels placed under the digit pairs in edit mode.
        /// </summary>
        private TextBlock m_After2, m_Hour, m_Minute;

        /// <summary>
        /// Remaining time. The arrow handlers edit hours (0–23 by wrap) and minutes (0–59) while
        /// paused, and OnCountDown decrements the time while running; seconds are not edited, so a
        /// pause keeps them.
        /// </summary>
        private int m_CountDownHours, m_CountDownMinutes, m_CountDownSeconds;                                           //variable
        /// <summary>
        /// True while counting down. It starts true, so the first ChangeState call goes to
        /// PauseState.
        /// </summary>
        private bool m_bIsStart;
        /// <summary>
        /// m_CountDownTimer ticks once per second; the four adjust timers fire repeat steps while
        /// an arrow button is held.
        /// </summary>
        private System.Windows.Threading.DispatcherTimer m_CountDownTimer, m_IncreaseHoursTimer, m_IncreaseMinutesTimer;//object-timer
        private System.Windows.Threading.DispatcherTimer m_DecreaseHoursTimer, m_DecreaseMinutesTimer;
        /// <summary>
        /// Repeat period in milliseconds, shared by all four adjust timers: 500 at rest, 30 less
        /// after each repeat tick down to a floor of 20, and back to 500 on any release or mouse
        /// leave.
        /// </summary>
        private int m_TimerInterval;
        //control
        private CButtonExObj m_CountDownBtn;
        /// <summary>
        /// Drop-down of the three power actions; picking one copies its text onto m_CountDownBtn,
        /// and that text decides the action and caption.
        /// </summary>
        private CComboxObj m_CountDownType;
        /// <summary>
        /// Set by HitTestCallback during a hit test and read right after by
        /// CountDownWindow_MouseDown; it carries no meaning between clicks.
        /// </summary>
        private bool m_bIsHit;

        // 使用 System.Windows.Forms.Timer
        private System.Windows.Forms.Timer MyTimerCantSleep;
        /// <summary>
        /// Message id returned by RegisterWindowMessage; WindowProc toggles the state when a
        /// message with this id arrives.
        /// </summary>
        private int m_Msg;

        /// <summary>
        /// Builds every control in code, scales each size and offset by App.g_DPIX / App.g_DPIY,
        /// and adds it to m_Grid or m_ClockGrid. The window starts in the running state with the
        /// countdown timer already enabled.
        /// </summary>
        public MainWindow()
        {
            // 初始化控件。
            InitializeComponent();
            // 設定視窗大小。
            this.Height = 275 * App.g_DPIY;
            this.Width = 440 * App.g_DPIX;
            m_Shadow.Height = 265 * App.g_DPIY;
            m_Shadow.Width = 430 * App.g_DPIX;
            // 初次進來時沒有 hit。
            m_bIsHit = false;
            // 設定一些初值。
            m_bIsStart = true;
            // First repeat delay after an arrow press: the initial step happens on press, and the
            // timer's first tick comes 500 ms later.
            m_TimerInterval = 500;
            // The countdown starts from the hour and minute presets held in App; seconds start at
            // 0.
            m_CountDownHours = App.g_int_Hour;
            m_CountDownMinutes = App.g_int_Min;
            m_CountDownSeconds = 0;

            // LoadImageBrush fills this through its ref parameter, and the result becomes the
            // background fill of the shadow rectangle.
            ImageBrush TempImageBrush = null;
            GlobalFunctionSet.LoadImageBrush(GlobalFunctionSet.RUN_DIR + "\\Images\\s_window_bg.png", ref TempImageBrush);
            m_Shadow.Fill = TempImageBrush;

            // 讀取工作區域的寬、高。
            double workingHeight = System.Windows.SystemParameters.WorkArea.Height;
            double workingWidth = System.Windows.SystemParameters.WorkArea.Width;
            // 設定 window 的位置。
            this.Left = workingWidth - 440 * App.g_DPIX;
            this.Top = workingHeight - 275 * App.g_DPIY;
            // 各種按鈕。
            m_MinBtn = new CButtonObj("", new FontFamily("Segoe UI"), 12 * App.g_DPIX, new SolidColorBrush(Color.FromRgb(255, 255, 255)),
            GlobalFunctionSet.RUN_DIR + "\\Images\\m_window_n.png", GlobalFunctionSet.RUN_DIR + "\\Images\\m_window_o.png",
            GlobalFunctionSet.RUN_DIR + "\\Images\\m_window_p.png", GlobalFunctionSet.RUN_DIR + "\\Images\\m_window_n.png",
            new Size(33 * App.g_DPIX, 33 * App.g_DPIY), "");
            // Minimize button at x = 393, the top-right of the 440-wide window; it has no text,
            // only the three state images.
            m_MinBtn.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            m_MinBtn.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            m_MinBtn.Margin = new System.Windows.Thickness(393 * App.g_DPIX, 7 * App.g_DPIY, 0, 0);
            // Actions hang on MouseLeftButtonUp rather than a Click event, and a matching KeyUp
            // handler makes Return behave like the mouse release.
            m_MinBtn.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(m_MinBtn_MouseLeftButtonUp);
            m_MinBtn.ToolTip = App.g_szMinimize;
            m_MinBtn.KeyUp += new KeyEventHandler(m_MinBtn_KeyUp);

            // The caption starts as the pause text because the window starts running; PauseState
            // and StartState swap it between start and pause.
            m_StartBtn = new CButtonObj(App.g_szPause, new FontFamily("Segoe UI"), 12 * App.g_DPIX, new SolidColorBrush(Color.FromRgb(255, 255, 255)),
            GlobalFunctionSet.RUN_DIR + "\\Images\\btn_n.png", GlobalFunctionSet.RUN_DIR + "\\Images\\btn_o.png", GlobalFunctionSet.RUN_DIR + "\\Images\\btn_p.png",
            GlobalFunctionSet.RUN_DIR + "\\Images\\btn_n.png", new Size(120 * App.g_DPIX, 31 * App.g_DPIY), "");
            m_StartBtn.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            m_StartBtn.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            m_StartBtn.Margin = new System.Windows.Thickness(92 * App.g_DPIX, 232 * App.g_DPIY, 0, 0);
            m_StartBtn.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(m_StartBtn_MouseLeftButtonUp);
            m_StartBtn.KeyUp += new KeyEventHandler(m_StartBtn_KeyUp);

            // Quit closes the window without running any power action.
            m_QuitBtn = new CButtonObj(App.g_szQuit, new FontFamily("Segoe UI"), 12 * App.g_DPIX, new SolidColorBrush(Color.FromRgb(255, 255, 255)),
            GlobalFunctionSet.RUN_DIR + "\\Images\\btn_n.png", GlobalFunctionSet.RUN_DIR + "\\Images\\btn_o.png", GlobalFunctionSet.RUN_DIR + "\\Images\\btn_p.png",
            GlobalFunctionSet.RUN_DIR + "\\Images\\btn_n.png", new Size(120 * App.g_DPIX, 31 * App.g_DPIY), "");
            m_QuitBtn.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            m_QuitBtn.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            m_QuitBtn.Margin = new System.Windows.Thickness(229 * App.g_DPIX, 232 * App.g_DPIY, 0, 0);
            m_QuitBtn.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(m_QuitBtn_MouseLeftButtonUp);
            m_QuitBtn.KeyUp += new KeyEventHandler(m_QuitBtn_KeyUp);

            // Up-arrow for hours. It gets no Margin here; PauseState places all four arrows before
            // they are first shown.
            m_IncreaseHourBtn = new CButtonObj("", new FontFamily("Segoe UI"), 12 * App.g_DPIX, new SolidColorBrush(Color.FromRgb(255, 255, 255)),
            GlobalFunctionSet.RUN_DIR + "\\Images\\arrow_up_n.png", GlobalFunctionSet.RUN_DIR + "\\Images\\arrow_up_o.png",
            GlobalFunctionSet.RUN_DIR + "\\Images\\arrow_up_p.png", GlobalFunctionSet.RUN_DIR + "\\Images\\arrow_up_d.png",
            new Size(84 * App.g_DPIX, 20 * App.g_DPIY), "");
            m_IncreaseHourBtn.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            m_IncreaseHourBtn.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            // Press steps once and starts the repeat timer; release, mouse leave and the Return
            // key-up all stop it and reset the interval.
            m_IncreaseHourBtn.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(m_IncreaseHourBtn_MouseLeftButtonUp);
            m_IncreaseHourBtn.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(m_IncreaseHourBtn_MouseLeftButtonDown);
            m_IncreaseHourBtn.MouseLeave += new System.Windows.Input.MouseEventHandler(m_IncreaseHourBtn_MouseLeave);
            m_IncreaseHourBtn.KeyUp += new KeyEventHandler(m_IncreaseHourBtn_KeyUp);
            m_IncreaseHourBtn.KeyDown += new KeyEventHandler(m_IncreaseHourBtn_KeyDown);

            m_DecreaseHoursBtn = new CButtonObj("", new FontFamily("Segoe UI"), 12 * App.g_DPIX, new SolidColorBrush(Color.FromRgb(255, 255, 255)),
            GlobalFunctionSet.RUN_DIR + "\\Images\\arrow_down_n.png", GlobalFunctionSet.RUN_DIR + "\\Images\\arrow_down_o.png",
            GlobalFunctionSet.RUN_DIR + "\\Images\\arrow_down_p.png", GlobalFunctionSet.RUN_DIR + "\\Images\\arrow_down_d.png",
            new Size(84 * App.g_DPIX, 20 * App.g_DPIY), "");
            m_DecreaseHoursBtn.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            m_DecreaseHoursBtn.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            m_DecreaseHoursBtn.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(m_DecreaseHoursBtn_MouseLeftButtonUp);
            m_DecreaseHoursBtn.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(m_DecreaseHoursBtn_MouseLeftButtonDown);
            m_DecreaseHoursBtn.MouseLeave += new System.Windows.Input.MouseEventHandler(m_DecreaseHoursBtn_MouseLeave);
            m_DecreaseHoursBtn.KeyUp += new KeyEventHandler(m_DecreaseHoursBtn_KeyUp);
            m_DecreaseHoursBtn.KeyDown += new KeyEventHandler(m_DecreaseHoursBtn_KeyDown);

            m_IncreaseMinsBtn = new CButtonObj("", new FontFamily("Segoe UI"), 12 * App.g_DPIX, new SolidColorBrush(Color.FromRgb(255, 255, 255)),
            GlobalFunctionSet.RUN_DIR + "\\Images\\arrow_up_n.png", GlobalFunctionSet.RUN_DIR + "\\Images\\arrow_up_o.png",
            GlobalFunctionSet.RUN_DIR + "\\Images\\arrow_up_p.png", GlobalFunctionSet.RUN_DIR + "\\Images\\arrow_up_d.png",
            new Size(84 * App.g_DPIX, 20 * App.g_DPIY), "");
            m_IncreaseMinsBtn.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            m_IncreaseMinsBtn.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            m_IncreaseMinsBtn.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(m_IncreaseMinsBtn_MouseLeftButtonUp);
            m_IncreaseMinsBtn.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(m_IncreaseMinsBtn_MouseLeftButtonDown);
            m_IncreaseMinsBtn.MouseLeave += new System.Windows.Input.MouseEventHandler(m_IncreaseMinsBtn_MouseLeave);
            m_IncreaseMinsBtn.KeyUp += new KeyEventHandler(m_IncreaseMinsBtn_KeyUp);
            m_IncreaseMinsBtn.KeyDown += new KeyEventHandler(m_IncreaseMinsBtn_KeyDown);

            m_DecreaseMinsBtn = new CButtonObj("", new FontFamily("Segoe UI"), 12 * App.g_DPIX, new SolidColorBrush(Color.FromRgb(255, 255, 255)),
            GlobalFunctionSet.RUN_DIR + "\\Images\\arrow_down_n.png", GlobalFunctionSet.RUN_DIR + "\\Images\\arrow_down_o.png",
            GlobalFunctionSet.RUN_DIR + "\\Images\\arrow_down_p.png", GlobalFunctionSet.RUN_DIR + "\\Images\\arrow_down_d.png",
            new Size(84 * App.g_DPIX, 20 * App.g_DPIY), "");
            m_DecreaseMinsBtn.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            m_DecreaseMinsBtn.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            // This margin is overwritten by PauseState before the button is ever made visible.
            m_DecreaseMinsBtn.Margin = new System.Windows.Thickness(179 * App.g_DPIX, 194 * App.g_DPIY, 0, 0);
            m_DecreaseMinsBtn.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(m_DecreaseMinsBtn_MouseLeftButtonUp);
            m_DecreaseMinsBtn.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(m_DecreaseMinsBtn_MouseLeftButtonDown);
            m_DecreaseMinsBtn.MouseLeave += new System.Windows.Input.MouseEventHandler(m_DecreaseMinsBtn_MouseLeave);
            m_DecreaseMinsBtn.KeyUp += new KeyEventHandler(m_DecreaseMinsBtn_KeyUp);
            m_DecreaseMinsBtn.KeyDown += new KeyEventHandler(m_DecreaseMinsBtn_KeyDown);

            // The arrows only belong to edit mode, so they stay hidden while the window starts out
            // running.
            m_IncreaseHourBtn.Visibility = Visibility.Hidden;
            m_DecreaseHoursBtn.Visibility = Visibility.Hidden;
            m_IncreaseMinsBtn.Visibility = Visibility.Hidden;
            m_DecreaseMinsBtn.Visibility = Visibility.Hidden;
            // 將按鈕加到 Grid 中。
            this.m_ClockGrid.Children.Add(m_IncreaseHourBtn);
            this.m_ClockGrid.Children.Add(m_DecreaseHoursBtn);
            this.m_ClockGrid.Children.Add(m_IncreaseMinsBtn);
            this.m_ClockGrid.Children.Add(m_DecreaseMinsBtn);

            this.m_Grid.Children.Add(m_MinBtn);
            this.m_Grid.Children.Add(m_StartBtn);
            this.m_Grid.Children.Add(m_QuitBtn);
            // 顯示沒有處理文字的部分。
            m_Title = new Label();
            // Named arguments pick the overload that also sets width, height and text alignment
            // for the title label.
            GlobalFunctionSet.SetLabelText(ref m_Title, App.g_szCountDown, new FontFamily("Segoe UI"), 14 * App.g_DPIX, new SolidColorBrush(Color.FromRgb(255, 255, 255)),
                           200 * App.g_DPIX, 50 * App.g_DPIY, V: System.Windows.VerticalAlignment.Top, H: System.Windows.HorizontalAlignment.Left,
                           TV: System.Windows.VerticalAlignment.Top, TH: System.Windows.HorizontalAlignment.Left);
            m_Title.Margin = new Thickness(15 * App.g_DPIX, 10 * App.g_DPIY, 0, 0);

            // The three captions share one position (73, 100 minus height), so visibility alone
            // decides which one appears.
            m_After1 = new TextBlock[3];
            m_After1[0] = new TextBlock();
            GlobalFunctionSet.SetLabelText(ref m_After1[0], App.g_szShutdown + " " + App.g_szAfter, new FontFamily("Segoe UI"), 14 * App.g_DPIX, new SolidColorBrush(Color.FromRgb(255, 255, 255)),
            -1, -1, System.Windows.VerticalAlignment.Top, System.Windows.HorizontalAlignment.Left, System.Windows.TextAlignment.Left);
            m_After1[1] = new TextBlock();
            GlobalFunctionSet.SetLabelText(ref m_After1[1], App.g_szHibernate + " " + App.g_szAfter, new FontFamily("Segoe UI"), 14 * App.g_DPIX, new SolidColorBrush(Color.FromRgb(255, 255, 255)),
            -1, -1, System.Windows.VerticalAlignment.Top, System.Windows.HorizontalAlignment.Left, System.Windows.TextAlignment.Left);
            m_After1[2] = new TextBlock();
            GlobalFunctionSet.SetLabelText(ref m_After1[2], App.g_szSleep + " " + App.g_szAfter, new FontFamily("Segoe UI"), 14 * App.g_DPIX, new SolidColorBrush(Color.FromRgb(255, 255, 255)),
            -1, -1, System.Windows.VerticalAlignment.Top, System.Windows.HorizontalAlignment.Left, System.Windows.TextAlignment.Left);


            // The chosen caption follows App.g_str_PowerStatus, the same string that becomes
            // m_CountDownBtn's initial text, so the caption and the action at zero agree from the
            // start.
            if (App.g_str_PowerStatus.Equals(App.g_szShutdown))
            {
                m_After1[0].Visibility = Visibility.Visible;
                m_After1[1].Visibility = Visibility.Hidden;
                m_After1[2].Visibility = Visibility.Hidden;
            }
            else if (App.g_str_PowerStatus.Equals(App.g_szHibernate))
            {
                m_After1[0].Visibility = Visibility.Hidden;
                m_After1[1].Visibility = Visibility.Visible;
                m_After1[2].Visibility = Visibility.Hidden;
            }
            else if (App.g_str_PowerStatus.Equals(App.g_szSleep))
            {
                m_After1[0].Visibility = Visibility.Hidden;
                m_After1[1].Visibility = Visibility.Hidden;
                m_After1[2].Visibility = Visibility.Visible;
            }

            // Caption for edit mode, hidden while running; its margin is set only in OnLoaded,
            // once its height is known.
            m_After2 = new TextBlock();
            GlobalFunctionSet.SetLabelText(ref m_After2, App.g_szAfter, new FontFamily("Segoe UI"), 14 * App.g_DPIX, new SolidColorBrush(Color.FromRgb(255, 255, 255)),
            -1, -1, System.Windows.VerticalAlignment.Top, System.Windows.HorizontalAlignment.Left, System.Windows.TextAlignment.Left);
            m_After2.Visibility = Visibility.Hidden;

            m_Hour = new TextBlock();
            GlobalFunctionSet.SetLabelText(ref m_Hour, App.g_szHour, new FontFamily("Segoe UI"), 11 * App.g_DPIX, new SolidColorBrush(Color.FromRgb(255, 255, 255)),
            -1, -1, System.Windows.VerticalAlignment.Top, System.Windows.HorizontalAlignment.Left, System.Windows.TextAlignment.Left);
            m_Hour.Visibility = Visibility.Hidden;

            m_Minute = new TextBlock();
            GlobalFunctionSet.SetLabelText(ref m_Minute, App.g_szMinute, new FontFamily("Segoe UI"), 11 * App.g_DPIX, new SolidColorBrush(Color.FromRgb(255, 255, 255)),
            -1, -1, System.Windows.VerticalAlignment.Top, System.Windows.HorizontalAlignment.Left, System.Windows.TextAlignment.Left);
            m_Minute.Visibility = Visibility.Hidden;

            // Each margin aligns the label's right and bottom edge to a point, e.g. right edge at
            // x = 198. ActualWidth and ActualHeight are 0 before a layout pass, so OnLoaded
            // repeats these lines with measured sizes.
            m_Hour.Margin = new Thickness(198 * App.g_DPIX - m_Hour.ActualWidth, 193 * App.g_DPIY - m_Hour.ActualHeight, 0, 0);
            m_Minute.Margin = new Thickness(326 * App.g_DPIX - m_Minute.ActualWidth, 193 * App.g_DPIY - m_Minute.ActualHeight, 0, 0);
            m_After1[0].Margin = new Thickness(73 * App.g_DPIX, 100 * App.g_DPIY - m_After1[0].ActualHeight, 0, 0);
            m_After1[1].Margin = new Thickness(73 * App.g_DPIX, 100 * App.g_DPIY - m_After1[1].ActualHeight, 0, 0);
            m_After1[2].Margin = new Thickness(73 * App.g_DPIX, 100 * App.g_DPIY - m_After1[2].ActualHeight, 0, 0);

            this.m_Grid.Children.Add(m_After1[0]);
            this.m_Grid.Children.Add(m_After1[1]);
            this.m_Grid.Children.Add(m_After1[2]);
            this.m_Grid.Children.Add(m_After2);
            this.m_Grid.Children.Add(m_Title);

            this.m_ClockGrid.Children.Add(m_Hour);
            this.m_ClockGrid.Children.Add(m_Minute);

            // 將 h 符號加上去。
            m_LeftUpLine = new Image();
            // Underline images for the hour (num_line_h) and minute (num_line_n) pairs, at y = 110
            // and 192 around the digits at y = 112. They are shown only in edit mode, and
            // PauseState moves them under the shifted digits.
            GlobalFunctionSet.LoadImage(GlobalFunctionSet.RUN_DIR + "\\Images\\num_line_h.png", ref m_LeftUpLine, System.Windows.VerticalAlignment.Top, System.Windows.HorizontalAlignment.Left, -1, -1);
            m_LeftUpLine.Width = m_LeftUpLine.Width * App.g_DPIX;
            m_LeftUpLine.Height = m_LeftUpLine.Height * App.g_DPIY;
            m_LeftUpLine.Margin = new Thickness(71 * App.g_DPIX, 110 * App.g_DPIY, 0, 0);

            m_LeftDownLine = new Image();
            GlobalFunctionSet.LoadImage(GlobalFunctionSet.RUN_DIR + "\\Images\\num_line_h.png", ref m_LeftDownLine, System.Windows.VerticalAlignment.Top, System.Windows.HorizontalAlignment.Left, -1, -1);
            m_LeftDownLine.Width = m_LeftDownLine.Width * App.g_DPIX;
            m_LeftDownLine.Height = m_LeftDownLine.Height * App.g_DPIY;
            m_LeftDownLine.Margin = new Thickness(71 * App.g_DPIX, 192 * App.g_DPIY, 0, 0);

            m_RightUpLine = new Image();
            GlobalFunctionSet.LoadImage(GlobalFunctionSet.RUN_DIR + "\\Images\\num_line_n.png", ref m_RightUpLine, System.Windows.VerticalAlignment.Top, System.Windows.HorizontalAlignment.Left, -1, -1);
            m_RightUpLine.Width = m_RightUpLine.Width * App.g_DPIX;
            m_RightUpLine.Height = m_RightUpLine.Height * App.g_DPIY;
            m_RightUpLine.Margin = new Thickness(179 * App.g_DPIX, 110 * App.g_DPIY, 0, 0);

            m_RightDownLine = new Image();
            GlobalFunctionSet.LoadImage(GlobalFunctionSet.RUN_DIR + "\\Images\\num_line_n.png", ref m_RightDownLine, System.Windows.VerticalAlignment.Top, System.Windows.HorizontalAlignment.Left, -1, -1);
            m_RightDownLine.Width = m_RightDownLine.Width * App.g_DPIX;
            m_RightDownLine.Height = m_RightDownLine.Height * App.g_DPIY;
            m_RightDownLine.Margin = new Thickness(179 * App.g_DPIX, 192 * App.g_DPIY, 0, 0);

            m_LeftUpLine.Visibility = Visibility.Hidden;
            m_LeftDownLine.Visibility = Visibility.Hidden;
            m_RightUpLine.Visibility = Visibility.Hidden;
            m_RightDownLine.Visibility = Visibility.Hidden;


            // 顯示小時的十位數。
            m_TensHour = new Image();
            // Tens digit = (h − h % 10) / 10. For example, h = 17 gives (17 − 7) / 10 = 1, loading
            // 1.png; the same expression is used for minutes and seconds everywhere below.
            GlobalFunctionSet.LoadImage(GlobalFunctionSet.RUN_DIR + "\\Images\\" + ((m_CountDownHours - m_CountDownHours % 10) / 10).ToString() + ".png", ref m_TensHour, System.Windows.VerticalAlignment.Top, System.Windows.HorizontalAlignment.Left, -1, -1);
            m_TensHour.Width = m_TensHour.Width * App.g_DPIX;
            m_TensHour.Height = m_TensHour.Height * App.g_DPIY;
            m_TensHour.Margin = new Thickness(71 * App.g_DPIX, 112 * App.g_DPIY, 0, 0);
            // 顯示小時的個位數。
            m_UnitsHour = new Image();
            // Units digit = h % 10, so 17 loads 7.png.
            GlobalFunctionSet.LoadImage(GlobalFunctionSet.RUN_DIR + "\\Images\\" + (m_CountDownHours % 10).ToString() + ".png", ref m_UnitsHour, System.Windows.VerticalAlignment.Top, System.Windows.HorizontalAlignment.Left, -1, -1);
            m_UnitsHour.Width = m_UnitsHour.Width * App.g_DPIX;
            m_UnitsHour.Height = m_UnitsHour.Height * App.g_DPIY;
            m_UnitsHour.Margin = new Thickness(113 * App.g_DPIX, 112 * App.g_DPIY, 0, 0);
            // 顯示分鐘的十位數。
            m_TensMinute = new Image();
            GlobalFunctionSet.LoadImage(GlobalFunctionSet.RUN_DIR + "\\Images\\" + ((m_CountDownMinutes - m_CountDownMinutes % 10) / 10).ToString() + ".png", ref m_TensMinute, System.Windows.VerticalAlignment.Top, System.Windows.HorizontalAlignment.Left, -1, -1);
            m_TensMinute.Width = m_TensMinute.Width * App.g_DPIX;
            m_TensMinute.Height = m_TensMinute.Height * App.g_DPIY;
            m_TensMinute.Margin = new Thickness(179 * App.g_DPIX, 112 * App.g_DPIY, 0, 0);
            // 顯示分鐘的個位數。
            m_UnitsMinute = new Image();
            GlobalFunctionSet.LoadImage(GlobalFunctionSet.RUN_DIR + "\\Images\\" + (m_CountDownMinutes % 10).ToString() + ".png", ref m_UnitsMinute, System.Windows.VerticalAlignment.Top, System.Windows.HorizontalAlignment.Left, -1, -1);
            m_UnitsMinute.Width = m_UnitsMinute.Width * App.g_DPIX;
            m_UnitsMinute.Height = m_UnitsMinute.Height * App.g_DPIY;
            m_UnitsMinute.Margin = new Thickness(221 * App.g_DPIX, 112 * App.g_DPIY, 0, 0);
            // 顯示秒的十位數。
            m_TensSecond = new Image();
            // Seconds are 0 at construction, so both second images start as 0.png.
            GlobalFunctionSet.LoadImage(GlobalFunctionSet.RUN_DIR + "\\Images\\" + ((m_CountDownSeconds - m_CountDownSeconds % 10) / 10).ToString() + ".png", ref m_TensSecond, System.Windows.VerticalAlignment.Top, System.Windows.HorizontalAlignment.Left, -1, -1);
            m_TensSecond.Width = m_TensSecond.Width * App.g_DPIX;
            m_TensSecond.Height = m_TensSecond.Height * App.g_DPIY;
            m_TensSecond.Margin = new Thickness(287 * App.g_DPIX, 112 * App.g_DPIY, 0, 0);
            // 顯示秒的個位數。
            m_UnitsSecond = new Image();
            GlobalFunctionSet.LoadImage(GlobalFunctionSet.RUN_DIR + "\\Images\\" + (m_CountDownSeconds % 10).ToString() + ".png", ref m_UnitsSecond, System.Windows.VerticalAlignment.Top, System.Windows.HorizontalAlignment.Left, -1, -1);
            m_UnitsSecond.Width = m_UnitsSecond.Width * App.g_DPIX;
            m_UnitsSecond.Height = m_UnitsSecond.Height * App.g_DPIY;
            m_UnitsSecond.Margin = new Thickness(329 * App.g_DPIX, 112 * App.g_DPIY, 0, 0);

            // 時間分隔的冒號。
            m_TimeDot1 = new Image();
            // Colons at y = 128 sit lower than the digits at y = 112; m_TimeDot1 is the only one
            // PauseState moves.
            GlobalFunctionSet.LoadImage(GlobalFunctionSet.RUN_DIR + "\\Images\\time_dot.png", ref m_TimeDot1, System.Windows.VerticalAlignment.Top, System.Windows.HorizontalAlignment.Left, -1, -1);
            m_TimeDot1.Width = m_TimeDot1.Width * App.g_DPIX;
            m_TimeDot1.Height = m_TimeDot1.Height * App.g_DPIY;
            m_TimeDot1.Margin = new Thickness(158 * App.g_DPIX, 128 * App.g_DPIY, 0, 0);

            m_TimeDot2 = new Image();
            GlobalFunctionSet.LoadImage(GlobalFunctionSet.RUN_DIR + "\\Images\\time_dot.png", ref m_TimeDot2, System.Windows.VerticalAlignment.Top, System.Windows.HorizontalAlignment.Left, -1, -1);
            m_TimeDot2.Width = m_TimeDot2.Width * App.g_DPIX;
            m_TimeDot2.Height = m_TimeDot2.Height * App.g_DPIY;
            m_TimeDot2.Margin = new Thickness(266 * App.g_DPIX, 128 * App.g_DPIY, 0, 0);

            // A Grid draws later children above earlier ones, so the digits and colons paint over
            // the underline images added first.
            this.m_ClockGrid.Children.Add(m_RightUpLine);
            this.m_ClockGrid.Children.Add(m_LeftDownLine);
            this.m_ClockGrid.Children.Add(m_LeftUpLine);
            this.m_ClockGrid.Children.Add(m_RightDownLine);
            this.m_ClockGrid.Children.Add(m_TensHour);
            this.m_ClockGrid.Children.Add(m_UnitsHour);
            this.m_ClockGrid.Children.Add(m_TensMinute);
            this.m_ClockGrid.Children.Add(m_UnitsMinute);
            this.m_ClockGrid.Children.Add(m_TensSecond);
            this.m_ClockGrid.Children.Add(m_UnitsSecond);
            this.m_ClockGrid.Children.Add(m_TimeDot1);
            this.m_ClockGrid.Children.Add(m_TimeDot2);

            // For right-to-left layouts the left and right piece images are swapped, so each end
            // lands on its proper side once OnLoaded flips the window's FlowDirection.
            if (App.g_isRightToLeft)
            {
                m_CountDownBtn = new CButtonExObj(App.g_str_PowerStatus, new FontFamily("Segoe UI"), 14, new SolidColorBrush(Color.FromRgb(255, 255, 255)),
                GlobalFunctionSet.RUN_DIR + "\\Images\\btn_right_n.png", GlobalFunctionSet.RUN_DIR + "\\Images\\btn_right_o.png",
                GlobalFunctionSet.RUN_DIR + "\\Images\\btn_right_p.png", GlobalFunctionSet.RUN_DIR + "\\Images\\btn_right_n.png",
                GlobalFunctionSet.RUN_DIR + "\\Images\\btn_middle_n.png", GlobalFunctionSet.RUN_DIR + "\\Images\\btn_middle_o.png",
                GlobalFunctionSet.RUN_DIR + "\\Images\\btn_middle_p.png", GlobalFunctionSet.RUN_DIR + "\\Images\\btn_middle_n.png",
                GlobalFunctionSet.RUN_DIR + "\\Images\\btn_left_n.png", GlobalFunctionSet.RUN_DIR + "\\Images\\btn_left_o.png",
                GlobalFunctionSet.RUN_DIR + "\\Images\\btn_left_p.png", GlobalFunctionSet.RUN_DIR + "\\Images\\btn_left_n.png",
                new Size(175, 28), GlobalFunctionSet.RUN_DIR + "\\Images\\arrow.png", App.g_DPIX, App.g_DPIY);
            }
            else
            {
                m_CountDownBtn = new CButtonExObj(App.g_str_PowerStatus, new FontFamily("Segoe UI"), 14, new SolidColorBrush(Color.FromRgb(255, 255, 255)),
                GlobalFunctionSet.RUN_DIR + "\\Images\\btn_left_n.png", GlobalFunctionSet.RUN_DIR + "\\Images\\btn_left_o.png",
                GlobalFunctionSet.RUN_DIR + "\\Images\\btn_left_p.png", GlobalFunctionSet.RUN_DIR + "\\Images\\btn_left_n.png",
                GlobalFunctionSet.RUN_DIR + "\\Images\\btn_middle_n.png", GlobalFunctionSet.RUN_DIR + "\\Images\\btn_middle_o.png",
                GlobalFunctionSet.RUN_DIR + "\\Images\\btn_middle_p.png", GlobalFunctionSet.RUN_DIR + "\\Images\\btn_middle_n.png",
                GlobalFunctionSet.RUN_DIR + "\\Images\\btn_right_n.png", GlobalFunctionSet.RUN_DIR + "\\Images\\btn_right_o.png",
                GlobalFunctionSet.RUN_DIR + "\\Images\\btn_right_p.png", GlobalFunctionSet.RUN_DIR + "\\Images\\btn_right_n.png",
                new Size(175, 28), GlobalFunctionSet.RUN_DIR + "\\Images\\arrow.png", App.g_DPIX, App.g_DPIY);
            }

            // Same position as PauseState uses; the drop-down below it sits at (28, 82), just
            // under the button.
            m_CountDownBtn.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            m_CountDownBtn.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            m_CountDownBtn.Margin = new System.Windows.Thickness(25 * App.g_DPIX, 60 * App.g_DPIY, 0, 0);
            // The label and icon sizes are given unscaled; the DPI factors were handed to the
            // CButtonExObj constructor instead.
            m_CountDownBtn.SetLabelSize(new Size(130, 28));
            m_CountDownBtn.SetLabelMargin(new System.Windows.Thickness(10 * App.g_DPIX, 4 * App.g_DPIY, 0, 0),
                                System.Windows.VerticalAlignment.Center, System.Windows.HorizontalAlignment.Center, System.Windows.VerticalAlignment.Center, System.Windows.HorizontalAlignment.Center);
            m_CountDownBtn.SetIconSize(new Size(17, 17));
            // MouseUp opens or closes the drop-down; the window's MouseDown handler first checks
            // whether the click landed on this button.
            m_CountDownBtn.MouseUp += new System.Windows.Input.MouseButtonEventHandler(m_CountDownBtn_MouseUp);
            // The action selector is editable only while paused, so it starts hidden.
            m_CountDownBtn.Visibility = Visibility.Hidden;
            this.m_Grid.Children.Add(m_CountDownBtn);

            // 提供倒数计时关机（休眠，睡眠）的选择。
            m_CountDownType = new CComboxObj(169, 25, App.g_DPIX, App.g_DPIY);
            m_CountDownType.AddItem(App.g_szShutdown);
            m_CountDownType.AddItem(App.g_szSleep);
            m_CountDownType.AddItem(App.g_szHibernate);
            m_CountDownType.Margin = new Thickness(28 * App.g_DPIX, 82 * App.g_DPIY, 0, 0);
            m_CountDownType.Visibility = Visibility.Hidden;
            m_CountDownType.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(m_CountDownType_MouseLeftButtonUp);
            // A window-wide MouseDown closes the open drop-down when the click lands outside both
            // it and m_CountDownBtn.
            this.MouseDown += new System.Windows.Input.MouseButtonEventHandler(CountDownWindow_MouseDown);
            this.m_Grid.Children.Add(m_CountDownType);

            // 倒数计时的时间。
            m_CountDownTimer = new System.Windows.Threading.DispatcherTimer();
            m_CountDownTimer.Tick += new EventHandler(OnCountDown);
            m_CountDownTimer.Interval = new TimeSpan(0, 0, 1);
            m_CountDownTimer.IsEnabled = true;
            // 加小时的时间。
            m_IncreaseHoursTimer = new System.Windows.Threading.DispatcherTimer();
            m_IncreaseHoursTimer.Tick += new EventHandler(OnIncreaseHours);
            m_IncreaseHoursTimer.Interval = new TimeSpan(0, 0, 0, 0, m_TimerInterval);
            m_IncreaseHoursTimer.IsEnabled = false;
            // 加分鍾的时间。
            m_IncreaseMinutesTimer = new System.Windows.Threading.DispatcherTimer();
            m_IncreaseMinutesTimer.Tick += new EventHandler(OnIncreaseMinutes);
            m_IncreaseMinutesTimer.Interval = new TimeSpan(0, 0, 0, 0, m_TimerInterval);
            m_IncreaseMinutesTimer.IsEnabled = false;
            // 减小时的时间。
            m_DecreaseHoursTimer = new System.Windows.Threading.DispatcherTimer();
            m_DecreaseHoursTimer.Tick += new EventHandler(OnDecreaseHours);
            m_DecreaseHoursTimer.Interval = new TimeSpan(0, 0, 0, 0, m_TimerInterval);
            m_DecreaseHoursTimer.IsEnabled = false;
            // 减分鐘的时间。
            m_DecreaseMinutesTimer = new System.Windows.Threading.DispatcherTimer();
            m_DecreaseMinutesTimer.Tick += new EventHandler(OnDecreaseMinutes);
            m_DecreaseMinutesTimer.Interval = new TimeSpan(0, 0, 0, 0, m_TimerInterval);
            m_DecreaseMinutesTimer.IsEnabled = false;
            // 使用 System.Windows.Forms.Timer
            MyTimerCantSleep = new System.Windows.Forms.Timer
            {
                Interval = 30000
            };
            //定义事件
            MyTimerCantSleep.Tick += this.MyTimerCantSleep_Tick;
            // Fires every 30 000 ms while running to keep idle sleep away during the countdown;
            // PauseState stops it and StartState starts it again.
            MyTimerCantSleep.Enabled = true;
            MyTimerCantSleep.Start();
            
            // Registers the toggle message now but attaches the hook later, because the window
            // handle does not exist yet inside the constructor.
            RecieveMessage();

            // A 0:00 preset would make the first OnCountDown tick run the power action at once, so
            // the window opens paused for editing instead.
            if (m_CountDownHours == 0 && m_CountDownMinutes == 0)
                ChangeState();
        }

        /// <summary>
        /// A Windows Forms timer raises Tick through the UI thread's message loop, which the WPF
        /// dispatcher pumps, so this runs on the UI thread.
        /// </summary>
        private void MyTimerCantSleep_Tick(object sender, EventArgs e)
        {
            // Passing ES_SYSTEM_REQUIRED without ES_CONTINUOUS resets the system idle timer once
            // per call, so the 30-second repeat keeps the machine from idling into sleep.
            SetThreadExecutionState(ES_SYSTEM_REQUIRED);
        }

        /// <summary>
        /// Return key-ups replay the mouse handlers. Those handlers ignore sender and e, so null
        /// arguments suffice.
        /// </summary>
        private void m_QuitBtn_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
                m_QuitBtn_MouseLeftButtonUp(null, null);
        }

        private void m_StartBtn_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
                m_StartBtn_MouseLeftButtonUp(null, null);
        }

        private void m_MinBtn_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
                m_MinBtn_MouseLeftButtonUp(null, null);
        }

        /// <summary>
        /// Leaving the button stops the repeat with the same reset as a release, so sliding off a
        /// held arrow ends the auto-step.
        /// </summary>
        private void m_IncreaseHourBtn_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            m_TimerInterval = 500;
            m_IncreaseHoursTimer.Interval = new TimeSpan(0, 0, 0, 0, m_TimerInterval);
            m_IncreaseHoursTimer.IsEnabled = false;
        }

        private void m_DecreaseHoursBtn_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            m_TimerInterval = 500;
            m_DecreaseHoursTimer.Interval = new TimeSpan(0, 0, 0, 0, m_TimerInterval);
            m_DecreaseHoursTimer.IsEnabled = false;
        }

        private void m_IncreaseMinsBtn_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            m_TimerInterval = 500;
            m_IncreaseMinutesTimer.Interval = new TimeSpan(0, 0, 0, 0, m_TimerInterval);
            m_IncreaseMinutesTimer.IsEnabled = false;
        }

        private void m_DecreaseMinsBtn_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            m_TimerInterval = 500;
            m_DecreaseMinutesTimer.Interval = new TimeSpan(0, 0, 0, 0, m_TimerInterval);
            m_DecreaseMinutesTimer.IsEnabled = false;

        }
        // 最小化視窗。
        private void m_MinBtn_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Only minimizes; the countdown and anti-sleep timers keep running.
            this.WindowState = System.Windows.WindowState.Minimized;
        }
        // 倒数计时的时间到了。
        void OnCountDown(object sender, EventArgs e)
        {
            // The action fires on the tick after the display reaches 00:00:00, so a start of
            // 0:01:00 takes 61 ticks: 60 to count down and one to act. The timer is disabled first
            // so no later tick repeats the action.
            if (m_CountDownHours == 0 && m_CountDownMinutes == 0 && m_CountDownSeconds == 0)
            {
                m_CountDownTimer.IsEnabled = false;

                // The action is chosen by comparing the button text with the App strings; text
                // matching none of them just closes the window.
                if (m_CountDownBtn.Text.Equals(App.g_szShutdown))
                {
                    NativeMethods.SetShutDown();
                }
                else if (m_CountDownBtn.Text.Equals(App.g_szHibernate))
                {
                    NativeMethods.SetHibernate();
                }
                else if (m_CountDownBtn.Text.Equals(App.g_szSleep))
                {
                    NativeMethods.SetSleep();
                }

                // The window closes right after the native request, and the return skips the
                // display update below.
                this.Close();
                return;
            }
            // 在设定值时。
            if (m_CountDownSeconds == 0)
            {
                // 时间轮替， 分钟用完了之後， 小时减一， 分钟自动轮替。
                if (m_CountDownMinutes == 0)
                {
                    // Borrow across units: 1:00:00 becomes 0:59:59. Hours are not checked here,
                    // because the all-zero case has already returned above.
                    m_CountDownHours--;
                    m_CountDownMinutes = 59;
                    m_CountDownSeconds = 59;
                }
                // 分钟轮替。
                else
                {
                    // Minute borrow: 0:05:00 becomes 0:04:59.
                    m_CountDownMinutes--;
                    m_CountDownSeconds = 59;
                }
            }
            // 在设定分钟之间。
            else
            {
                m_CountDownSeconds--;
            }

            // 显示小时的十位数。
            GlobalFunctionSet.LoadImage(GlobalFunctionSet.RUN_DIR + "\\Images\\" + ((m_CountDownHours - m_CountDownHours % 10) / 10).ToString() + ".png", ref m_TensHour, System.Windows.VerticalAlignment.Top, System.Windows.HorizontalAlignment.Left, -1, -1);
            // Each tick reloads all six digit images even when only seconds changed, and each
            // Width/Height line scales the size LoadImage just set by the DPI factor.
            m_TensHour.Width = m_TensHour.Width * App.g_DPIX;
            m_TensHour.Height = m_TensHour.Height * App.g_DPIY;
            // 顯示小時的個位數。
            GlobalFunctionSet.LoadImage(GlobalFunctionSet.RUN_DIR + "\\Images\\" + (m_CountDownHours % 10).ToString() + ".png", ref m_UnitsHour, System.Windows.VerticalAlignment.Top, System.Windows.HorizontalAlignment.Left, -1, -1);
            m_UnitsHour.Width = m_UnitsHour.Width * App.g_DPIX;
            m_UnitsHour.Height = m_UnitsHour.Height * App.g_DPIY;
            // 顯示分鐘的十位數。
            GlobalFunctionSet.LoadImage(GlobalFunctionSet.RUN_DIR + "\\Images\\" + ((m_CountDownMinutes - m_CountDownMinutes % 10) / 10).ToString() + ".png", ref m_TensMinute, System.Windows.VerticalAlignment.Top, System.Windows.HorizontalAlignment.Left, -1, -1);
            m_TensMinute.Width = m_TensMinute.Width * App.g_DPIX;
            m_TensMinute.Height = m_TensMinute.Height * App.g_DPIY;
            // 顯示分鐘的個位數。
            GlobalFunctionSet.LoadImage(GlobalFunctionSet.RUN_DIR + "\\Images\\" + (m_CountDownMinutes % 10).ToString() + ".png", ref m_UnitsMinute, System.Windows.VerticalAlignment.Top, System.Windows.HorizontalAlignment.Left, -1, -1);
            m_UnitsMinute.Width = m_UnitsMinute.Width * App.g_DPIX;
            m_UnitsMinute.Height = m_UnitsMinute.Height * App.g_DPIY;
            // 顯示秒的十位數。
            GlobalFunctionSet.LoadImage(GlobalFunctionSet.RUN_DIR + "\\Images\\" + ((m_CountDownSeconds - m_CountDownSeconds % 10) / 10).ToString() + ".png", ref m_TensSecond, System.Windows.VerticalAlignment.Top, System.Windows.HorizontalAlignment.Left, -1, -1);
            m_TensSecond.Width = m_TensSecond.Width * App.g_DPIX;
            m_TensSecond.Height = m_TensSecond.Height * App.g_DPIY;
            // 顯示秒的個位數。
            GlobalFunctionSet.LoadImage(GlobalFunctionSet.RUN_DIR + "\\Images\\" + (m_CountDownSeconds % 10).ToString() + ".png", ref m_UnitsSecond, System.Windows.VerticalAlignment.Top, System.Windows.HorizontalAlignment.Left, -1, -1);
            m_UnitsSecond.Width = m_UnitsSecond.Width * App.g_DPIX;
            m_UnitsSecond.Height = m_UnitsSecond.Height * App.g_DPIY;
        }
        // 啟動倒数计时， 或是暫停倒数计时。
        private void m_StartBtn_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // One button serves both directions; ChangeState reads m_bIsStart to pick pause or
            // start.
            ChangeState();
        }
        // 關閉視窗。
        private void m_QuitBtn_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Closing here skips OnCountDown's action, so quitting cancels the countdown.
            this.Close();
        }
        // 点选视窗内部时， 下拉选单状态处理。
        private void CountDownWindow_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // The drop-down can only be open in the paused state, so clicks while running are
            // ignored.
            if (!m_bIsStart)
            {
                m_bIsHit = false;
                // The click is converted to the combo's own coordinates and probed with a radius-1
                // ellipse; a FullyContains result means the click is inside the combo.
                Point point = e.GetPosition(this.m_CountDownType);
                EllipseGeometry Geometry = new EllipseGeometry(point, 1, 1);
                VisualTreeHelper.HitTest(this.m_CountDownType, null, new HitTestResultCallback(HitTestCallback), new GeometryHitTestParameters(Geometry));

                if (!m_bIsHit)
                {
                    // A second probe against m_CountDownBtn keeps a click on the button itself
                    // from closing the list here; the button's own MouseUp then toggles it.
                    m_bIsHit = false;
                    point = e.GetPosition(this.m_CountDownBtn);
                    Geometry = new EllipseGeometry(point, 1, 1);
                    VisualTreeHelper.HitTest(this.m_CountDownBtn, null, new HitTestResultCallback(HitTestCallback), new GeometryHitTestParameters(Geometry));

                    // The list closes only if it is open and neither probe reported a full hit.
                    if (m_CountDownType.Visibility == Visibility.Visible && m_bIsHit == false)
                        m_CountDownType.Visibility = Visibility.Hidden;
                }
            }
        }

        /// <summary>
        /// VisualTreeHelper.HitTest calls this for each visual the probe ellipse touches. It sets
        /// m_bIsHit only when a visual fully contains the ellipse and keeps walking on partial
        /// results, so a deeper visual can still report a full hit; any other detail (Empty or
        /// NotCalculated) stops the walk.
        /// </summary>
        public HitTestResultBehavior HitTestCallback(HitTestResult htrResult)
        {
            // The cast holds because both callers pass GeometryHitTestParameters, which yields
            // GeometryHitTestResult objects.
            IntersectionDetail lastStatus = ((GeometryHitTestResult)htrResult).IntersectionDetail;
            switch (lastStatus)
            {
                case IntersectionDetail.FullyContains:
                    m_bIsHit = true;
                    return HitTestResultBehavior.Continue;
                case IntersectionDetail.Intersects:
                    return HitTestResultBehavior.Continue;
                case IntersectionDetail.FullyInside:
                    return HitTestResultBehavior.Continue;
                default:
                    return HitTestResultBehavior.Stop;
            }
        }
        // 加小时。
        void OnIncreaseHours(object sender, EventArgs e)
        {
            // 如果小时没有超过 23 时。
            if (m_CountDownHours < 23)
            {
                // Repeat tick while the hour up-arrow is held; hours wrap 23 → 0.
                m_CountDownHours++;
            }
            else
            {
                // Wrap instead of clamp: holding past 23 continues from 00, so the two digit
                // images never need a value above 2 in the tens.
                m_CountDownHours = 0;
            }
            // 显示小时的十位数。
            GlobalFunctionSet.LoadImage(GlobalFunctionSet.RUN_DIR + "\\Images\\" + ((m_CountDownHours - m_CountDownHours % 10) / 10).ToString() + ".png", ref m_TensHour, System.Windows.VerticalAlignment.Top, System.Windows.HorizontalAlignment.Left, -1, -1);
            m_TensHour.Width = m_TensHour.Width * App.g_DPIX;
            m_TensHour.Height = m_TensHour.Height * App.g_DPIY;
            // 顯示小時的個位數。
            GlobalFunctionSet.LoadImage(GlobalFunctionSet.RUN_DIR + "\\Images\\" + (m_CountDownHours % 10).ToString() + ".png", ref m_UnitsHour, System.Windows.VerticalAlignment.Top, System.Windows.HorizontalAlignment.Left, -1, -1);
            m_UnitsHour.Width = m_UnitsHour.Width * App.g_DPIX;
            m_UnitsHour.Height = m_UnitsHour.Height * App.g_DPIY;

            // Each repeat shortens the next period by 30 ms: 500, 470, … 50, then 20, where the >
            // 30 test stops it. The first 16 periods total 4400 ms, so about 4.4 s into a hold the
            // value steps every 20 ms.
            if (m_TimerInterval > 30)
            {
                m_TimerInterval -= 30;
                m_IncreaseHoursTimer.Interval = new TimeSpan(0, 0, 0, 0, m_TimerInterval);
            }
        }
        // 减小时。
        void OnDecreaseHours(object sender, EventArgs e)
        {
            // 如果小时没有少于 0 时。
            if (m_CountDownHours > 0)
            {
                // Hours wrap 0 → 23 when stepping down.
                m_CountDownHours--;
            }
            else
            {
                m_CountDownHours = 23;
            }
            // 显示小时的十位数。
            GlobalFunctionSet.LoadImage(GlobalFunctionSet.RUN_DIR + "\\Images\\" + ((m_CountDownHours - m_CountDownHours % 10) / 10).ToString() + ".png", ref m_TensHour, System.Windows.VerticalAlignment.Top, System.Windows.HorizontalAlignment.Left, -1, -1);
            m_TensHour.Width = m_TensHour.Width * App.g_DPIX;
            m_TensHour.Height = m_TensHour.Height * App.g_DPIY;
            // 顯示小時的個位數。
            GlobalFunctionSet.LoadImage(GlobalFunctionSet.RUN_DIR + "\\Images\\" + (m_CountDownHours % 10).ToString() + ".png", ref m_UnitsHour, System.Windows.VerticalAlignment.Top, System.Windows.HorizontalAlignment.Left, -1, -1);
            m_UnitsHour.Width = m_UnitsHour.Width * App.g_DPIX;
            m_UnitsHour.Height = m_UnitsHour.Height * App.g_DPIY;

            // Same acceleration as OnIncreaseHours, applied to the down timer; the reset back to
            // 500 happens in the up/leave handlers.
            if (m_TimerInterval > 30)
            {
                m_TimerInterval -= 30;
                m_DecreaseHoursTimer.Interval = new TimeSpan(0, 0, 0, 0, m_TimerInterval);
            }
        }
        // 加分钟。
        void OnIncreaseMinutes(object sender, EventArgs e)
        {
            // 如果分钟没有超過 59 分钟。
            if (m_CountDownMinutes < 59)
            {
                // Minutes wrap 59 → 0; the hours are not carried, so each field cycles on its own.
                m_CountDownMinutes++;
            }
            else
            {
                m_CountDownMinutes = 0;
            }
            // 显示分钟的十位数。
            GlobalFunctionSet.LoadImage(GlobalFunctionSet.RUN_DIR + "\\Images\\" + ((m_CountDownMinutes - m_CountDownMinutes % 10) / 10).ToString() + ".png", ref m_TensMinute, System.Windows.VerticalAlignment.Top, System.Windows.HorizontalAlignment.Left, -1, -1);
            m_TensMinute.Width = m_TensMinute.Width * App.g_DPIX;
            m_TensMinute.Height = m_TensMinute.Height * App.g_DPIY;
            // 顯示分鐘的個位數。
            GlobalFunctionSet.LoadImage(GlobalFunctionSet.RUN_DIR + "\\Images\\" + (m_CountDownMinutes % 10).ToString() + ".png", ref m_UnitsMinute, System.Windows.VerticalAlignment.Top, System.Windows.HorizontalAlignment.Left, -1, -1);
            m_UnitsMinute.Width = m_UnitsMinute.Width * App.g_DPIX;
            m_UnitsMinute.Height = m_UnitsMinute.Height * App.g_DPIY;

            // Shares m_TimerInterval with the hour timers, which is harmless because only one
            // arrow can be held at a time under the mouse.
            if (m_TimerInterval > 30)
            {
                m_TimerInterval -= 30;
                m_IncreaseMinutesTimer.Interval = new TimeSpan(0, 0, 0, 0, m_TimerInterval);
            }
        }
        // 减分钟。
        void OnDecreaseMinutes(object sender, EventArgs e)
        {
            // 如果分钟没有比 0 分钟小。
            if (m_CountDownMinutes > 0)
            {
                // Minutes wrap 0 → 59 when stepping down, again without touching hours.
                m_CountDownMinutes--;
            }
            else
            {
                m_CountDownMinutes = 59;
            }
            // 显示分钟的十位数。
            GlobalFunctionSet.LoadImage(GlobalFunctionSet.RUN_DIR + "\\Images\\" + ((m_CountDownMinutes - m_CountDownMinutes % 10) / 10).ToString() + ".png", ref m_TensMinute, System.Windows.VerticalAlignment.Top, System.Windows.HorizontalAlignment.Left, -1, -1);
            m_TensMinute.Width = m_TensMinute.Width * App.g_DPIX;
            m_TensMinute.Height = m_TensMinute.Height * App.g_DPIY;
            // 顯示分鐘的個位數。
            GlobalFunctionSet.LoadImage(GlobalFunctionSet.RUN_DIR + "\\Images\\" + (m_CountDownMinutes % 10).ToString() + ".png", ref m_UnitsMinute, System.Windows.VerticalAlignment.Top, System.Windows.HorizontalAlignment.Left, -1, -1);
            m_UnitsMinute.Width = m_UnitsMinute.Width * App.g_DPIX;
            m_UnitsMinute.Height = m_UnitsMinute.Height * App.g_DPIY;

            if (m_TimerInterval > 30)
            {
                m_TimerInterval -= 30;
                m_DecreaseMinutesTimer.Interval = new TimeSpan(0, 0, 0, 0, m_TimerInterval);
            }
        }

        // 点选按钮。
        private void m_IncreaseHourBtn_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // 如果小时没有超过 23 时。
            if (m_CountDownHours < 23)
            {
                // Press: one immediate step so a quick click still counts, then the repeat timer
                // starts at the current interval (500 ms after a reset).
                m_CountDownHours++;
            }
            else
            {
                m_CountDownHours = 0;
            }
            // 显示小时的十位数。
            GlobalFunctionSet.LoadImage(GlobalFunctionSet.RUN_DIR + "\\Images\\" + ((m_CountDownHours - m_CountDownHours % 10) / 10).ToString() + ".png", ref m_TensHour, System.Windows.VerticalAlignment.Top, System.Windows.HorizontalAlignment.Left, -1, -1);
            m_TensHour.Width = m_TensHour.Width * App.g_DPIX;
            m_TensHour.Height = m_TensHour.Height * App.g_DPIY;
            // 顯示小時的個位數。
            GlobalFunctionSet.LoadImage(GlobalFunctionSet.RUN_DIR + "\\Images\\" + (m_CountDownHours % 10).ToString() + ".png", ref m_UnitsHour, System.Windows.VerticalAlignment.Top, System.Windows.HorizontalAlignment.Left, -1, -1);
            m_UnitsHour.Width = m_UnitsHour.Width * App.g_DPIX;
            m_UnitsHour.Height = m_UnitsHour.Height * App.g_DPIY;
            // 啟動時間調整。
            m_IncreaseHoursTimer.IsEnabled = true;
        }

        /// <summary>
        /// Mirror of the up-arrow press for hours, wrapping 0 → 23 and starting the hour-down
        /// repeat timer.
        /// </summary>
        private void m_DecreaseHoursBtn_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // 如果小时没有少於 0 时。
            if (m_CountDownHours > 0)
            {
                m_CountDownHours--;
            }
            else
            {
                m_CountDownHours = 23;
            }
            // 显示小时的十位数。
            GlobalFunctionSet.LoadImage(GlobalFunctionSet.RUN_DIR + "\\Images\\" + ((m_CountDownHours - m_CountDownHours % 10) / 10).ToString() + ".png", ref m_TensHour, System.Windows.VerticalAlignment.Top, System.Windows.HorizontalAlignment.Left, -1, -1);
            m_TensHour.Width = m_TensHour.Width * App.g_DPIX;
            m_TensHour.Height = m_TensHour.Height * App.g_DPIY;
            // 顯示小時的個位數。
            GlobalFunctionSet.LoadImage(GlobalFunctionSet.RUN_DIR + "\\Images\\" + (m_CountDownHours % 10).ToString() + ".png", ref m_UnitsHour, System.Windows.VerticalAlignment.Top, System.Windows.HorizontalAlignment.Left, -1, -1);
            m_UnitsHour.Width = m_UnitsHour.Width * App.g_DPIX;
            m_UnitsHour.Height = m_UnitsHour.Height * App.g_DPIY;
            // 啟動時間調整。
            m_DecreaseHoursTimer.IsEnabled = true;
        }
        // 点选加分钟按钮。
        private void m_IncreaseMinsBtn_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // 如果分钟没有超过 59 分钟。
            if (m_CountDownMinutes < 59)
            {
                // Click on the minute up-arrow: immediate step with 59 → 0 wrap, then the
                // minute-up repeat timer.
                m_CountDownMinutes++;
            }
            else
            {
                m_CountDownMinutes = 0;
            }
            // 显示分钟的十位数。
            GlobalFunctionSet.LoadImage(GlobalFunctionSet.RUN_DIR + "\\Images\\" + ((m_CountDownMinutes - m_CountDownMinutes % 10) / 10).ToString() + ".png", ref m_TensMinute, System.Windows.VerticalAlignment.Top, System.Windows.HorizontalAlignment.Left, -1, -1);
            m_TensMinute.Width = m_TensMinute.Width * App.g_DPIX;
            m_TensMinute.Height = m_TensMinute.Height * App.g_DPIY;
            // 顯示分鐘的個位數。
            GlobalFunctionSet.LoadImage(GlobalFunctionSet.RUN_DIR + "\\Images\\" + (m_CountDownMinutes % 10).ToString() + ".png", ref m_UnitsMinute, System.Windows.VerticalAlignment.Top, System.Windows.HorizontalAlignment.Left, -1, -1);
            m_UnitsMinute.Width = m_UnitsMinute.Width * App.g_DPIX;
            m_UnitsMinute.Height = m_UnitsMinute.Height * App.g_DPIY;
            // 啟動時間調整。
            m_IncreaseMinutesTimer.IsEnabled = true;
        }
        // 点选减分钟按钮。
        private void m_DecreaseMinsBtn_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // 如果分钟没有比 0 分钟小。
            if (m_CountDownMinutes > 0)
            {
                // Click on the minute down-arrow: immediate step with 0 → 59 wrap, then the
                // minute-down repeat timer.
                m_CountDownMinutes--;
            }
            else
            {
                m_CountDownMinutes = 59;
            }
            // 显示分钟的十位数。
            GlobalFunctionSet.LoadImage(GlobalFunctionSet.RUN_DIR + "\\Images\\" + ((m_CountDownMinutes - m_CountDownMinutes % 10) / 10).ToString() + ".png", ref m_TensMinute, System.Windows.VerticalAlignment.Top, System.Windows.HorizontalAlignment.Left, -1, -1);
            m_TensMinute.Width = m_TensMinute.Width * App.g_DPIX;
            m_TensMinute.Height = m_TensMinute.Height * App.g_DPIY;
            // 顯示分鐘的個位數。
            GlobalFunctionSet.LoadImage(GlobalFunctionSet.RUN_DIR + "\\Images\\" + (m_CountDownMinutes % 10).ToString() + ".png", ref m_UnitsMinute, System.Windows.VerticalAlignment.Top, System.Windows.HorizontalAlignment.Left, -1, -1);
            m_UnitsMinute.Width = m_UnitsMinute.Width * App.g_DPIX;
            m_UnitsMinute.Height = m_UnitsMinute.Height * App.g_DPIY;
            // 啟動時間調整。
            m_DecreaseMinutesTimer.IsEnabled = true;
        }
        // 停掉时间调整。
        private void m_DecreaseMinsBtn_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Release resets the shared interval to 500 before disabling, so the next press starts
            // slow again.
            m_TimerInterval = 500;
            m_DecreaseMinutesTimer.Interval = new TimeSpan(0, 0, 0, 0, m_TimerInterval);
            m_DecreaseMinutesTimer.IsEnabled = false;
        }

        // 停掉时间调整。
        private void m_IncreaseMinsBtn_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            m_TimerInterval = 500;
            m_IncreaseMinutesTimer.Interval = new TimeSpan(0, 0, 0, 0, m_TimerInterval);
            m_IncreaseMinutesTimer.IsEnabled = false;
        }

        private void m_DecreaseHoursBtn_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            m_TimerInterval = 500;
            m_DecreaseHoursTimer.Interval = new TimeSpan(0, 0, 0, 0, m_TimerInterval);
            m_DecreaseHoursTimer.IsEnabled = false;
        }

        private void m_IncreaseHourBtn_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            m_TimerInterval = 500;
            m_IncreaseHoursTimer.Interval = new TimeSpan(0, 0, 0, 0, m_TimerInterval);
            m_IncreaseHoursTimer.IsEnabled = false;
        }

        // <remarks> 改变下拉选单的状态。
        private void m_CountDownType_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Copies the chosen item's text onto the button; StartState and OnCountDown compare
            // this text with App.g_szShutdown, g_szHibernate and g_szSleep.
            m_CountDownBtn.Text = m_CountDownType.GetSelectedItem;
        }
        // <remarks> 展开下拉选单。
        private void m_CountDownBtn_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Opening is only allowed while paused, so the action cannot change in the middle of a
            // countdown.
            if (!m_bIsStart)
            {
                if (m_CountDownType.Visibility == Visibility.Visible)
                {
                    m_CountDownType.Visibility = Visibility.Hidden;
                }
                else
                {
                    m_CountDownType.Visibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Return key-down and key-up drive the same press/release pair as the mouse, so holding
        /// Return on an arrow steps and repeats like a held click.
        /// </summary>
        private void m_DecreaseMinsBtn_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
                m_DecreaseMinsBtn_MouseLeftButtonDown(null, null);
        }

        private void m_DecreaseMinsBtn_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
                m_DecreaseMinsBtn_MouseLeftButtonUp(null, null);
        }

        private void m_IncreaseMinsBtn_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
                m_IncreaseMinsBtn_MouseLeftButtonDown(null, null);
        }

        private void m_IncreaseMinsBtn_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
                m_IncreaseMinsBtn_MouseLeftButtonUp(null, null);
        }

        private void m_DecreaseHoursBtn_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
                m_DecreaseHoursBtn_MouseLeftButtonDown(null, null);
        }

        private void m_DecreaseHoursBtn_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
                m_DecreaseHoursBtn_MouseLeftButtonUp(null, null);
        }

        private void m_IncreaseHourBtn_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
                m_IncreaseHourBtn_MouseLeftButtonDown(null, null);
        }

        private void m_IncreaseHourBtn_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
                m_IncreaseHourBtn_MouseLeftButtonUp(null, null);
        }

        /// <summary>
        /// Single toggle used by the start/pause button, the constructor and WindowProc; m_bIsStart
        /// says which way to go.
        /// </summary>
        private void ChangeState()
        {
            if (m_bIsStart)
            {
                PauseState();
            }
            else
            {
                StartState();
            }
        }

        /// <summary>
        /// Enters edit mode: it stops both the anti-sleep and countdown timers, hides the seconds
        /// and the second colon, and shifts the hour digits 44 units right (71 → 115) and the
        /// minute digits 64 units right (179 → 243), with arrows above and below each pair.
        /// </summary>
        private void PauseState()
        {
            // 停止防止電腦休眠
            MyTimerCantSleep.Stop();

            // The caption now offers to start, and clearing m_bIsStart makes the next ChangeState
            // call StartState.
            m_StartBtn.Text = App.g_szStart;
            m_bIsStart = false;
            m_CountDownTimer.IsEnabled = false;
            // 重新擺放位置。
            m_IncreaseHourBtn.Margin = new System.Windows.Thickness(116 * App.g_DPIX, 90 * App.g_DPIY, 0, 0);
            m_DecreaseHoursBtn.Margin = new System.Windows.Thickness(116 * App.g_DPIX, 194 * App.g_DPIY, 0, 0);
            m_IncreaseMinsBtn.Margin = new System.Windows.Thickness(243 * App.g_DPIX, 90 * App.g_DPIY, 0, 0);
            m_DecreaseMinsBtn.Margin = new System.Windows.Thickness(243 * App.g_DPIX, 194 * App.g_DPIY, 0, 0);
            m_Title.Margin = new System.Windows.Thickness(15 * App.g_DPIX, 10 * App.g_DPIY, 0, 0);
            m_LeftUpLine.Margin = new System.Windows.Thickness(115 * App.g_DPIX, 110 * App.g_DPIY, 0, 0);
            m_LeftDownLine.Margin = new System.Windows.Thickness(115 * App.g_DPIX, 192 * App.g_DPIY, 0, 0);
            m_RightUpLine.Margin = new System.Windows.Thickness(243 * App.g_DPIX, 110 * App.g_DPIY, 0, 0);
            m_RightDownLine.Margin = new System.Windows.Thickness(243 * App.g_DPIX, 192 * App.g_DPIY, 0, 0);
            m_TensHour.Margin = new System.Windows.Thickness(115 * App.g_DPIX, 112 * App.g_DPIY, 0, 0);
            m_UnitsHour.Margin = new System.Windows.Thickness(157 * App.g_DPIX, 112 * App.g_DPIY, 0, 0);
            m_TensMinute.Margin = new System.Windows.Thickness(243 * App.g_DPIX, 112 * App.g_DPIY, 0, 0);
            m_UnitsMinute.Margin = new System.Windows.Thickness(285 * App.g_DPIX, 112 * App.g_DPIY, 0, 0);
            m_TimeDot1.Margin = new System.Windows.Thickness(212 * App.g_DPIX, 128 * App.g_DPIY, 0, 0);
            m_CountDownBtn.Margin = new System.Windows.Thickness(25 * App.g_DPIX, 60 * App.g_DPIY, 0, 0);
            m_CountDownType.Margin = new System.Windows.Thickness(28 * App.g_DPIX, 82 * App.g_DPIY, 0, 0);

            // The running captions are all hidden; StartState shows the right one again from the
            // button text.
            m_After1[0].Visibility = Visibility.Hidden;
            m_After1[1].Visibility = Visibility.Hidden;
            m_After1[2].Visibility = Visibility.Hidden;
            m_After2.Visibility = Visibility.Visible;
            m_Hour.Visibility = Visibility.Visible;
            m_Minute.Visibility = Visibility.Visible;
            // Seconds keep their value while hidden, and the countdown resumes from it on start.
            m_TensSecond.Visibility = Visibility.Hidden;
            m_UnitsSecond.Visibility = Visibility.Hidden;
            m_TimeDot2.Visibility = Visibility.Hidden;
            m_CountDownBtn.Visibility = Visibility.Visible;
            m_CountDownType.Visibility = Visibility.Hidden;
            m_LeftUpLine.Visibility = Visibility.Visible;
            m_LeftDownLine.Visibility = Visibility.Visible;
            m_RightUpLine.Visibility = Visibility.Visible;
            m_RightDownLine.Visibility = Visibility.Visible;
            m_IncreaseHourBtn.Visibility = Visibility.Visible;
            m_DecreaseHoursBtn.Visibility = Visibility.Visible;
            m_IncreaseMinsBtn.Visibility = Visibility.Visible;
            m_DecreaseMinsBtn.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Leaves edit mode: restarts the anti-sleep timer, shows the caption for the chosen
        /// action, restores the running layout from the constructor, hides every edit control and
        /// re-enables the countdown. Edited hours and minutes carry straight into counting.
        /// </summary>
        private void StartState()
        {
            // 啟動防止電腦休眠
            // 每30秒執行一次防止電腦休眠
            MyTimerCantSleep.Start();

            //對應動力選項更換文字
            if (m_CountDownBtn.Text.Equals(App.g_szShutdown))
            {
                // PauseState hid all three captions, so if the button text matches none of them,
                // none is shown.
                m_After1[0].Visibility = Visibility.Visible;
                m_After1[1].Visibility = Visibility.Hidden;
                m_After1[2].Visibility = Visibility.Hidden;
            }
            else if (m_CountDownBtn.Text.Equals(App.g_szHibernate))
            {
                m_After1[0].Visibility = Visibility.Hidden;
                m_After1[1].Visibility = Visibility.Visible;
                m_After1[2].Visibility = Visibility.Hidden;
            }
            else if (m_CountDownBtn.Text.Equals(App.g_szSleep))
            {
                m_After1[0].Visibility = Visibility.Hidden;
                m_After1[1].Visibility = Visibility.Hidden;
                m_After1[2].Visibility = Visibility.Visible;
            }

            // 重新擺放位置。
            m_Title.Margin = new System.Windows.Thickness(15 * App.g_DPIX, 10 * App.g_DPIY, 0, 0);
            // These are the same positions the constructor used, undoing PauseState's shift.
            m_TensHour.Margin = new System.Windows.Thickness(71 * App.g_DPIX, 112 * App.g_DPIY, 0, 0);
            m_UnitsHour.Margin = new System.Windows.Thickness(113 * App.g_DPIX, 112 * App.g_DPIY, 0, 0);
            m_TensMinute.Margin = new System.Windows.Thickness(179 * App.g_DPIX, 112 * App.g_DPIY, 0, 0);
            m_UnitsMinute.Margin = new System.Windows.Thickness(221 * App.g_DPIX, 112 * App.g_DPIY, 0, 0);
            m_TensSecond.Margin = new System.Windows.Thickness(287 * App.g_DPIX, 112 * App.g_DPIY, 0, 0);
            m_UnitsSecond.Margin = new System.Windows.Thickness(329 * App.g_DPIX, 112 * App.g_DPIY, 0, 0);
            m_TimeDot1.Margin = new System.Windows.Thickness(158 * App.g_DPIX, 128 * App.g_DPIY, 0, 0);
            m_TimeDot2.Margin = new System.Windows.Thickness(266 * App.g_DPIX, 128 * App.g_DPIY, 0, 0);

            m_After2.Visibility = Visibility.Hidden;
            m_Title.Visibility = Visibility.Visible;
            m_Hour.Visibility = Visibility.Hidden;
            m_Minute.Visibility = Visibility.Hidden;
            m_TensHour.Visibility = Visibility.Visible;
            m_UnitsHour.Visibility = Visibility.Visible;
            m_TensMinute.Visibility = Visibility.Visible;
            m_UnitsMinute.Visibility = Visibility.Visible;
            m_TensSecond.Visibility = Visibility.Visible;
            m_UnitsSecond.Visibility = Visibility.Visible;
            m_TimeDot1.Visibility = Visibility.Visible;
            m_TimeDot2.Visibility = Visibility.Visible;
            m_CountDownBtn.Visibility = Visibility.Hidden;
            m_CountDownType.Visibility = Visibility.Hidden;
            m_LeftUpLine.Visibility = Visibility.Hidden;
            m_LeftDownLine.Visibility = Visibility.Hidden;
            m_RightUpLine.Visibility = Visibility.Hidden;
            m_RightDownLine.Visibility = Visibility.Hidden;
            m_IncreaseHourBtn.Visibility = Visibility.Hidden;
            m_DecreaseHoursBtn.Visibility = Visibility.Hidden;
            m_IncreaseMinsBtn.Visibility = Visibility.Hidden;
            m_DecreaseMinsBtn.Visibility = Visibility.Hidden;
            // The caption and the flag change before the timer starts, so the next ChangeState
            // pauses again.
            m_StartBtn.Text = App.g_szPause;
            m_bIsStart = true;
            // Re-enabling a DispatcherTimer starts a fresh 1-second interval. A resumed 0:00:00
            // therefore runs the action about one second later.
            m_CountDownTimer.IsEnabled = true;
        }

        /// <summary>
        /// RegisterWindowMessage returns the same id to every process that registers the same
        /// string, so another process can send that id to this window to toggle pause and start.
        /// </summary>
        private void RecieveMessage()
        {
            // The id is stored in m_Msg so WindowProc can recognise it among all other messages.
            m_Msg = RegisterWindowMessage("BRIVERIA Count Down Timer");
            // SourceInitialized is raised once the window has its Win32 handle, which AddHook
            // needs.
            this.SourceInitialized += new EventHandler(MainWindow_SourceInitialized);
        }

        private void MainWindow_SourceInitialized(object sender, System.EventArgs e)
        {
            // PresentationSource.FromVisual on the window yields its HwndSource, the bridge to the
            // Win32 message stream.
            HwndSource source = PresentationSource.FromVisual(sender as Window) as HwndSource;

            // After this, every Win32 message for the window passes through WindowProc before WPF
            // handles it.
            source.AddHook(WindowProc);
        }

        /// <summary>
        /// The registered message toggles the state like the start/pause button.
        /// </summary>
        public IntPtr WindowProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg == m_Msg)
            {
                ChangeState();
            }

            // handled is left false and zero is returned, so every message, including the
            // registered one, still goes on to WPF's own processing.
            return IntPtr.Zero;
        }

        /// <summary>
        /// Repeats the margin math from the constructor with measured sizes, since ActualWidth and
        /// ActualHeight are 0 until a layout pass has run.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // The unit labels' right edges land at x = 198 and x = 326 and their bottoms at y =
            // 193, just above the lower arrows.
            m_Hour.Margin = new Thickness(198 * App.g_DPIX - m_Hour.ActualWidth, 193 * App.g_DPIY - m_Hour.ActualHeight, 0, 0);
            m_Minute.Margin = new Thickness(326 * App.g_DPIX - m_Minute.ActualWidth, 193 * App.g_DPIY - m_Minute.ActualHeight, 0, 0);
            // m_After2 gets its only position here, left edge at x = 205 with its bottom at y =
            // 84.
            m_After2.Margin = new Thickness(205 * App.g_DPIX, 84 * App.g_DPIY - m_After2.ActualHeight, 0, 0);

            m_After1[0].Margin = new Thickness(73 * App.g_DPIX, 100 * App.g_DPIY - m_After1[0].ActualHeight, 0, 0);
            m_After1[1].Margin = new Thickness(73 * App.g_DPIX, 100 * App.g_DPIY - m_After1[1].ActualHeight, 0, 0);
            m_After1[2].Margin = new Thickness(73 * App.g_DPIX, 100 * App.g_DPIY - m_After1[2].ActualHeight, 0, 0);

            // Right-to-left mirrors the whole window through FlowDirection and moves it to the
            // bottom-left of the work area instead of the bottom-right.
            if (App.g_isRightToLeft)
            {
                thisWindow.FlowDirection = System.Windows.FlowDirection.RightToLeft;

                // 讀取工作區域的高。
                double workingHeight = System.Windows.SystemParameters.WorkArea.Height;
                // 設定 window 的位置。
                this.Left = 0;
                // The same Top formula as the constructor keeps the window's bottom on the work
                // area's bottom edge.
                this.Top = workingHeight - 275 * App.g_DPIY;
            }
        }
    }
}
