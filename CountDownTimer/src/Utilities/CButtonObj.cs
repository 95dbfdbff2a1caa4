using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Utilities.Windows;

namespace Utilities.Media2D
{
    /// <summary>
    /// A button drawn from four pictures, normal, mouse over, pressed and disabled, with its text
    /// centred on it.
    /// </summary>
    public class CButtonObj : CStateButton
    {
        /// <summary>
        /// The normal, mouse over, pressed and disabled pictures.
        /// </summary>
        private readonly BitmapImage[] m_Pictures;
        private readonly Image m_Background;
        private readonly TextBlock m_Text;

        /// <summary>
        /// A button of the given size, already scaled, showing text; icon is an optional picture
        /// at its left, "" for none.
        /// </summary>
        public CButtonObj(string text, FontFamily font, double fontSize, Brush foreground, string normal, string over,
                          string pressed, string disabled, Size size, string icon)
        {
            m_Pictures = new[]
            {
                GlobalFunctionSet.LoadBitmap(normal), GlobalFunctionSet.LoadBitmap(over),
                GlobalFunctionSet.LoadBitmap(pressed), GlobalFunctionSet.LoadBitmap(disabled)
            };
            Width = size.Width;
            Height = size.Height;

            m_Background = new Image { Stretch = Stretch.Fill };
            Children.Add(m_Background);
            if (!string.IsNullOrEmpty(icon))
            {
                Children.Add(new Image
                {
                    Source = GlobalFunctionSet.LoadBitmap(icon),
                    Stretch = Stretch.None,
                    HorizontalAlignment = HorizontalAlignment.Left,
                    VerticalAlignment = VerticalAlignment.Center
                });
            }

            m_Text = new TextBlock
            {
                Text = text,
                FontFamily = font,
                FontSize = fontSize,
                Foreground = foreground,
                HorizontalAlignment = HorizontalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Center
            };
            Children.Add(m_Text);
            ShowState();
        }

        /// <summary>
        /// The text shown on the button.
        /// </summary>
        public string Text
        {
            get { return m_Text.Text; }
            set { m_Text.Text = value; }
        }

        protected override void ShowState()
        {
            m_Background.Source = m_Pictures[State];
        }
    }
}
