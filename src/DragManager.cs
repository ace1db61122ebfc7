/*
 * Turns low-level requests from an owner element into a drag-and-drop operation with a drag image.
 * OnRequestBeginDrag asks CanDrag and records the source, press point and grab offset.
 * OnRequestDrag waits for the pointer to leave the drag threshold, then runs BeginDrag, the
 * blocking DoDragDrop and EndDrag. While the drag runs, GiveFeedback moves an adorner that follows
 * the cursor. The _pressed flag links these handlers: only an accepted press arms a drag, and the
 * first of a threshold move, a release or a lost button clears it.
 */
using System;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;

namespace Braveren.AppFramework.WPF
{
    /// <summary>
    /// Starts drags from its owner. The owner raises RequestBeginDragEvent on a left press and
    /// RequestDragEvent on mouse moves. A press that CanDrag accepts becomes a drag once the
    /// pointer moves past the system drag distance (BeginDrag, DoDragDrop, EndDrag), or raises
    /// NoDrag when released first. BeginDrag's DragFeedback follows the pointer meanwhile.
    /// </summary>
    public class DragManager
    {
        public static readonly RoutedEvent RequestBeginDragEvent = EventManager.RegisterRoutedEvent("RequestBeginDrag", RoutingStrategy.Direct, typeof(RoutedEventHandler), typeof(DragManager));
        public static readonly RoutedEvent RequestDragEvent = EventManager.RegisterRoutedEvent("RequestDrag", RoutingStrategy.Direct, typeof(RoutedEventHandler), typeof(DragManager));

        public class RequestBeginDragEventArgs : RoutedEventArgs
        {
            public RequestBeginDragEventArgs(RoutedEvent routedEvent)
                : base(routedEvent)
            {
            }

            public MouseButtonEventArgs MouseDownEventArgs { get; set; }
        }

        public class RequestDragEventArgs : RoutedEventArgs
        {
            public RequestDragEventArgs(RoutedEvent routedEvent)
                : base(routedEvent)
            {
            }

            public MouseEventArgs MouseEventArgs { get; set; }
        }

        public event CanDragEventHandler CanDrag;
        public event DraggingEventHandler BeginDrag;
        public event DraggingEventHandler EndDrag;
        public event DraggingEventHandler NoDrag;

        /// <summary>
        /// Owner whose routed events feed this manager; every raised event uses it as the sender.
        /// </summary>
        private readonly UIElement _owner;
        /// <summary>
        /// True from an accepted press until the drag starts, the button is released, or a move
        /// sees the button up.
        /// </summary>
        private bool _pressed;
        private object _source;
        /// <summary>
        /// Press position in owner coordinates; the drag threshold is measured from it.
        /// </summary>
        private Point _pressPoint;
        /// <summary>
        /// Grab point relative to the source element, later replaced by the offset BeginDrag
        /// settles on.
        /// </summary>
        private Point _offset;
        private DragDropAdorner _feedback;

        public DragManager(UIElement owner)
        {
            _owner = owner;
            owner.AddHandler(RequestBeginDragEvent, new RoutedEventHandler(OnRequestBeginDrag));
            owner.AddHandler(RequestDragEvent, new RoutedEventHandler(OnRequestDrag));
            // The true argument makes the handler run even when a child element already handled
            // the release, so an armed press is never left waiting.
            owner.AddHandler(UIElement.MouseLeftButtonUpEvent, new MouseButtonEventHandler(OnMouseLeftButtonUp), true);
            // GiveFeedback is raised repeatedly on the drag source while DoDragDrop runs, which is
            // what keeps the drag image moving.
            owner.GiveFeedback += OnGiveFeedback;
        }

        private void OnRequestBeginDrag(object sender, RoutedEventArgs e)
        {
            // The cast requires that the owner raised the event with RequestBeginDragEventArgs;
            // other args throw here.
            MouseButtonEventArgs mouse = ((RequestBeginDragEventArgs)e).MouseDownEventArgs;
            CanDragEventArgs args = new CanDragEventArgs();
            args.MouseButtonEventArgs = mouse;
            if (CanDrag != null)
            {
                CanDrag(_owner, args);
            }
            // With no CanDrag handler, args.CanDrag keeps its default, so whether a press arms a
            // drag then depends on CanDragEventArgs.
            _pressed = args.CanDrag;
            _source = args.RelatedSource;
            _pressPoint = mouse.GetPosition(_owner);
            // By default the source is held, in the drag image, where it was grabbed.
            IInputElement source = _source as IInputElement;
            // A source that is not an IInputElement gets a zero offset, so the image's top-left
            // corner sits at the cursor.
            _offset = source != null ? mouse.GetPosition(source) : new Point();
        }

