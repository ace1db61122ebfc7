/*
 * Sizes a lock control so that it spans a run of locked properties in an inspector. On load, a
 * control whose data context is a property with a PropertyLocking finds its nearest ancestor of
 * ParentElementType through VisualTree.FindAssignableParent and reads that ancestor's offset. The
 * first locked property stores its Y offset in the locking's Tag. The last one stretches upward by
 * the distance from that stored Y, switches its data context to the locking and sets ShowLock.
 * This requires the first property's control to load before the last one's.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Braveren.AppFramework;

namespace Braveren.AppFramework.WPF
{
	public partial class InspectorLockControl : UserControl
	{
		public static readonly DependencyProperty ParentElementTypeProperty = DependencyProperty.Register("ParentElementType", 
																											typeof(System.Type),
																											typeof(InspectorLockControl), 
																											new UIPropertyMetadata(null));
		
		/// ///////////////////////////////////////////////////////////////
		//
		// ParentElement property DP (not displayed)
		//
		public System.Type ParentElementType
		{
			get { return (System.Type)GetValue(ParentElementTypeProperty); }
			set { SetValue(ParentElementTypeProperty, value); }
        }

		public static readonly DependencyProperty ShowLockProperty = DependencyProperty.Register("ShowLock", // The name of the property
																						   typeof(bool), // type of the property
																						   typeof(InspectorLockControl), // The property is registered in the InspectorLockControl
																						   new UIPropertyMetadata(false));

		/// ///////////////////////////////////////////////////////////////
		//
		// ShowLock property DP
		//
		public bool ShowLock
		{
            get { return (bool)GetValue(ShowLockProperty); }
            set { SetValue(ShowLockProperty, value); }
        }

        
		/// ///////////////////////////////////////////////////////////////
		//
		// Contructor
		//
		public InspectorLockControl()
		{
			InitializeComponent();
			this.Loaded += new RoutedEventHandler(OnLoaded);
		}   //InspectorLockControl



        /// ///////////////////////////////////////////////////////////////
        //
        // OnLoaded
        //
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            ValuePropertyBase vp = this.DataContext as ValuePropertyBase;
            if (vp == null)
                return;

            //find lock
            PropertyLocking locking = vp.PropertyLocking as PropertyLocking;
            if (locking == null)
                return;

            if (ParentElementType == null)
                return;

            Visual visual = VisualTree.FindAssignableParent(this, ParentElementType) as Visual;
            if (visual == null)
                return;

            //where are we relative to the editor?
            Vector offset = VisualTreeHelper.GetOffset(visual);

            // With a single locked property both branches run on the same offset, giving
            // deltaHeight 0.
            if (vp == vp.PropertyLocking.LockedProperties[0])
            {
                // store top of first lock
                locking.Tag = offset.Y;
            }
            // For example, the first row at Y 40 and the last at Y 100 give deltaHeight 60, so the
            // control grows by 60 and a -60 top margin moves its top up to the first row.
            if (vp == locking.LockedProperties[locking.LockedProperties.Length - 1])
            {
                // make me appropriately large
                double deltaHeight = offset.Y - (double)locking.Tag;

                this.Height = this.ActualHeight + deltaHeight;
                this.Margin = new Thickness(0, 0-deltaHeight, 0, 0);
                this.DataContext = locking;
                this.ShowLock = true;
            }

        }


	}
}
