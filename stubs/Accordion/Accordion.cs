// A small stand-in written for this project to replace the WPF Toolkit's Accordion control
// (own code, written from the callers in src/SettingsAccordion.cs).
namespace System.Windows.Controls
{
    using System.Collections.Specialized;
    using System.Windows.Controls.Primitives;

    /// <summary>
    /// Shows its items as AccordionItems, one below the other; only the selected item shows its
    /// content. SelectedIndex and SelectedItem always name the same item (-1 and null for none).
    /// </summary>
    public class Accordion : ItemsControl
    {
        public static readonly DependencyProperty ContentMinHeightProperty = DependencyProperty.Register("ContentMinHeight",
                                                                                                         typeof(double),
                                                                                                         typeof(Accordion),
                                                                                                         new FrameworkPropertyMetadata(0.0));

        public static readonly DependencyProperty SelectedIndexProperty = DependencyProperty.Register("SelectedIndex",
                                                                                                      typeof(int),
                                                                                                      typeof(Accordion),
                                                                                                      new FrameworkPropertyMetadata(-1,
                                                                                                                                    FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                                                                                                                                    OnSelectedIndexChanged));

        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register("SelectedItem",
                                                                                                     typeof(object),
                                                                                                     typeof(Accordion),
                                                                                                     new FrameworkPropertyMetadata(null,
                                                                                                                                   FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                                                                                                                                   OnSelectedItemChanged));

        /// <summary>
        /// Set while Select writes the two properties, so that their callbacks do not start again.
        /// </summary>
        private bool _selecting;

        static Accordion()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Accordion), new FrameworkPropertyMetadata(typeof(Accordion)));
        }

        public Accordion()
        {
            // OnItemsChanged runs before the generator has moved its containers to their new
            // indexes, so the containers are updated again once it has.
            ItemContainerGenerator.ItemsChanged += delegate { UpdateContainers(); };
        }

        /// <summary>
        /// The least height of the selected item's content.
        /// </summary>
        public double ContentMinHeight
        {
            get
            {
                return (double)GetValue(ContentMinHeightProperty);
            }
            set
            {
                SetValue(ContentMinHeightProperty, value);
            }
        }

        public int SelectedIndex
        {
            get
            {
                return (int)GetValue(SelectedIndexProperty);
            }
            set
            {
                SetValue(SelectedIndexProperty, value);
            }
        }

        public object SelectedItem
        {
            get
            {
                return GetValue(SelectedItemProperty);
            }
            set
            {
                SetValue(SelectedItemProperty, value);
            }
        }

        /// <summary>
        /// Called after every change of SelectedIndex or SelectedItem, once both agree.
        /// </summary>
        protected virtual void OnSelectedItemChanged(SelectionChangedEventArgs e)
        {
        }

        private static void OnSelectedIndexChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Accordion accordion = (Accordion)d;
            accordion.Select((int)e.NewValue, (int)e.OldValue, accordion.SelectedItem);
        }

        private static void OnSelectedItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Accordion accordion = (Accordion)d;
            accordion.Select(accordion.Items.IndexOf(e.NewValue), accordion.SelectedIndex, e.OldValue);
        }

        /// <summary>
        /// Selects the item at index, or nothing when index is out of range, updates the
        /// containers and reports the change.
        /// </summary>
        private void Select(int index, int oldIndex, object oldItem)
        {
            if (_selecting)
                return;
            if (index < 0 || index >= Items.Count)
                index = -1;
            object item = index == -1 ? null : Items[index];

            _selecting = true;
            SetCurrentValue(SelectedIndexProperty, index);
            SetCurrentValue(SelectedItemProperty, item);
            _selecting = false;
            UpdateContainers();

            if (index != oldIndex || !Equals(item, oldItem))
            {
                OnSelectedItemChanged(new SelectionChangedEventArgs(Selector.SelectionChangedEvent,
                                                                    oldItem == null ? new object[0] : new object[] { oldItem },
                                                                    item == null ? new object[0] : new object[] { item }));
            }
        }

        private void UpdateContainers()
        {
            for (int i = 0; i < Items.Count; i++)
            {
                AccordionItem container = ItemContainerGenerator.ContainerFromIndex(i) as AccordionItem;
                if (container != null)
                    container.IsSelected = i == SelectedIndex;
            }
        }

        /// <summary>
        /// Keeps the selected item selected at its new index, or selects nothing when it is gone.
        /// </summary>
        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
            Select(Items.IndexOf(SelectedItem), SelectedIndex, SelectedItem);
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is AccordionItem;
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new AccordionItem();
        }

        /// <summary>
        /// A data item is both the header (shown through ItemTemplate) and the content.
        /// </summary>
        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            AccordionItem container = (AccordionItem)element;
            if (container != item)
                container.Content = item;
            container.IsSelected = Equals(item, SelectedItem);
        }
    }
}
