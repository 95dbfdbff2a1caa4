using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Utilities.Windows;

namespace Utilities.Media2D
{
    /// <summary>
    /// A button drawn in three parts, a left cap, a middle stretched to the button's width and a
    /// right cap, whose pictures change together by mouse state and IsEnabled; with a label and an
    /// icon at its right end. Sizes are given unscaled and scaled by the DPI factors here.
    /// </summary>
    public class CButtonExObj : CStateButton
    {
        /// <summary>
        /// Normal, mouse over, pressed and disabled pictures of each part: left, middle, right.
        /// </summary>
        private readonly BitmapImage[,] m_Pictures = new BitmapImage[3, 4];
        private readonly Image[] m_Parts = new Image[3];
        private readonly Label m_Label;
        private readonly Image m_Icon;
        private readonly double m_dpiX, m_dpiY;

        public CButtonExObj(string text, FontFamily font, double fontSize, Brush foreground,
                            string leftNormal, string leftOver, string leftPressed, string leftDisabled,
                            string middleNormal, string middleOver, string middlePressed, string middleDisabled,
                            string rightNormal, string rightOver, string rightPressed, string rightDisabled,
                            Size size, string iconPath, double dpiX, double dpiY)
        {
            m_dpiX = dpiX;
            m_dpiY = dpiY;
            string[,] paths =
            {
                { leftNormal, leftOver, leftPressed, leftDisabled },
                { middleNormal, middleOver, middlePressed, middleDisabled },
                { rightNormal, rightOver, rightPressed, rightDisabled }
            };
            Width = size.Width * dpiX;
            Height = size.Height * dpiY;

            for (int part = 0; part < 3; part++)
            {
                for (int state = 0; state < 4; state++)
                {
                    m_Pictures[part, state] = GlobalFunctionSet.LoadBitmap(paths[part, state]);
                }

                // The caps keep their pictures' width; the middle takes what is left.
                ColumnDefinitions.Add(new ColumnDefinition { Width = part == 1 ? new GridLength(1, GridUnitType.Star) : GridLength.Auto });
                m_Parts[part] = new Image { Stretch = Stretch.Fill, Height = Height };
                if (part != 1)
                {
                    m_Parts[part].Width = m_Pictures[part, m_int_Normal].PixelWidth * dpiX;
                }

                SetColumn(m_Parts[part], part);
                Children.Add(m_Parts[part]);
            }

            m_Label = new Label { Content = text, FontFamily = font, FontSize = fontSize * dpiX, Foreground = foreground };
            SetColumnSpan(m_Label, 3);
            Children.Add(m_Label);

            m_Icon = new Image { Source = GlobalFunctionSet.LoadBitmap(iconPath), Stretch = Stretch.Fill, HorizontalAlignment = HorizontalAlignment.Right, VerticalAlignment = VerticalAlignment.Center };
            SetColumn(m_Icon, 1);
            Children.Add(m_Icon);

            ShowState();
        }

        /// <summary>
        /// The label's text.
        /// </summary>
        public string Text
        {
            get { return m_Label.Content as string; }
            set { m_Label.Content = value; }
        }

        /// <summary>
        /// Sizes the label; size is unscaled.
        /// </summary>
        public void SetLabelSize(Size size)
        {
            m_Label.Width = size.Width * m_dpiX;
            m_Label.Height = size.Height * m_dpiY;
        }

        /// <summary>
        /// Places the label: margin is already scaled; V and H align the label, TV and TH its text.
        /// </summary>
        public void SetLabelMargin(Thickness margin, VerticalAlignment V, HorizontalAlignment H, VerticalAlignment TV, HorizontalAlignment TH)
        {
            m_Label.Margin = margin;
            m_Label.VerticalAlignment = V;
            m_Label.HorizontalAlignment = H;
            m_Label.VerticalContentAlignment = TV;
            m_Label.HorizontalContentAlignment = TH;
        }

        /// <summary>
        /// Sizes the icon; size is unscaled.
        /// </summary>
        public void SetIconSize(Size size)
        {
            m_Icon.Width = size.Width * m_dpiX;
            m_Icon.Height = size.Height * m_dpiY;
        }

        /// <summary>
        /// Shows the pictures of the button's state in all three parts.
        /// </summary>
        protected override void ShowState()
        {
            for (int part = 0; part < 3; part++)
            {
                m_Parts[part].Source = m_Pictures[part, State];
            }
        }
    }
}
