using System.Windows.Controls;
using System.Windows.Input;

namespace Utilities.Media2D
{
    /// <summary>
    /// What the picture buttons share: they follow the mouse and IsEnabled, and show a picture for
    /// each state. They handle no mouse event themselves, so that MouseLeftButtonDown and Up reach
    /// the handlers that callers attach, and they take the focus, so that keys reach KeyUp and
    /// KeyDown.
    /// </summary>
    public abstract class CStateButton : Grid
    {
        /// <summary>
        /// The states, in the order of each button's pictures.
        /// </summary>
        protected const int m_int_Normal = 0, m_int_Over = 1, m_int_Pressed = 2, m_int_Disabled = 3;

        private bool m_bIsOver, m_bIsPressed;

        protected CStateButton()
        {
            Focusable = true;
            IsEnabledChanged += (sender, e) => ShowState();
        }

        /// <summary>
        /// The state now: disabled, pressed, mouse over or normal.
        /// </summary>
        protected int State
        {
            get { return !IsEnabled ? m_int_Disabled : m_bIsPressed ? m_int_Pressed : m_bIsOver ? m_int_Over : m_int_Normal; }
        }

        /// <summary>
        /// Shows the pictures of the state now.
        /// </summary>
        protected abstract void ShowState();

        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            m_bIsOver = true;
            ShowState();
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            m_bIsOver = false;
            m_bIsPressed = false;
            ShowState();
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            m_bIsPressed = true;
            Focus();
            ShowState();
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            m_bIsPressed = false;
            ShowState();
        }
    }
}
