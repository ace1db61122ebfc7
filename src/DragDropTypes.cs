using System;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace Braveren.AppFramework.WPF
{
    /// <summary>
    /// What may be dragged and how. SettingsAccordion uses the DH names, SettingsExpandersList the
    /// others; each pair is the same bit.
    /// </summary>
    [Flags]
    public enum DragFlags
    {
        DHNone = 0,
        DHMove = 1,
        DHCopy = 2,
        DHItemDrag = 4,
        DHSource = 8,
        DHItemImage = 16,
        DHData = 32,
        Drag = DHMove,
        Copy = DHCopy,
        Self = DHItemDrag,
        WithinParentElement = DHSource,
        WithinParentElementGroup = DHItemImage,
        WithinApplication = DHData
    }

    /// <summary>
    /// Where a drop may land: on the control's empty area, onto an item, or beside one of its sides.
    /// SettingsAccordion uses the DF names, SettingsExpandersList the others.
    /// </summary>
    [Flags]
    public enum DropFlags
    {
        DFNone = 0,
        DFOnControl = 1,
        DFOnTarget = 2,
        DFBefore = 4,
        DFAfter = 8,
        DFLeft = 16,
        DFRight = 32,
        None = DFNone,
        Self = DFOnControl,
        Append = DFOnTarget,
        DockLeft = DFBefore,
        DockRight = DFAfter,
        DockTop = DFLeft,
        DockBottom = DFRight,
        AllDockModes = DockLeft | DockRight | DockTop | DockBottom
    }

    [Flags]
    public enum ControlDropFlags
    {
        None = 0
    }

    public delegate void CanDragEventHandler(object sender, CanDragEventArgs e);
    public delegate void DraggingEventHandler(object sender, DraggingEventArgs e);
    public delegate void CanDropEventHandler(object sender, DropEventArgs e);
    public delegate void DroppedEventHandler(object sender, DropEventArgs e);

    /// <summary>
    /// Raised on a left press; a drag can start from it only if a handler sets CanDrag.
    /// </summary>
    public class CanDragEventArgs : EventArgs
    {
        public MouseButtonEventArgs MouseButtonEventArgs { get; set; }
        public object RelatedSource { get; set; }
        public bool CanDrag { get; set; }
        public bool Handled { get; set; }
    }

    /// <summary>
    /// BeginDrag handlers fill in the DataObject, the AllowedEffects and the DragFeedback, which is
    /// shown with DragFeedbackOffset (a point of the feedback) under the pointer.
    /// </summary>
    public class DraggingEventArgs : EventArgs
    {
        public object RelatedSource { get; set; }
        public MouseEventArgs MouseEventArgs { get; set; }
        public UIElement DragFeedback { get; set; }
        public Point DragFeedbackOffset { get; set; }
        public IDataObject DataObject { get; set; }
        public DragDropEffects AllowedEffects { get; set; }
    }

    /// <summary>
    /// Handlers set RelatedTarget and DropFlags (where the drop lands) and FeedbackDropFlags (what
    /// the drop feedback shows); Dropped receives them as the last drag-over left them.
    /// </summary>
    public class DropEventArgs : EventArgs
    {
        public DragEventArgs DragEventArgs { get; set; }
        public object RelatedTarget { get; set; }
        public DropFlags DropFlags { get; set; }
        public DropFlags FeedbackDropFlags { get; set; }
        public DropFlags AllowDropFlags { get; set; }
        public bool Handled { get; set; }
    }

    /// <summary>
    /// Shows one element at Location (in the adorned element's coordinates) at its desired size,
    /// above everything else and invisible to hit testing, so drops still reach what is beneath.
    /// </summary>
    internal class DragDropAdorner : Adorner
    {
        private readonly UIElement _child;
        private Point _location;

        public DragDropAdorner(UIElement adornedElement, UIElement child)
            : base(adornedElement)
        {
            _child = child;
            IsHitTestVisible = false;
            AddVisualChild(child);
        }

        public UIElement Child
        {
            get { return _child; }
        }

        public Point Location
        {
            get { return _location; }
            set { _location = value; InvalidateArrange(); }
        }

        /// <summary>
        /// Takes the adorner out of the layer it was added to.
        /// </summary>
        public void Remove()
        {
            AdornerLayer layer = VisualTreeHelper.GetParent(this) as AdornerLayer;
            if (layer != null)
            {
                layer.Remove(this);
            }
        }

        protected override int VisualChildrenCount
        {
            get { return 1; }
        }

        protected override Visual GetVisualChild(int index)
        {
            return _child;
        }

        protected override Size MeasureOverride(Size constraint)
        {
            _child.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            return AdornedElement.RenderSize;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            _child.Arrange(new Rect(_location, _child.DesiredSize));
            return finalSize;
        }
    }
}
