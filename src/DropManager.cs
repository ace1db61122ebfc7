using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Braveren.AppFramework.WPF
{
    /// <summary>
    /// Makes its owner accept drops. DragEnter raises CanDrop, DragOver CanDropRepeated and Drop
    /// Dropped; the handlers set where the drop lands and may refuse it through the
    /// DragEventArgs' Effects. While a drop is possible, a feedback element styled by
    /// DropFeedBackStyle marks FeedbackDropFlags on RelatedTarget.
    /// </summary>
    public class DropManager
    {
        private static readonly ComponentResourceKey DefaultFeedBackStyleKey = new ComponentResourceKey(typeof(DropManager), "DropFeedBackStyle");

        public event CanDropEventHandler CanDrop;
        public event CanDropEventHandler CanDropRepeated;
        public event DroppedEventHandler Dropped;

        private readonly UIElement _owner;
        private DropEventArgs _last;
        private DragDropAdorner _feedback;

        public DropManager(UIElement owner)
        {
            _owner = owner;
            owner.AllowDrop = true;
            owner.DragEnter += OnDragEnter;
            owner.DragOver += OnDragOver;
            owner.DragLeave += OnDragLeave;
            owner.Drop += OnDrop;
        }

        public DropFlags AllowDropFlags { get; set; }
        public ControlDropFlags ControlDropFlags { get; set; }
        public Style DropFeedBackStyle { get; set; }

        private void OnDragEnter(object sender, DragEventArgs e)
        {
            _last = CreateArgs(e);
            if (CanDrop != null)
            {
                CanDrop(_owner, _last);
            }
            ShowFeedback(_last);
        }

        private void OnDragOver(object sender, DragEventArgs e)
        {
            _last = CreateArgs(e);
            if (CanDropRepeated != null)
            {
                CanDropRepeated(_owner, _last);
            }
            ShowFeedback(_last);
        }

        private void OnDragLeave(object sender, DragEventArgs e)
        {
            RemoveFeedback();
        }

        /// <summary>
        /// Dropped gets the target, the flags and the effect that the last drag-over settled on.
        /// </summary>
        private void OnDrop(object sender, DragEventArgs e)
        {
            RemoveFeedback();
            DropEventArgs args = CreateArgs(e);
            if (_last != null)
            {
                e.Effects = _last.DragEventArgs.Effects;
                args.RelatedTarget = _last.RelatedTarget;
                args.DropFlags = _last.DropFlags;
                args.FeedbackDropFlags = _last.FeedbackDropFlags;
                _last = null;
            }
            if (Dropped != null)
            {
                Dropped(_owner, args);
            }
        }

        /// <summary>
        /// Ctrl copies and anything else moves, as far as the drag source allows. The drag event
        /// is marked handled, so an owner further up does not handle it again.
        /// </summary>
        private DropEventArgs CreateArgs(DragEventArgs e)
        {
            DragDropEffects wanted = (e.KeyStates & DragDropKeyStates.ControlKey) != 0 ? DragDropEffects.Copy : DragDropEffects.Move;
            e.Effects = (e.AllowedEffects & wanted) != 0 ? wanted : e.AllowedEffects;
            e.Handled = true;
            DropEventArgs args = new DropEventArgs();
            args.DragEventArgs = e;
            args.AllowDropFlags = AllowDropFlags;
            return args;
        }

        /// <summary>
        /// The feedback covers the third of the target beside the named side, or the whole target.
        /// </summary>
        private void ShowFeedback(DropEventArgs e)
        {
            UIElement target = e.RelatedTarget as UIElement;
            if (target == null || e.FeedbackDropFlags == DropFlags.None || e.DragEventArgs.Effects == DragDropEffects.None)
            {
                RemoveFeedback();
                return;
            }
            if (_feedback == null || _feedback.AdornedElement != target)
            {
                RemoveFeedback();
                AdornerLayer layer = AdornerLayer.GetAdornerLayer(target);
                if (layer == null)
                {
                    return;
                }
                Control control = new Control();
                if (DropFeedBackStyle != null)
                {
                    control.Style = DropFeedBackStyle;
                }
                else
                {
                    control.SetResourceReference(FrameworkElement.StyleProperty, DefaultFeedBackStyleKey);
                }
                _feedback = new DragDropAdorner(target, control);
                layer.Add(_feedback);
            }

            Rect zone = new Rect(target.RenderSize);
            switch (e.FeedbackDropFlags)
            {
                case DropFlags.DockLeft:
                    zone.Width /= 3;
                    break;
                case DropFlags.DockRight:
                    zone.X = zone.Width * 2 / 3;
                    zone.Width /= 3;
                    break;
                case DropFlags.DockTop:
                    zone.Height /= 3;
                    break;
                case DropFlags.DockBottom:
                    zone.Y = zone.Height * 2 / 3;
                    zone.Height /= 3;
                    break;
            }
            Control feedback = (Control)_feedback.Child;
            feedback.Width = zone.Width;
            feedback.Height = zone.Height;
            _feedback.Location = zone.Location;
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
