/*
 * Accordion that remembers a wanted selection across item changes and offers configurable drag and
 * drop of its items. DesiredSelectedIndex mirrors non-negative selections and is used to restore
 * SelectedIndex after item changes. Mouse input goes to a DragManager as request events, and its
 * callbacks build feedback visuals, a DataObject and allowed effects from AllowDragFlags; a
 * DropManager's callbacks classify the drop zone. When Move or Copy is allowed, each drag is
 * stamped with a fresh Guid, so a drop of that same drag is handled here by reordering
 * ItemsSource, while other drags go to the CanDrop and Dropped events.
 */
namespace Braveren.AppFramework.WPF
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Collections;
    using System.Collections.Specialized;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Reflection;

    public class SettingsAccordion : Accordion
    {
        /// <summary>
        /// Private data format under which OnBeginDrag stores the Guid of a self-handled drag; the
        /// drop handlers look for it to recognise their own drag.
        /// </summary>
        private const string _DragHandleSelfFormatString = "DragHandleSelfAccordion";
        /// <summary>
        /// True only while base.OnItemsChanged runs, so selection changes the base class makes
        /// during that call are not copied into DesiredSelectedIndex.
        /// </summary>
        private bool _isCollectionChanging;

        #region Fields
        /// <summary>
        /// Read directly by the drag handlers; unlike the drop flags, it is not passed on to the
        /// DragManager.
        /// </summary>
        private DragFlags _AllowDragFlags;
        private DragManager _DragManager;
        private DropFlags _AllowDropFlags;
        private ControlDropFlags _ControlDropFlags;
        private DropManager _DropManager;
        /// <summary>
        /// Guid of the latest self-handled drag started here; a drop counts as the control's own
        /// only if its data carries this exact value, so an earlier drag's stamp does not match.
        /// </summary>
        private Guid _DragHandleSelfID;
        /// <summary>
        /// Format of the dragged item list; the same key builds it in OnBeginDrag and reads it back
        /// in DragHandleSelfDropped.
        /// </summary>
        private string _DragDataFormat = "BraverenAccordionSelection";
        #endregion

        #region DependencyProperties
        /// <summary>
        /// Private property, default -1, holding the index to restore; its change callback pushes
        /// it into SelectedIndex, and its coerce callback selects it at once when nothing is
        /// selected.
        /// </summary>
        private static readonly DependencyProperty DesiredSelectedIndexProperty = DependencyProperty.Register("DesiredSelectedIndex",
                                                                                                              typeof(int),
                                                                                                              typeof(SettingsAccordion),
                                                                                                              new FrameworkPropertyMetadata(-1, OnDesiredSelectedIndexChanged, OnDesiredSelectedIndexCoerceValue));
        public static readonly DependencyProperty DragFeedBackStyleProperty = DependencyProperty.Register("DragFeedBackStyle",
                                                                                                           typeof(Style),
                                                                                                           typeof(SettingsAccordion),
                                                                                                           new UIPropertyMetadata(null));

        public static readonly DependencyProperty DropFeedBackStyleProperty = DependencyProperty.Register("DropFeedBackStyle",
                                                                                                          typeof(Style),
                                                                                                          typeof(SettingsAccordion),
                                                                                                          new FrameworkPropertyMetadata(null,
                                                                                                                                        FrameworkPropertyMetadataOptions.None,
                                                                                                                                        OnDropFeedBackStyleChanged));
        #endregion
        #region Construction
        public SettingsAccordion()
        {
            this.ContentMinHeight = 200F;

            // Both managers take this control and report back through these callbacks, which the
            // handlers below turn into the public events.
            _DragManager = new DragManager(this);
            _DragManager.CanDrag += OnCanDragCore;
            _DragManager.BeginDrag += OnBeginDrag;
            _DragManager.EndDrag += OnEndDrag;
            _DragManager.NoDrag += OnNoDrag;

            _DropManager = new DropManager(this);
            _DropManager.CanDrop += OnCanDropCore;
            _DropManager.CanDropRepeated += OnCanDropRepeatedCore;
            _DropManager.Dropped += OnDroppedCore;

            // Registered with handledEventsToo set, so the drag requests are still raised when a
            // child such as an item header has already marked the mouse event handled.
            this.AddHandler(SettingsAccordion.MouseLeftButtonDownEvent, new MouseButtonEventHandler(OnMouseLeftButtonDownHandled), true);
            this.AddHandler(SettingsAccordion.MouseMoveEvent, new MouseEventHandler(OnMouseMoveHandled), true);
        }
        #endregion

        #region Internal Methods
        /// <summary>
        /// Records the selection as the desired index but ignores -1 and changes made during
        /// base.OnItemsChanged, so clearing the selection or an items update does not erase the
        /// remembered index here.
        /// </summary>
        protected override void OnSelectedItemChanged(SelectionChangedEventArgs e)
        {
            if (SelectedIndex >= 0 && !_isCollectionChanging)
                DesiredSelectedIndex = SelectedIndex;
        }
        #endregion

        #region DependencyProperties Accessors
        public int DesiredSelectedIndex
        {
            get
            {
                return (int)GetValue(DesiredSelectedIndexProperty);
            }
            set
            {
                // Skipping equal values avoids SetValue, and with it the coerce and change
                // callbacks, when nothing changes.
                if (value != DesiredSelectedIndex)
                {
                    SetValue(DesiredSelectedIndexProperty, value);
                }
            }
        }
        #endregion

        #region DependencyProperties Handlers
        private static void OnDesiredSelectedIndexChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SettingsAccordion sa = d as SettingsAccordion;
            // Writes only when the two differ; the resulting selection change sets
            // DesiredSelectedIndex to the same value, which its setter then skips, ending the
            // round trip.
            if ((null != sa) && (sa.SelectedIndex != sa.DesiredSelectedIndex))
            {
                sa.SelectedIndex = sa.DesiredSelectedIndex;
            }
        }

        private static object OnDesiredSelectedIndexCoerceValue(DependencyObject d, object value)
        {
            SettingsAccordion sa = d as SettingsAccordion;
            // Selects the value as a side effect when nothing is selected; the value itself is
            // returned unchanged, so coercion does not alter the stored index.
            if ((null != sa) && (sa.SelectedIndex == -1) && (value is int) && ((int)value >= 0))
            {
                sa.SelectedIndex = (int)value;
            }
            return value;
        }
        #endregion

        /// <summary>
        /// If nothing is selected and the change is not an Add, the desired index is selected only
        /// for the base call; whatever index base.OnItemsChanged leaves selected is then saved and
        /// the selection cleared again, so the control stays unselected. In the other cases, an
        /// empty selection is refilled from the desired index and a live one is recorded.
        /// </summary>
        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            bool justAdded = false;
            if((SelectedIndex == -1) && (e.Action != NotifyCollectionChangedAction.Add))
            {
                justAdded = true;
                SelectedIndex = DesiredSelectedIndex;
            }

            _isCollectionChanging = true;
            base.OnItemsChanged(e);
            _isCollectionChanging = false;

            // Example: desired index 3 with nothing selected and a Remove arriving; index 3 is
            // selected for the base call, the index still selected afterwards becomes the new
            // desired index, and SelectedIndex returns to -1.
            if(justAdded)
            {
                if(SelectedIndex != -1)
                {
                    DesiredSelectedIndex = SelectedIndex;
                    SelectedIndex = -1;
                }
            }
            else
            {
                // If the base call cleared the selection, the remembered index is reapplied; a
                // remembered -1 leaves it cleared.
                if(SelectedIndex == -1)
                {
                    SelectedIndex = DesiredSelectedIndex;
                }
                else
                {
                    DesiredSelectedIndex = SelectedIndex;
                }
            }
        }

        #region Events
        /// <summary>
        /// Raised by OnCanDrag with the pressed AccordionItem in RelatedSource; with no subscriber,
        /// OnCanDrag allows the drag.
        /// </summary>
        public event CanDragEventHandler CanDrag;

        public virtual event DraggingEventHandler BeginDrag;

        public event DraggingEventHandler EndDrag;

        /// <summary>
        /// Asked only for drags that are not this control's own; with no subscriber, those drops
        /// are refused.
        /// </summary>
        public event CanDropEventHandler CanDrop;

        /// <summary>
        /// Raised for every drop that DragHandleSelfDropped does not claim.
        /// </summary>
        public event DroppedEventHandler Dropped;
        #endregion

        #region Properties
        public DragFlags AllowDragFlags
        {
            get
            {
                return _AllowDragFlags;
            }
            set
            {
                _AllowDragFlags = value;
            }
        }

        public DropFlags AllowDropFlags
        {
            get
            {
                return _AllowDropFlags;
            }
            set
            {
                _AllowDropFlags = value;
                // Forwarded so the DropManager works with the same flags.
                _DropManager.AllowDropFlags = _AllowDropFlags;
            }
        }

        public ControlDropFlags ControlDropFlags
        {
            get
            {
                return _ControlDropFlags;
            }
            set
            {
                _ControlDropFlags = value;
                _DropManager.ControlDropFlags = _ControlDropFlags;
            }
        }

        public string DragDataFormat
        {
            get
            {
                return _DragDataFormat;
            }
            set
            {
                // Null and empty are rejected because the value is the key used to store and fetch
                // the dragged items.
                if (String.IsNullOrEmpty(value))
                    throw new ArgumentException("DragDataFormat must be a valid non empty string.");
                _DragDataFormat = value;
            }
        }

        /// <summary>
        /// True when Move or Copy is allowed; in that case the control stamps its drags and handles
        /// drops of them itself.
        /// </summary>
        private bool IsDragHandleSelf
        {
            get
            {
                return ((DragFlags.DHMove | DragFlags.DHCopy) & _AllowDragFlags) != DragFlags.DHNone;
            }
        }

        public Style DragFeedBackStyle
        {
            get
            {
                return (Style)GetValue(DragFeedBackStyleProperty);
            }
            set
            {
                SetValue(DragFeedBackStyleProperty, value);
            }
        }

        public Style DropFeedBackStyle
        {
            get
            {
                return (Style)GetValue(DropFeedBackStyleProperty);
            }
            set
            {
                SetValue(DropFeedBackStyleProperty, value);
            }
        }

        static void OnDropFeedBackStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SettingsAccordion sa = (SettingsAccordion)d;
            // Forwarded to the DropManager on each change, whereas DragFeedBackStyle is read when
            // each drag begins.
            sa._DropManager.DropFeedBackStyle = e.NewValue as Style;
        }
        #endregion

        #region Drag And Drop
        /// <summary>
        /// Turns a left press, even one already handled, into the DragManager's begin-drag request
        /// event raised from this control; mouse moves below are forwarded the same way.
        /// </summary>
        protected virtual void OnMouseLeftButtonDownHandled(object sender, MouseButtonEventArgs e)
        {
            DragManager.RequestBeginDragEventArgs requestBeginDragEventArgs = new DragManager.RequestBeginDragEventArgs(DragManager.RequestBeginDragEvent);
            requestBeginDragEventArgs.MouseDownEventArgs = e;
            RaiseEvent(requestBeginDragEventArgs);
        }

        void OnMouseMoveHandled(object sender, MouseEventArgs e)
        {
            DragManager.RequestDragEventArgs requestDragEventArgs = new DragManager.RequestDragEventArgs(DragManager.RequestDragEvent);
            requestDragEventArgs.MouseEventArgs = e;
            RaiseEvent(requestDragEventArgs);
        }

        #region Drag
        /// <summary>
        /// Without DHItemDrag, the args are marked handled without setting CanDrag. Otherwise, the
        /// press is traced to an AccordionButton and the AccordionItem holding it, which becomes
        /// RelatedSource for the rest of the drag; a press outside any item returns with the args
        /// untouched.
        /// </summary>
        void OnCanDragCore(object sender, CanDragEventArgs e)
        {
            if((DragFlags.DHItemDrag & _AllowDragFlags) == DragFlags.DHNone)
            {
                e.Handled = true;
                return;
            }

            if (e.MouseButtonEventArgs.OriginalSource is Visual)
            {
                AccordionButton button = VisualTree.FindAncestorOrSelf(e.MouseButtonEventArgs.OriginalSource as DependencyObject, typeof(AccordionButton), typeof(AccordionItem)) as AccordionButton;
                AccordionItem accordionItem = VisualTree.FindAssignableParent<AccordionItem>(button, true);
                if (accordionItem == null)
                {
                    return;
                }

                e.RelatedSource = accordionItem;
                OnCanDrag(this, e);
            }
        }

        protected virtual void OnCanDrag(object sender, CanDragEventArgs e)
        {
            if (CanDrag != null)
            {
                CanDrag(sender, e);
            }
            else
            {
                e.CanDrag = true;
                e.Handled = true;
            }
        }

        /// <summary>
        /// Builds the drag from AllowDragFlags in a fixed order: feedback visual, data, allowed
        /// effects, the BeginDrag event, then the Guid stamp. The stamp comes last so it lands on
        /// whatever DataObject a BeginDrag subscriber leaves in place.
        /// </summary>
        protected virtual void OnBeginDrag(object sender, DraggingEventArgs e)
        {
            bool isDHSource = ((DragFlags.DHSource & _AllowDragFlags) != DragFlags.DHNone);
            bool isDHItemImage = ((DragFlags.DHItemImage & _AllowDragFlags) != DragFlags.DHNone);
            if (isDHSource || isDHItemImage)
            {
                List<UIElement> list = new List<UIElement>();
                AccordionItem accordionItem = e.RelatedSource as AccordionItem;
                if (accordionItem != null)
                {
                    // DHSource takes precedence over DHItemImage: the whole item is shown;
                    // otherwise only the first visual child of the item's ContentPresenter is
                    // shown.
                    if(isDHSource)
                    {
                        list.Add(accordionItem);
                    }
                    else if(isDHItemImage)
                    {
                        ContentPresenter contentPresenter = VisualTree.FindAssignableChild<ContentPresenter>(accordionItem);
                        if (contentPresenter != null)
                        {
                            int count = VisualTreeHelper.GetChildrenCount(contentPresenter);
                            if(count > 0)
                            {
                                FrameworkElement fe = VisualTreeHelper.GetChild(contentPresenter, 0) as FrameworkElement;
                                if (fe != null)
                                {
                                    list.Add(fe);

                                    Point p = e.MouseEventArgs.GetPosition(fe);
                                    // Keeps the pointer's horizontal position inside the visual
                                    // and centres it vertically; for example, a press at (40, 5)
                                    // on a 30-high visual gives offset (40, 15).
                                    e.DragFeedbackOffset = new Point(p.X, fe.ActualHeight / 2);
                                }
                            }
                        }
                    }
                }
                if (list.Count > 0)
                {
                    // Feedback is created only when a visual was found; otherwise DragFeedback is
                    // left as it was.
                    DragFeedbackControl dragFeedbackControl = new DragFeedbackControl(list, list.Count);
                    if (DragFeedBackStyle != null)
                    {
                        dragFeedbackControl.Style = DragFeedBackStyle;
                    }
                    e.DragFeedback = dragFeedbackControl;
                }
            }
            // The payload is an ObservableCollection holding the data item of the dragged
            // container, stored under DragDataFormat; with no item, it is an empty collection.
            bool isDHData = (DragFlags.DHData & _AllowDragFlags) == DragFlags.DHData;
            if (isDHData)
            {
                ObservableCollection<object> list = new ObservableCollection<object>();
                AccordionItem accordionItem = e.RelatedSource as AccordionItem;
                if (accordionItem != null)
                {
                    list.Add(ItemContainerGenerator.ItemFromContainer(accordionItem));
                }
                e.DataObject = new DataObject(_DragDataFormat, list);
            }
            if ((DragFlags.DHMove & _AllowDragFlags) == DragFlags.DHMove)
            {
                e.AllowedEffects |= DragDropEffects.Move; 
            }
            if ((DragFlags.DHCopy & _AllowDragFlags) == DragFlags.DHCopy)
            {
                e.AllowedEffects |= DragDropEffects.Copy; 
            }
            // A BeginDrag subscriber may change the args freely; without one, a data drag that
            // allows neither Move nor Copy is limited to Copy.
            if (BeginDrag != null)
            {
                BeginDrag(sender, e);
            }
            else if (isDHData && !IsDragHandleSelf)
            {
                e.AllowedEffects = DragDropEffects.Copy;
            }
            if(IsDragHandleSelf)
            {
                IDataObject data = e.DataObject;
                if(data != null)
                {
                    // A new Guid per drag, so a later drop matches only the drag that produced it.
                    _DragHandleSelfID = Guid.NewGuid();
                    data.SetData(_DragHandleSelfFormatString, _DragHandleSelfID);
                }
            }
        }

        protected virtual void OnEndDrag(object sender, DraggingEventArgs e)
        {
            if (EndDrag != null)
            {
                EndDrag(sender, e);
            }
        }

        /// <summary>
        /// Runs when a press ends without a drag: with no modifier key held, the pressed item
        /// becomes selected, and clearing the selection first makes a click on the already selected
        /// item still produce a selection change.
        /// </summary>
        void OnNoDrag(object sender, DraggingEventArgs e)
        {
            AccordionItem accordionItem = e.RelatedSource as AccordionItem;
            if (accordionItem != null && Keyboard.Modifiers == ModifierKeys.None)
            {
                SelectedItem = null;
                SelectedItem = ItemContainerGenerator.ItemFromContainer(accordionItem);
            }
        }
        #endregion

        #region Drop
        /// <summary>
        /// The first drop query for a drag is refused outright when AllowDropFlags is DFNone.
        /// Otherwise, the zone is classified and, unless the drag is this control's own, the
        /// decision goes to OnCanDrop.
        /// </summary>
        void OnCanDropCore(object sender, DropEventArgs e)
        {
            if(_AllowDropFlags == DropFlags.DFNone)
            {
                e.DragEventArgs.Effects = DragDropEffects.None;
                e.DragEventArgs.Handled = true;
                return;
            }

            SetupDropEventsArgs(e);

            if(IsDragHandleSelf && DragHandleSelfCanDrop(e))
            {
                return;
            }

            if (_AllowDropFlags != DropFlags.DFNone)
            {
                OnCanDrop(this, e);
            }
        }

        /// <summary>
        /// Repeated while the pointer moves; the zone is recalculated each time because it depends
        /// on the pointer position.
        /// </summary>
        void OnCanDropRepeatedCore(object sender, DropEventArgs e)
        {
            if (IsDragHandleSelf)
            {
                SetupDropEventsArgs(e);
                if (DragHandleSelfCanDrop(e))
                {
                    return;
                }
            }

            if (_AllowDropFlags != DropFlags.DFNone)
            {
                SetupDropEventsArgs(e);
                OnCanDrop(this, e);
            }
            else
            {
                e.DragEventArgs.Effects = DragDropEffects.None;
                e.DragEventArgs.Handled = true;
                e.Handled = true;
            }
        }

        /// <summary>
        /// Own drags are consumed by DragHandleSelfDropped; all others are passed to the Dropped
        /// event.
        /// </summary>
        void OnDroppedCore(object sender, DropEventArgs e)
        {
            if(IsDragHandleSelf && DragHandleSelfDropped(e))
            {
                return;
            }
            OnDropped(this, e);
        }

        protected virtual void OnCanDrop(object sender, DropEventArgs e)
        {
            if (CanDrop != null)
            {
                CanDrop(sender, e);
            }
            else
            {
                // Without a subscriber, foreign drags are refused by allowing no effects.
                e.DragEventArgs.Effects = DragDropEffects.None;
            }
        }

        protected virtual void OnDropped(object sender, DropEventArgs e)
        {
            if (Dropped != null)
            {
                Dropped(sender, e);
            }
        }

        /// <summary>
        /// Target and flags come from the element under the pointer: the control itself means a
        /// drop on its empty area, an item means a zone computed by
        /// GetDropFlagsForAccordionItemDrop, and anything else means no drop.
        /// </summary>
        protected virtual void SetupDropEventsArgs(DropEventArgs e)
        {
            e.RelatedTarget = GetRelatedTarget(e.DragEventArgs.OriginalSource);
            if (e.RelatedTarget is SettingsAccordion)
            {
                e.DropFlags = DropFlags.DFOnControl;
                e.FeedbackDropFlags = DropFlags.DFOnControl;
            }
            else if (e.RelatedTarget is AccordionItem)
            {
                e.DropFlags = GetDropFlagsForAccordionItemDrop(e);
                e.FeedbackDropFlags = e.DropFlags;
            }
            else
            {
                e.DropFlags = DropFlags.DFNone;
                e.FeedbackDropFlags = DropFlags.DFNone;
            }
        }

        /// <summary>
        /// Walks up from the drag's original source to the first SettingsAccordion or
        /// AccordionItem; returns null when the source is not a DependencyObject or no such
        /// ancestor exists.
        /// </summary>
        protected virtual object GetRelatedTarget(object source)
        {
            DependencyObject dependencyObject = source as DependencyObject;
            while (dependencyObject != null)
            {
                if (dependencyObject is SettingsAccordion || dependencyObject is AccordionItem)
                {
                    return dependencyObject;
                }
                dependencyObject = VisualTreeHelper.GetParent(dependencyObject);
            }
            return dependencyObject;
        }

        /// <summary>
        /// Before and After split the item's width, Left and Right its height: each allowed side
        /// reserves a third of that dimension, and the remaining rectangle is the on-target area.
        /// Zones are tested in the order on target, before, after, left, right.
        /// </summary>
        protected virtual DropFlags GetDropFlagsForAccordionItemDrop(DropEventArgs e)
        {
            const DropFlags AllowBefore = DropFlags.DFBefore | DropFlags.DFLeft;
            const DropFlags AllowAfter = DropFlags.DFAfter | DropFlags.DFRight;
            const DropFlags AllowRelative = AllowBefore | AllowAfter;

            DropFlags allowDropFlags = e.AllowDropFlags;
            bool isOnTarget = (allowDropFlags & DropFlags.DFOnTarget) != DropFlags.DFNone;
            bool isRelative = (allowDropFlags & AllowRelative) != DropFlags.DFNone;
            // No usable flag gives DFNone; on-target alone gives DFOnTarget wherever the pointer
            // is.
            if(!isOnTarget && !isRelative)
            {
                return DropFlags.DFNone;
            }
            if(isOnTarget && !isRelative)
            {
                return DropFlags.DFOnTarget;
            }
            AccordionItem accordionItem = e.RelatedTarget as AccordionItem;
            if (accordionItem == null)
            {
                return DropFlags.DFNone;
            }

            bool isBefore = (allowDropFlags & DropFlags.DFBefore) != DropFlags.DFNone;
            bool isAfter = (allowDropFlags & DropFlags.DFAfter) != DropFlags.DFNone;
            bool isLeft = (allowDropFlags & DropFlags.DFLeft) != DropFlags.DFNone;
            bool isRight = (allowDropFlags & DropFlags.DFRight) != DropFlags.DFNone;

            Size size = accordionItem.RenderSize;
            Rect rect = new Rect(size);
            double xoffset = size.Width / 3;
            double yoffset = size.Height / 3;

            // Example: a 300 by 90 item with Before and After allowed keeps x 100 to 200 as the
            // middle, so x 50 gives DFBefore, x 150 gives DFOnTarget if allowed, and x 250 gives
            // DFAfter.
            if(isBefore)
            {
                rect.X += xoffset;
                rect.Width -= xoffset;
            }
            if(isAfter)
            {
                rect.Width -= xoffset;
            }
            if(isLeft)
            {
                rect.Y += yoffset;
                rect.Height -= yoffset;
            }
            // Likewise, Left and Right trim the top and bottom thirds, leaving y 30 to 60 of a
            // 90-high item in the middle.
            if(isRight)
            {
                rect.Height -= yoffset;
            }

            Point pt = e.DragEventArgs.GetPosition(accordionItem);
            if (isOnTarget && rect.Contains(pt))
            {
                return DropFlags.DFOnTarget;
            }
            else if (isBefore && pt.X < rect.Left)
            {
                return DropFlags.DFBefore;
            }
            else if(isAfter && pt.X > rect.Right)
            {
                return DropFlags.DFAfter;
            }
            else if(isLeft && pt.Y < rect.Top)
            {
                return DropFlags.DFLeft;
            }
            else if (isRight && pt.Y > rect.Bottom)
            {
                return DropFlags.DFRight;
            }
            else
            {
                // A point in the middle when on-target is not allowed, or one in a side zone whose
                // flag is not set, gives DFNone.
                return DropFlags.DFNone;
            }
        }

        /// <summary>
        /// Recognises this control's own current drag by its Guid stamp; dropping onto an item is
        /// then removed from both flag sets, and true tells the callers to skip the public CanDrop
        /// path.
        /// </summary>
        bool DragHandleSelfCanDrop(DropEventArgs e)
        {
            IDataObject data = e.DragEventArgs.Data;
            if(data.GetDataPresent(_DragHandleSelfFormatString))
            {
                Guid id = (Guid)data.GetData(_DragHandleSelfFormatString);
                if(id == _DragHandleSelfID)
                {
                    e.DropFlags &= ~DropFlags.DFOnTarget;
                    e.FeedbackDropFlags &= ~DropFlags.DFOnTarget;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Performs a drop of this control's own drag by editing ItemsSource, which must be an
        /// IList. It returns true for any drop carrying the matching Guid, even when nothing
        /// changes, so Dropped is not raised for it.
        /// </summary>
        bool DragHandleSelfDropped(DropEventArgs e)
        {
            IDataObject data = e.DragEventArgs.Data;
            if(data.GetDataPresent(_DragHandleSelfFormatString))
            {
                Guid id = (Guid)data.GetData(_DragHandleSelfFormatString);
                if(id == _DragHandleSelfID)
                {
                    IList dataList = data.GetData(_DragDataFormat) as IList;
                    if(dataList != null)
                    {
                        IList sourceList = ItemsSource as IList;
                        int index = ItemContainerGenerator.IndexFromContainer(e.RelatedTarget as DependencyObject);

                        // Drops on the control area or onto an item change nothing, and neither
                        // does an ItemsSource that is not an IList.
                        if(sourceList == null || (e.DropFlags & (DropFlags.DFBefore | DropFlags.DFAfter | DropFlags.DFLeft | DropFlags.DFRight)) == DropFlags.DFNone)
                        {
                            return true;
                        }

                        // After or Right inserts past the target; for example, a target at index 2
                        // gives insert position 3.
                        if(e.DropFlags == DropFlags.DFAfter || e.DropFlags == DropFlags.DFRight)
                        {
                            index += 1;
                        }

                        // Copy inserts each dragged object at consecutive positions; only an exact
                        // Copy or Move effect changes the list, and any other value, including a
                        // combination, leaves it as is.
                        if (e.DragEventArgs.Effects == DragDropEffects.Copy)
                        {
                            foreach(object o in dataList)
                            {
                                sourceList.Insert(index++, o);
                            }
                        }
                        else if(e.DragEventArgs.Effects == DragDropEffects.Move)
                        {
                            Type type = sourceList.GetType();
                            MethodInfo mi = null;
                            // Only the exact ObservableCollection<T> type takes this path and uses
                            // Move; any other list, subclasses included, falls back to RemoveAt
                            // and Insert.
                            if(type.IsGenericType && type.GetGenericTypeDefinition() == typeof(ObservableCollection<>))
                            {
                                mi = type.GetMethod("Move");
                            }
                            foreach(object o in dataList)
                            {
                                int currentIndex = sourceList.IndexOf(o);
                                if (currentIndex >= 0)
                                {
                                    // Taking out an earlier item shifts the target left by one.
                                    // Example: in [A, B, C, D], A dropped after C turns index 3
                                    // into 2, and Move(0, 2) gives [B, C, A, D]; D dropped before
                                    // B keeps index 1, and Move(3, 1) gives [A, D, B, C].
                                    if(currentIndex < index)
                                    {
                                        index--;
                                    }
                                    // An item already at the target position stays put and does
                                    // not advance the index.
                                    if(index != currentIndex)
                                    {
                                        if(mi != null)
                                        {
                                            mi.Invoke(sourceList, new object[] { currentIndex, index++ });
                                        }
                                        else
                                        {
                                            sourceList.RemoveAt(currentIndex);
                                            sourceList.Insert(index++, o);
                                        }
                                    }
                                }
                                else
                                {
                                    // Objects not found in the list are inserted as with Copy.
                                    sourceList.Insert(index++, o);
                                }
                            }
                        }
                    }
                    return true;
                }
            }
            return false;
        }
        #endregion
        #endregion
    }
}
