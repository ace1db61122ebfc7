/*
 * Carries the details of a mouse press on the audio combo control through a routed event: the
 * click count, which area of the control was hit, the point and the button that changed.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Braveren.AppFramework.WPF
{
    public class AudioComboMouseButtonEventArgs : RoutedEventArgs
    {
        public int ClickCount
        {
            get;
            set;
        }

        public AudioComboKnobClickedArea ClickedArea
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

        /// <summary>
        /// Passes routedEvent to the base, so the same argument type serves each knob event that
        /// uses this handler type.
        /// </summary>
        public AudioComboMouseButtonEventArgs(RoutedEvent routedEvent, int clickCount, AudioComboKnobClickedArea clickedArea, Point clickedPoint, MouseButton changedButton)
            : base(routedEvent)
        {
            ClickCount = clickCount;
            ClickedArea = clickedArea;
            ClickedPoint = clickedPoint;
            ChangedButton = changedButton;
        }
    }
}
