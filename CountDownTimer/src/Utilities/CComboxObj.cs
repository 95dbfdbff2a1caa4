using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Utilities.Media2D
{
    /// <summary>
    /// A drop-down list of texts, one row each. Clicking a row selects it and closes the list; the
    /// click's MouseLeftButtonUp then reaches the handlers attached to the list.
    /// </summary>
    public class CComboxObj : StackPanel
    {
        private static readonly Brush m_RowBrush = new SolidColorBrush(Color.FromRgb(45, 45, 48));
        private static readonly Brush m_RowOverBrush = new SolidColorBrush(Color.FromRgb(80, 80, 86));

        private readonly double m_ItemWidth, m_ItemHeight;
        private readonly double m_dpiX, m_dpiY;
        private string m_SelectedItem;

        /// <summary>
        /// A list whose rows are itemWidth by itemHeight, unscaled.
        /// </summary>
        public CComboxObj(double itemWidth, double itemHeight, double dpiX, double dpiY)
        {
            m_ItemWidth = itemWidth;
            m_ItemHeight = itemHeight;
            m_dpiX = dpiX;
            m_dpiY = dpiY;
            VerticalAlignment = VerticalAlignment.Top;
            HorizontalAlignment = HorizontalAlignment.Left;
        }

        /// <summary>
        /// The text of the row last clicked.
        /// </summary>
        public string GetSelectedItem
        {
            get { return m_SelectedItem; }
        }

        /// <summary>
        /// Adds a row showing text at the end of the list.
        /// </summary>
        public void AddItem(string text)
        {
            Label row = new Label
            {
                Content = text,
                Width = m_ItemWidth * m_dpiX,
                Height = m_ItemHeight * m_dpiY,
                FontSize = 12 * m_dpiX,
                Foreground = Brushes.White,
                Background = m_RowBrush,
                VerticalContentAlignment = VerticalAlignment.Center
            };
            row.MouseEnter += (sender, e) => row.Background = m_RowOverBrush;
            row.MouseLeave += (sender, e) => row.Background = m_RowBrush;
            // The row's handler runs before the list's, so the list's handlers read this row.
            row.MouseLeftButtonUp += (sender, e) =>
            {
                m_SelectedItem = text;
                Visibility = Visibility.Hidden;
            };
            Children.Add(row);
        }
    }
}
