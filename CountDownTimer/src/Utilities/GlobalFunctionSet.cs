using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Utilities.Windows
{
    /// <summary>
    /// Helpers the windows share: the program's folder, the screen's DPI, pictures and texts.
    /// </summary>
    public static class GlobalFunctionSet
    {
        /// <summary>
        /// The program's folder, without a trailing separator.
        /// </summary>
        public static readonly string RUN_DIR = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\', '/');

        /// <summary>
        /// The screen's DPI over 96: Width in x, Height in y.
        /// </summary>
        public static Size GetDpiSetting()
        {
            IntPtr hdc = NativeMethods.GetDC(IntPtr.Zero);
            try
            {
                return new Size(NativeMethods.GetDeviceCaps(hdc, NativeMethods.LOGPIXELSX) / 96.0,
                                NativeMethods.GetDeviceCaps(hdc, NativeMethods.LOGPIXELSY) / 96.0);
            }
            finally
            {
                NativeMethods.ReleaseDC(IntPtr.Zero, hdc);
            }
        }

        /// <summary>
        /// Reads the picture at path, fully, so that the file is not held open.
        /// </summary>
        public static BitmapImage LoadBitmap(string path)
        {
            BitmapImage bitmap = new BitmapImage();
            bitmap.BeginInit();
            bitmap.CacheOption = BitmapCacheOption.OnLoad;
            bitmap.UriSource = new Uri(Path.GetFullPath(path), UriKind.Absolute);
            bitmap.EndInit();
            return bitmap;
        }

        /// <summary>
        /// Shows the picture at path in image, with the given alignment. Width and height are
        /// those given, or the picture's pixel size where -1; every call sets the unscaled size
        /// again.
        /// </summary>
        public static void LoadImage(string path, ref Image image, VerticalAlignment V, HorizontalAlignment H, double width, double height)
        {
            BitmapImage bitmap = LoadBitmap(path);
            image.Source = bitmap;
            image.VerticalAlignment = V;
            image.HorizontalAlignment = H;
            image.Width = width == -1 ? bitmap.PixelWidth : width;
            image.Height = height == -1 ? bitmap.PixelHeight : height;
        }

        /// <summary>
        /// Makes brush paint the picture at path.
        /// </summary>
        public static void LoadImageBrush(string path, ref ImageBrush brush)
        {
            brush = new ImageBrush(LoadBitmap(path));
        }

        /// <summary>
        /// Sets a label's text, font and alignment (V, H) and its content's alignment (TV, TH).
        /// A width or height of -1 leaves that size to the content.
        /// </summary>
        public static void SetLabelText(ref Label label, string text, FontFamily font, double fontSize, Brush foreground,
                                        double width, double height, VerticalAlignment V, HorizontalAlignment H,
                                        VerticalAlignment TV, HorizontalAlignment TH)
        {
            label.Content = text;
            SetTextLayout(label, font, fontSize, foreground, width, height, V, H);
            label.VerticalContentAlignment = TV;
            label.HorizontalContentAlignment = TH;
        }

        /// <summary>
        /// Sets a text block's text, font, alignment (V, H) and the alignment of its text (T).
        /// A width or height of -1 leaves that size to the content.
        /// </summary>
        public static void SetLabelText(ref TextBlock block, string text, FontFamily font, double fontSize, Brush foreground,
                                        double width, double height, VerticalAlignment V, HorizontalAlignment H, TextAlignment T)
        {
            block.Text = text;
            SetTextLayout(block, font, fontSize, foreground, width, height, V, H);
            block.TextAlignment = T;
        }

        /// <summary>
        /// Sets the font, size and alignment that labels and text blocks share; a width or height
        /// of -1 leaves that size to the content.
        /// </summary>
        private static void SetTextLayout(FrameworkElement element, FontFamily font, double fontSize, Brush foreground,
                                          double width, double height, VerticalAlignment V, HorizontalAlignment H)
        {
            element.SetValue(TextElement.FontFamilyProperty, font);
            element.SetValue(TextElement.FontSizeProperty, fontSize);
            element.SetValue(TextElement.ForegroundProperty, foreground);
            element.Width = width == -1 ? double.NaN : width;
            element.Height = height == -1 ? double.NaN : height;
            element.VerticalAlignment = V;
            element.HorizontalAlignment = H;
        }

        /// <summary>
        /// Reads the screen's DPI from its device context.
        /// </summary>
        private static class NativeMethods
        {
            internal const int LOGPIXELSX = 88;
            internal const int LOGPIXELSY = 90;

            [DllImport("user32.dll")]
            internal static extern IntPtr GetDC(IntPtr hWnd);

            [DllImport("user32.dll")]
            internal static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

            [DllImport("gdi32.dll")]
            internal static extern int GetDeviceCaps(IntPtr hdc, int index);
        }
    }
}
