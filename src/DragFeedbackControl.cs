/*
 * Builds the drag image from the dragged elements. For each element, a rectangle the size of its
 * current RenderSize is filled with a VisualBrush of it and added to Items.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Braveren.AppFramework.WPF
{
    /// <summary>
    /// The drag image: a live picture of each dragged element, stacked. Count is the number of
    /// items being dragged.
    /// </summary>
    public class DragFeedbackControl : ItemsControl
    {
        static DragFeedbackControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DragFeedbackControl), new FrameworkPropertyMetadata(typeof(DragFeedbackControl)));
        }

        public DragFeedbackControl(List<UIElement> elements, int count)
        {
            // Stored as given, apart from the elements list, so it can differ from Items.Count.
            Count = count;
            foreach (UIElement element in elements)
            {
                Rectangle picture = new Rectangle();
                picture.Width = element.RenderSize.Width;
                picture.Height = element.RenderSize.Height;
                // The absolute Viewbox maps the element's own area onto the rectangle one to one,
                // so a 120×30 element shows at 120×30, unscaled.
                picture.Fill = new VisualBrush(element) { Viewbox = new Rect(element.RenderSize), ViewboxUnits = BrushMappingMode.Absolute };
                Items.Add(picture);
            }
        }

        public int Count { get; private set; }
    }
}
