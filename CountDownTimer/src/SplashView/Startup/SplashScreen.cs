/*
 * Shows a bundled background image in the splash view and sizes the image, its grid and the window
 * to the image's pixel size times a scale factor taken from the app.
 */
using System;
using System.Windows;
using System.Windows.Media.Imaging;

namespace SplashView.Startup
{
    public partial class SplashScreen : DynamicSplashView
    {
        public SplashScreen()
        {
            // Must run first, because it creates the named elements used below.
            InitializeComponent();

            BitmapImage imagesource = new BitmapImage(new Uri("pack://application:,,,/splash_bg.png", UriKind.Absolute));
            this.img_SplashView.Source = imagesource;

            // Example: a 400x300 pixel image with a factor of 1.5 yields 600x450 for all three
            // elements.
            double scaleratio = CountDownTimer.App.g_DPIX;
            this.img_SplashView.Width = imagesource.PixelWidth * scaleratio;
            this.img_SplashView.Height = imagesource.PixelHeight * scaleratio;
            this.Gri_Background.Width = imagesource.PixelWidth * scaleratio;
            this.Gri_Background.Height = imagesource.PixelHeight * scaleratio;
            this.window_slpashwindow.Height = imagesource.PixelHeight * scaleratio;
            this.window_slpashwindow.Width = imagesource.PixelWidth * scaleratio;
        }
    }
}
