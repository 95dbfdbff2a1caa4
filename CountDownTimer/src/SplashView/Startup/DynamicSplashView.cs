using System.Windows;

namespace SplashView.Startup
{
    /// <summary>
    /// A splash window: borderless, not resizable, centred on the screen, topmost and not in the
    /// taskbar.
    /// </summary>
    public class DynamicSplashView : Window
    {
        public DynamicSplashView()
        {
            WindowStyle = WindowStyle.None;
            ResizeMode = ResizeMode.NoResize;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            Topmost = true;
            ShowInTaskbar = false;
        }
    }
}
