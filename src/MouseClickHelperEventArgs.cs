using System;
using System.Windows;
using System.Windows.Input;

namespace Braveren.AppFramework.WPF
{
    /// <summary>
    /// Data for a press and release of a mouse button without a drag in between.
    /// </summary>
    public class MouseClickHelperEventArgs : EventArgs
    {
        public int ClickCount
        {
            get;
            set;
        }

        public Point ClickedPoint
        {
            get;
            set;
        }

        public MouseButton ChangedButton
        {
            get;
            set;
        }

        public MouseClickHelperEventArgs(int clickCount, Point clickedPoint, MouseButton changedButton)
        {
            ClickCount = clickCount;
            ClickedPoint = clickedPoint;
            ChangedButton = changedButton;
        }
    }
}