        private void OnRequestDrag(object sender, RoutedEventArgs e)
        {
            MouseEventArgs mouse = ((RequestDragEventArgs)e).MouseEventArgs;
            if (!_pressed)
            {
                return;
            }
            // The button was released without the up event reaching the owner, so the press is
            // dropped quietly and NoDrag is not raised.
            if (mouse.LeftButton != MouseButtonState.Pressed)
            {
                _pressed = false;
                return;
            }
            Vector moved = mouse.GetPosition(_owner) - _pressPoint;
            // Both axes must stay inside their distances to wait. If both distances were 4, a move
            // of (3, -2) stays a press and a move of (0, 5) starts the drag.
            if (Math.Abs(moved.X) < SystemParameters.MinimumHorizontalDragDistance && Math.Abs(moved.Y) < SystemParameters.MinimumVerticalDragDistance)
            {
                return;
            }
            // Cleared before the drag starts, so later move requests do nothing until the next
            // accepted press.
            _pressed = false;

            DraggingEventArgs args = new DraggingEventArgs();
            args.RelatedSource = _source;
            args.MouseEventArgs = mouse;
            // BeginDrag sees the grab offset and may change it, together with DragFeedback,
            // DataObject and AllowedEffects.
            args.DragFeedbackOffset = _offset;
            if (BeginDrag != null)
            {
                BeginDrag(_owner, args);
            }
            ShowFeedback(args.DragFeedback, args.DragFeedbackOffset);
            // DoDragDrop blocks until the drop completes or is cancelled, so the image is removed
            // and EndDrag raised only after the drag is over. A null DataObject becomes an empty
            // one.
            DragDrop.DoDragDrop(_owner, args.DataObject ?? new DataObject(), args.AllowedEffects);
            RemoveFeedback();
            if (EndDrag != null)
            {
                EndDrag(_owner, args);
            }
        }

        private void OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (!_pressed)
            {
                return;
            }
            _pressed = false;
            DraggingEventArgs args = new DraggingEventArgs();
            args.RelatedSource = _source;
            args.MouseEventArgs = e;
            if (NoDrag != null)
            {
                NoDrag(_owner, args);
            }
        }

        /// <summary>
        /// The feedback goes in the window's top adorner layer, so it is not clipped by the owner
        /// or a scroll viewer around it.
        /// </summary>
        private void ShowFeedback(UIElement feedback, Point offset)
        {
            Window window = Window.GetWindow(_owner);
            // The window's content is used when it is a UIElement; otherwise the owner is adorned.
            UIElement root = window != null && window.Content is UIElement ? (UIElement)window.Content : _owner;
            AdornerLayer layer = AdornerLayer.GetAdornerLayer(root);
            // Without an image or an adorner layer, no image is shown but the drag still runs.
            if (feedback == null || layer == null)
            {
                return;
            }
            _offset = offset;
            _feedback = new DragDropAdorner(root, feedback);
            layer.Add(_feedback);
            MoveFeedback();
        }

        private void OnGiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
            if (_feedback != null)
            {
                MoveFeedback();
            }
        }

        private void MoveFeedback()
        {
            // WPF does not update the mouse position while DoDragDrop runs; the cursor's is read
            // instead (in screen pixels, which PointFromScreen converts).
            System.Drawing.Point cursor = System.Windows.Forms.Control.MousePosition;
            // The cursor point in the adorned element's coordinates minus the offset keeps the
            // grab point under the cursor. For example, a cursor at (120, 80) with offset (10, 5)
            // places the image at (110, 75).
            _feedback.Location = _feedback.AdornedElement.PointFromScreen(new Point(cursor.X, cursor.Y)) - (Vector)_offset;
        }

        private void RemoveFeedback()
        {
            if (_feedback != null)
            {
                _feedback.Remove();
                _feedback = null;
            }
        }
    }
}
