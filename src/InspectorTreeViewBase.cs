namespace Braveren.AppFramework.WPF
{
	using System.Windows;
	using System.Windows.Controls;
    using System.Windows.Markup;
    using Braveren.AppFramework;

	/// <summary>
	/// This class contains some implementation for the usercontrol to be
	/// used for the Inspector.
	/// </summary>
	public class InspectorTreeViewBase : TreeView
	{
		/// <summary>
		/// Default constructor (required for WPF)
		/// </summary>
		public InspectorTreeViewBase()
		{
			this.RegisterViews = new InspectorRegisterViewList();
		}

		/// <summary>
		/// Accesses the collection of RegisterView objects.
		/// </summary>
		public InspectorRegisterViewList RegisterViews
		{
			get
			{
				return (InspectorRegisterViewList)GetValue(RegisterViewProperty);
			}

			set
			{
				SetValue(RegisterViewProperty, value);
			}
		}

		/// <summary>
		/// Registers the RegisterView DependencyProperty with the WPF runtime.
		/// </summary>
		public static readonly DependencyProperty RegisterViewProperty = DependencyProperty.Register(
			"RegisterView",
			typeof(InspectorRegisterViewList),
			typeof(InspectorTreeViewBase),
			new UIPropertyMetadata(new InspectorRegisterViewList()));

		/// <summary>
		/// The indentation, in device independent pixels, to use for the
		/// nesting of child parameters in the tree view. 
		/// </summary>
		public double Indent
		{
			get
			{
				return (double)GetValue(IndentProperty);
			}

			set
			{
				SetValue(IndentProperty, value);
			}
		}

		/// <summary>
		/// The default indentation is 19 device independent pixels for each nesting level of child
		/// parameters.
		/// </summary>
		public static readonly DependencyProperty IndentProperty = DependencyProperty.Register(
			"Indent",
			typeof(double),
			typeof(InspectorTreeViewBase),
			new UIPropertyMetadata(19.0));

		/// <summary>
		/// The ValuePropertyBag that the inspector is displaying.
		/// </summary>
		public ValuePropertyBag Bag
		{
			get
			{
				return (ValuePropertyBag)GetValue(BagProperty);
			}

			set
			{
				SetValue(BagProperty, value);
			}
		}

		/// <summary>
		/// AffectsRender makes each new bag invalidate rendering, and OnBagChanged runs whenever a
		/// different bag is assigned.
		/// </summary>
		public static readonly DependencyProperty BagProperty = DependencyProperty.Register(
			"Bag",
			typeof(ValuePropertyBag),
			typeof(InspectorTreeViewBase),
			new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender, new PropertyChangedCallback(OnBagChanged)));

		public static void OnBagChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// InspectorFrame.xaml binds the items to the DataContext's ValuePropertyList.
			((InspectorTreeViewBase)d).DataContext = e.NewValue;
		}
	}

	/// <summary>
	/// Interaction logic for InspectorFrame.xaml
	/// </summary>
	public partial class InspectorFrame : InspectorTreeViewBase
	{
		/// <summary>
		/// Initializes a new instance of the InspectorFrame class.
		/// </summary>
		public InspectorFrame()
		{
			// This loads InspectorFrame.xaml, whose root element is named "Inspector".
			InitializeComponent();
		}
	}
}
