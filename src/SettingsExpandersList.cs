/*
 * An ItemsControl that wraps each item in a ListBoxItem and lets those items be dragged and
 * dropped, including reordering within its own bound collection. Mouse input is re-raised as
 * routed requests for a DragManager, whose callbacks decide whether a drag may start and build its
 * payload, feedback and allowed effects. A DropManager reports drag-over and drop, which are
 * classified by the pointer's position over the target item. When a drag starts here with Drag or
 * Copy allowed, a fresh Guid is stamped into the data object, and a drop carrying that same Guid
 * is applied directly to ItemsSource instead of raising Dropped. The RegisterViews and
 * RegisterContainers lists are read by InspectorSettingsHelper to pick views and templates for
 * items.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Braveren.AppFramework;

namespace Braveren.AppFramework.WPF
{
    public class SettingsExpandersList : ItemsControl, IRegisterViews
    {
		/// <summary>
		/// The registered default is a single list instance held in the property metadata; the
		/// constructor assigns a fresh list so that separate controls do not share it.
		/// </summary>
		public static readonly DependencyProperty RegisterViewsProperty =
						DependencyProperty.Register("RegisterViews", typeof(InspectorRegisterViewList), typeof(SettingsExpandersList), 
		new UIPropertyMetadata(new InspectorRegisterViewList()));

		/// <summary>
		/// Entries map a selector string and an exact item type to a DataTemplate resource key,
		/// used by InspectorSettingsHelper.FindCustomizedContainerInParent.
		/// </summary>
		public static readonly DependencyProperty RegisterContainersProperty =
						DependencyProperty.Register("RegisterContainers", typeof(InspectorRegisterContainerList), typeof(SettingsExpandersList),
		new UIPropertyMetadata(new InspectorRegisterContainerList()));

		public InspectorRegisterViewList RegisterViews
		{
            get
            {
                return (InspectorRegisterViewList)GetValue(RegisterViewsProperty);
            }
            set
            {
                SetValue(RegisterViewsProperty, value);
            }
		}

		public InspectorRegisterContainerList RegisterContainers
		{
            get
            {
                return (InspectorRegisterContainerList)GetValue(RegisterContainersProperty);
            }
            set
            {
                SetValue(RegisterContainersProperty, value);
            }
		}

        /// <summary>
        /// Public hooks; each On method below raises its event when it has subscribers, and
        /// otherwise applies a default: a drag is allowed, a foreign drop is refused, and ending a
        /// drag or dropping does nothing.
        /// </summary>
        public event CanDragEventHandler CanDrag;
        public virtual event DraggingEventHandler BeginDrag;
        public event DraggingEventHandler EndDrag;
        public event CanDropEventHandler CanDrop;
        public event DroppedEventHandler Dropped;

        /// <summary>
        /// Format key under which OnBeginDrag stores the dragged items and DragHandleSelfDropped
        /// reads them back; both must see the same value for a self drop to find its payload.
        /// </summary>
        private string _DragDataFormat = "BraverenAccordionSelection";

        public SettingsExpandersList()
        {
            // Local values replace the shared metadata defaults, so edits to one control's lists
            // do not show up in other controls.
            RegisterViews = new InspectorRegisterViewList();
            RegisterContainers = new InspectorRegisterContainerList();

            // The drag and drop callbacks are wired once for the control's lifetime, with this
            // control passed as the managed element.
            _DragManager = new DragManager(this);
            _DragManager.CanDrag += OnCanDragCore;
            _DragManager.BeginDrag += OnBeginDrag;
            _DragManager.EndDrag += OnEndDrag;
            _DragManager.NoDrag += OnNoDrag;

            _DropManager = new DropManager(this);
            _DropManager.CanDrop += OnCanDropCore;
            _DropManager.CanDropRepeated += OnCanDropRepeatedCore;
            _DropManager.Dropped += OnDroppedCore;

            // handledEventsToo is true, so presses and moves still reach the drag logic when a
            // child element inside an item has already marked them handled.
            AddHandler(MouseLeftButtonDownEvent, new MouseButtonEventHandler(OnMouseLeftButtonDownHandled), true);
            AddHandler(MouseMoveEvent, new MouseEventHandler(OnMouseMoveHandled), true);
        }

        /// <summary>
        /// Gets or sets the flags that specify which drag operations are allowed.
        /// </summary>
        public DragFlags AllowDragFlags
        {
            get
            {
                return _AllowDragFlags;
            }
            // Unlike AllowDropFlags, this value is not pushed to a manager; it is read directly by
            // the drag callbacks and IsDragHandleSelf, so a change takes effect on the next drag.
            set
            {
                _AllowDragFlags = value;
            }
        }

        /// <summary>
        /// Gets or sets the flags that specify which drop operations are allowed.
        /// </summary>
        public DropFlags AllowDropFlags
        {
            get
            {
                return _AllowDropFlags;
            }
            set
            {
                _AllowDropFlags = value;
                // The DropManager has its own AllowDropFlags property, so it is assigned here as
                // well for drag-over decisions to see the change.
                _DropManager.AllowDropFlags = _AllowDropFlags;
            }
        }

        /// <summary>
        /// Specifies the Drop Controlflags by which the AccordionList determines where and how the Dragged Controls are allowed to be dropped
        /// </summary>
        public ControlDropFlags ControlDropFlags
        {
            get { return _ControlDropFlags; }
            // Only stored and forwarded to the DropManager; no other code in this class reads it.
            set { _ControlDropFlags = value; _DropManager.ControlDropFlags = _ControlDropFlags; }
        }

        /// <summary>
        /// Gets or sets the data format.
        /// </summary>
        /// <value>The data format.</value>
        public string DragDataFormat
        { 
            get { return _DragDataFormat; } 
            set 
            { 
                // Null or empty input is rejected with ArgumentException, and the previous format
                // is kept.
                if (string.IsNullOrEmpty(value)) 
                { 
                    throw new ArgumentException("DragDataFormat must be a valid non empty string."); 
                } 
                _DragDataFormat = value; 
            } 
        }

        private DragFlags _AllowDragFlags;
        private DragManager _DragManager;
        private DropFlags _AllowDropFlags;
        private ControlDropFlags _ControlDropFlags;
        private DropManager _DropManager;

        #region Drag Handle Self

        /// <summary>
        /// Extra DataObject key that holds the per-drag Guid, kept apart from DragDataFormat.
        /// </summary>
        private const string _DragHandleSelfFormatString = @"DragHandleSelfAccordion";

        /// <summary>
        /// True when Drag or Copy is allowed; in that case this list stamps its drags and applies
        /// drops of its own items itself. For example, WithinApplication with Copy gives true,
        /// while WithinApplication alone gives false.
        /// </summary>
        private bool IsDragHandleSelf { get { return (_AllowDragFlags & (DragFlags.Drag | DragFlags.Copy)) != 0; } }

        /// <summary>
        /// Guid of the most recent drag started here; a drop counts as self-originated only when
        /// the data object carries this exact value, so drags from other SettingsExpandersList
        /// instances are not taken as internal.
        /// </summary>
        private System.Guid _DragHandleSelfID;

        #endregion

        #region Drag Feedback and Drop feedback

        /// <summary>
        /// Applied to the DragFeedbackControl created in OnBeginDrag; it is read at drag start, so
        /// a change affects the next drag.
        /// </summary>
        public Style DragFeedBackStyle
        {
            get { return (Style)GetValue(DragFeedBackStyleProperty); }
            set { SetValue(DragFeedBackStyleProperty, value); }
        }
        public static readonly DependencyProperty DragFeedBackStyleProperty =
            DependencyProperty.Register("DragFeedBackStyle", typeof(Style), typeof(SettingsExpandersList), new UIPropertyMetadata(null));        

        public Style DropFeedBackStyle
        {
            get { return (Style)GetValue(DropFeedBackStyleProperty); }
            set { SetValue(DropFeedBackStyleProperty, value); }
        }
        public static readonly DependencyProperty DropFeedBackStyleProperty =
            DependencyProperty.Register("DropFeedBackStyle", typeof(Style), typeof(SettingsExpandersList), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.None, OnDropFeedBackStyleChanged));
        /// <summary>
        /// Pushes the new style to the DropManager right away, because this class does not read the
        /// drop style itself during a drag.
        /// </summary>
        private static void OnDropFeedBackStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SettingsExpandersList list = (SettingsExpandersList)d;
            list._DropManager.DropFeedBackStyle = e.NewValue as Style;
        }
        #endregion

        /// <summary>
        /// Every item gets a ListBoxItem container; the drag, drop and index logic below finds
        /// items by walking up to a ListBoxItem.
        /// </summary>
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new ListBoxItem();
        }
        /// <summary>
        /// Every left press inside the control, handled or not, is re-raised as the DragManager's
        /// RequestBeginDrag routed event with the original mouse args attached.
        /// </summary>
        protected virtual void OnMouseLeftButtonDownHandled(object sender, MouseButtonEventArgs e)
        {
            DragManager.RequestBeginDragEventArgs requestBeginDragEventArgs = new DragManager.RequestBeginDragEventArgs(DragManager.RequestBeginDragEvent);
            requestBeginDragEventArgs.MouseDownEventArgs = e;
            RaiseEvent(requestBeginDragEventArgs);
        }

        /// <summary>
        /// Each mouse move is re-raised as a RequestDrag routed event carrying the original args.
        /// </summary>
        private void OnMouseMoveHandled(object sender, MouseEventArgs e)
        {
            DragManager.RequestDragEventArgs requestDragEventArgs = new DragManager.RequestDragEventArgs(DragManager.RequestDragEvent);
            requestDragEventArgs.MouseEventArgs = e;
            RaiseEvent(requestDragEventArgs);
        }

        /// <summary>
        /// Decides whether a press may start a drag: it needs DragFlags.Self and a ListBoxItem
        /// under the pointer, and then OnCanDrag gives the answer.
        /// </summary>
        private void OnCanDragCore(object sender, CanDragEventArgs e)
        {
            if ((_AllowDragFlags & DragFlags.Self) == 0)
            {
                // Handled is set while CanDrag is left untouched, which answers the request
                // without allowing a drag.
                e.Handled = true;
                return;
            }
            
            // Sources that are not Visuals, such as a Run inside text, return without raising
            // CanDrag.
            if (e.MouseButtonEventArgs.OriginalSource is Visual == false)
                return;

            // Nearest ListBoxItem container above the pressed element; a press on empty list area
            // finds none and raises nothing.
            ListBoxItem item = VisualTree.FindAssignableParent<ListBoxItem>(e.MouseButtonEventArgs.OriginalSource as DependencyObject, true);
            if (item == null)
                return;
            
			// CanDrag subscribers receive the pressed item's container here.
			e.RelatedSource = item;

			OnCanDrag(this, e);
        }

        protected virtual void OnCanDrag(object sender, CanDragEventArgs e)
        {
            if (CanDrag != null)
            {
                CanDrag(sender, e);
            }
            else
            {
                // With no CanDrag subscriber, every press on an item is allowed to drag.
                e.CanDrag = true;
                e.Handled = true;
            }
        }

        /// <summary>
        /// Builds the drag in this order: optional visual feedback, the data payload, the allowed
        /// effects, the BeginDrag event, and finally the self-drag Guid. The stamp comes last so
        /// that it lands in whatever DataObject a handler left in place.
        /// </summary>
        protected virtual void OnBeginDrag(object sender, DraggingEventArgs e)
        {
            bool bWithinParentElement = (_AllowDragFlags & DragFlags.WithinParentElement) != 0;
            bool bWithinParentElementGroup = (_AllowDragFlags & DragFlags.WithinParentElementGroup) != 0;
            // Feedback is built only in these two modes; WithinParentElement wins when both are
            // set and shows the whole container.
            if (bWithinParentElement || bWithinParentElementGroup)
            {
                List<UIElement> list = new List<UIElement>();
                ListBoxItem itemDragged = e.RelatedSource as ListBoxItem;
                if (itemDragged != null)
                {
                    if (bWithinParentElement)
                    {
                        list.Add(itemDragged);
                    }
                    else if (bWithinParentElementGroup)
                    {
						// In group mode only the first ContentPresenter below the container is
						// used, and its first visual child is shown as the header.
						ContentPresenter itemHeaderPresenter = VisualTree.FindAssignableChild<ContentPresenter>(itemDragged);
						if (itemHeaderPresenter != null)
						{
							int childrenCount = VisualTreeHelper.GetChildrenCount(itemHeaderPresenter);
							if (childrenCount > 0)
							{
								FrameworkElement headerElement = VisualTreeHelper.GetChild(itemHeaderPresenter, 0) as FrameworkElement;
								if (headerElement != null)
								{
									list.Add(headerElement);
									Point position = e.MouseEventArgs.GetPosition(headerElement);
									// Keeps the pointer's horizontal offset but centres the
									// feedback vertically; for example, grabbing a header 40 high
									// at (25, 5) gives an offset of (25, 20).
									e.DragFeedbackOffset = new Point(position.X, headerElement.ActualHeight/2);
								}
							}
						}
                    }
                }
                
                // When no container or header was found, DragFeedback stays unset.
                if (list.Count > 0)
                {
                    DragFeedbackControl dragFeedback = new DragFeedbackControl(list, list.Count);
                    if (DragFeedBackStyle != null)
                    {
                        dragFeedback.Style = DragFeedBackStyle;
                    }
                    e.DragFeedback = dragFeedback;
                }
            }

            // The payload is an ObservableCollection holding at most one item: the data item
            // behind the dragged container. It is empty when RelatedSource is not a ListBoxItem.
            bool bWithinApplication = (_AllowDragFlags & DragFlags.WithinApplication) == DragFlags.WithinApplication;
            if (bWithinApplication)
            {
				ObservableCollection<object> itemsBeingDragged = new ObservableCollection<object>();
				ListBoxItem itemDragged = e.RelatedSource as ListBoxItem;
				if (itemDragged != null)
				{
					itemsBeingDragged.Add(ItemContainerGenerator.ItemFromContainer(itemDragged));
				}

				e.DataObject = new DataObject(_DragDataFormat, itemsBeingDragged);
            }

            // determine what kind of drop effects are allowed
            if ((_AllowDragFlags & DragFlags.Drag) == DragFlags.Drag)
            {
                // Drag maps to Move and Copy maps to Copy; with both flags set, the allowed
                // effects are Move and Copy together.
                e.AllowedEffects |= DragDropEffects.Move;
            }
            if ((_AllowDragFlags & DragFlags.Copy) == DragFlags.Copy)
            {
                e.AllowedEffects |= DragDropEffects.Copy;
            }

			// A subscriber may change the DataObject or the effects; the Copy fallback below
			// applies only when there is no subscriber.
			if (BeginDrag != null)
			{
				BeginDrag(sender, e);
			}
            else if (bWithinApplication && !IsDragHandleSelf)
            {
                // Without Drag or Copy no effect was added above, so an in-application drag is
                // given Copy rather than no effect.
                e.AllowedEffects = DragDropEffects.Copy;
            }

            if (IsDragHandleSelf)
            {
                IDataObject dataObject = e.DataObject;
                // When no DataObject exists at this point, no Guid is written, and drops of this
                // drag go through CanDrop and Dropped like foreign ones.
                if (dataObject != null)
                {
                    // A new Guid is made for each drag, so a data object from an earlier drag no
                    // longer matches _DragHandleSelfID.
                    _DragHandleSelfID = System.Guid.NewGuid();
                    dataObject.SetData(_DragHandleSelfFormatString, _DragHandleSelfID);
                }
            }
        }

        /// <summary>
        /// Only forwards to EndDrag; the list does not change its items when a drag ends.
        /// </summary>
        protected virtual void OnEndDrag(object sender, DraggingEventArgs e)
        {
			if (EndDrag != null)
			{
				EndDrag(sender, e);
			}
        }

		private void OnNoDrag(object sender, DraggingEventArgs e)
		{
            ListBoxItem item = e.RelatedSource as ListBoxItem;
            if (item != null)
            {
                bool ctlDown = Keyboard.Modifiers == ModifierKeys.Control;
            }
		}

		/// <summary>
		/// First drag-over check when a drag enters the control. Drops are refused outright when
		/// AllowDropFlags is None; otherwise the target and position are classified before a self
		/// drag is recognised or CanDrop is consulted.
		/// </summary>
		private void OnCanDropCore(object sender, DropEventArgs e)
        {
            if (_AllowDropFlags == DropFlags.None)
            {
                e.DragEventArgs.Effects = DragDropEffects.None;
                e.DragEventArgs.Handled = true;
                return;
            }

            // Must run before DragHandleSelfCanDrop, which clears Append from the flags set here.
            SetupDropEventsArgs(e);

            // A drag stamped by this list is accepted without raising CanDrop, so CanDrop
            // subscribers see only foreign drags.
            if (IsDragHandleSelf && DragHandleSelfCanDrop(e))
            {
                return;
            }

            // custom check
            if (_AllowDropFlags != DropFlags.None)
            {
                OnCanDrop(this, e);
            }
        }

        /// <summary>
        /// Repeated drag-over updates, in the same order as OnCanDropCore. Because the self check
        /// comes before the None test, a self drag is recognised here even when AllowDropFlags is
        /// None.
        /// </summary>
        private void OnCanDropRepeatedCore(object sender, DropEventArgs e)
        {
            if (IsDragHandleSelf)
            {
                SetupDropEventsArgs(e);
                if (DragHandleSelfCanDrop(e))
                {
                    return;
                }
            }

            if (_AllowDropFlags != DropFlags.None)
            {
                // When the self check failed, setup runs a second time; it only reassigns the
                // target and flags, so the values are recomputed unchanged.
                SetupDropEventsArgs(e);
                OnCanDrop(this, e);
            }
            else
            {
                // On this path a refusal also sets e.Handled, besides the DragEventArgs fields.
                e.DragEventArgs.Effects = DragDropEffects.None;
                e.DragEventArgs.Handled = true;
                e.Handled = true;
            }
        }

        /// <summary>
        /// A drop of this list's own drag is applied to ItemsSource internally and Dropped is not
        /// raised; any other drop goes to Dropped.
        /// </summary>
        private void OnDroppedCore(object sender, DropEventArgs e)
        {
            if (IsDragHandleSelf)
            {
                if (DragHandleSelfDropped(e))
                {
                    return;
                }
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
                // Without a CanDrop subscriber, foreign drags are refused; only self drags,
                // handled before this point, can land.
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
        /// Fills RelatedTarget, DropFlags and FeedbackDropFlags from the element under the pointer;
        /// the feedback flags always start equal to the drop flags.
        /// </summary>
        protected virtual void SetupDropEventsArgs(DropEventArgs e)
        {           
            e.RelatedTarget = GetRelatedTarget(e.DragEventArgs.OriginalSource);

            // The pointer is over the list's own area and not over an item.
            if (e.RelatedTarget is SettingsExpandersList)
            {
                e.DropFlags = DropFlags.Self;
                e.FeedbackDropFlags = DropFlags.Self;
            }
			else if (e.RelatedTarget is ListBoxItem)
            {
                // Over an item, the pointer's position inside it picks Append or a dock side.
                e.DropFlags = GetDropFlagsForListBoxItemDrop(e);
                e.FeedbackDropFlags = e.DropFlags;
            }
            else
            {
                // Also covers a null target, when neither a list nor an item lies above the
                // source.
                e.DropFlags = DropFlags.None;
                e.FeedbackDropFlags = DropFlags.None;
            }
        }

        /// <summary>
        /// Walks visual parents from the drag-over source and returns the first ListBoxItem or
        /// SettingsExpandersList found, or null once the walk passes the root. Because items sit
        /// below the list, an item is found before its list.
        /// </summary>
        protected virtual object GetRelatedTarget(object source)
        {
			DependencyObject visual = source as DependencyObject;
            while (visual != null)
            {
				if (visual is SettingsExpandersList)
                {
                    return visual;
				}
				else if (visual is ListBoxItem)
				{
					return visual;
				}
		
                visual = VisualTreeHelper.GetParent(visual);
            }
            return visual;
        }

        /// <summary>
        /// Splits the item into a centre rectangle and edge bands, each a third of the item's size,
        /// on every enabled side, then tests the pointer. Example: a 300x90 item with all sides
        /// enabled has bands 100 wide and 30 high and a centre spanning x 100..200 and y 30..60; a
        /// pointer at (50, 45) lies outside the centre and left of 100, which gives DockLeft.
        /// </summary>
        protected virtual DropFlags GetDropFlagsForListBoxItemDrop(DropEventArgs e)
        {
            // Uses the allowed flags carried on the event args, not the _AllowDropFlags field.
            DropFlags af = e.AllowDropFlags;
            bool center = (af & DropFlags.Append) != 0;
            bool sides = (af & DropFlags.AllDockModes) != 0;
            if (center == false && sides == false)
            {
                return DropFlags.None;
            }

            // With only Append allowed, the whole item is a drop zone and the position is not
            // checked.
            if (center == true && sides == false)
            {
                return DropFlags.Append;
            }

			ListBoxItem relatedItem = e.RelatedTarget as ListBoxItem;
            if (relatedItem == null)
            {
                return DropFlags.None;
            }

            bool left = (af & DropFlags.DockLeft) != 0;
            bool right = (af & DropFlags.DockRight) != 0;
            bool top = (af & DropFlags.DockTop) != 0;
            bool bottom = (af & DropFlags.DockBottom) != 0;

            Size extent = relatedItem.RenderSize;
            Rect item = new Rect(extent);

            // Bands take space only on sides whose flag is set; with only DockTop and Append, the
            // top third docks and the rest of the item is centre.
            double dockWidth = extent.Width/3;
            double dockHeight = extent.Height/3;
            if (left)
            {
                item.X += dockWidth;
                item.Width -= dockWidth;
            }
            if (right)
            {
                item.Width -= dockWidth;
            }
            if (top)
            {
                item.Y += dockHeight;
                item.Height -= dockHeight;
            }
            if (bottom)
            {
                item.Height -= dockHeight;
            }

            Point position = e.DragEventArgs.GetPosition(relatedItem);
            // The centre is tested first, so its edges count as Append; at corners, left and right
            // win over top and bottom by test order. When Append is not allowed, a pointer inside
            // the centre falls through to None.
            if (center && item.Contains(position))
            {
                return DropFlags.Append;
            }
            if (left && position.X < item.Left)
            {
                return DropFlags.DockLeft;
            }
            if (right && position.X > item.Right)
            {
                return DropFlags.DockRight;
            }
            if (top && position.Y < item.Top)
            {
                return DropFlags.DockTop;
            }
            if (bottom && position.Y > item.Bottom)
            {
                return DropFlags.DockBottom;
            }
            return DropFlags.None;
        }

        #region Drag Handle Self

        /// <summary>
        /// True when the data object carries the Guid of the current drag from this list. Append is
        /// then removed, so the list's own items can be dropped beside an item but not into it.
        /// </summary>
        private bool DragHandleSelfCanDrop(DropEventArgs e)
        {
            IDataObject dataObject = e.DragEventArgs.Data;
            if (dataObject.GetDataPresent(_DragHandleSelfFormatString) == true)
            {
                System.Guid id = (System.Guid)dataObject.GetData(_DragHandleSelfFormatString);
                if (id == _DragHandleSelfID)
                {
                    e.DropFlags &= ~DropFlags.Append;
                    e.FeedbackDropFlags &= ~DropFlags.Append;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Applies a self drop to ItemsSource. The insertion index is the target container's index,
        /// plus one for DockRight or DockBottom; Copy inserts the payload there, and Move relocates
        /// it. Returns true for any drop carrying the matching Guid, even when nothing changes, so
        /// Dropped is not raised for these drops.
        /// </summary>
        private bool DragHandleSelfDropped(DropEventArgs e)
        {
            IDataObject dataObject = e.DragEventArgs.Data;
            if (dataObject.GetDataPresent(_DragHandleSelfFormatString) == true)
            {
                System.Guid id = (System.Guid)dataObject.GetData(_DragHandleSelfFormatString);
                if (id == _DragHandleSelfID)
                {
                    // Payload written by OnBeginDrag under DragDataFormat.
                    IList list = dataObject.GetData(_DragDataFormat) as IList;
                    if (list != null)
                    {
                        // When ItemsSource is not an IList, the drop is consumed without any
                        // change.
                        IList itemsList = ItemsSource as IList;

                        int i = ItemContainerGenerator.IndexFromContainer(e.RelatedTarget as DependencyObject);
                        // With no dock flag there is no reorder position, so the drop is consumed
                        // unchanged.
                        if (itemsList == null || (e.DropFlags & DropFlags.AllDockModes) == 0)
                        {
                            return true;
                        }

                        if (e.DropFlags == DropFlags.DockRight || e.DropFlags == DropFlags.DockBottom)
                        {
                            i++;
                        }
                        // Effects are compared by exact equality, so Move and Copy combined match
                        // neither branch and nothing changes.
                        if (e.DragEventArgs.Effects == DragDropEffects.Copy) 
                        {
                            foreach (object item in list)
                            {
                                itemsList.Insert(i++, item);
                            }
                        }
                        else if (e.DragEventArgs.Effects == DragDropEffects.Move)
                        {
                            // ObservableCollection<T>.Move is used when available, so bound views
                            // receive a single Move change instead of a remove followed by an
                            // insert.
                            Type collectionType = itemsList.GetType();
                            MethodInfo moveMethod = null;
                            if (collectionType.IsGenericType && (collectionType.GetGenericTypeDefinition() == typeof(ObservableCollection<>)))
                            {
                                moveMethod = collectionType.GetMethod("Move");
                            }
                            foreach (object item in list)
                            {
								// An item not already in the collection is inserted, as in a copy.
								int originalIndex = itemsList.IndexOf(item);
								if (originalIndex < 0)
								{
									itemsList.Insert(i++, item);
								}
								else 
								{
									// Removing an item that sits before the target shifts the
									// target left by one. Example: with [A,B,C,D], dropping A with
									// DockBottom on C gives i = 3, then 2, and Move(0,2) yields
									// [B,C,A,D].
									if (originalIndex < i)
									{
										i--;
									}
									// An item already at the target stays put and i is not
									// advanced; for example, A at 0 docked on top of B at 1 gives
									// i = 0, so nothing moves.
									if (i != originalIndex)
									{
										if (moveMethod != null)
										{
											moveMethod.Invoke(itemsList, new object[] { originalIndex, i++ });
										}
										else
										{
											itemsList.RemoveAt(originalIndex);
											itemsList.Insert(i++, item);
										}
									}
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
    }
}
