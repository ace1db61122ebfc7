/*
 * Resolves DataTemplates for inspector items, either from application resources by key or by
 * wrapping a view type in a one-element template. The Find methods walk up the visual tree from a
 * container to the nearest ancestor implementing IRegisterViews. They then scan its registrations
 * for the first entry whose selector string equals the requested control type and whose type is
 * exactly the item's runtime type.
 */
using System;
using Braveren.AppFramework;
using Braveren.AppFramework.WPF;
using System.Windows;

namespace Braveren.AppFramework.WPF
{
    public class InspectorSettingsHelper
    {
        public static DataTemplate GetTemplate(string elementType)
        {
            // A null or empty key yields a new empty template rather than null, so callers always
            // get an object back in this case.
            if (string.IsNullOrEmpty(elementType))
            {
                return new DataTemplate();
            }

			// Searches application-level resources; the result is null when the key is missing or
			// the resource found is not a DataTemplate.
			DataTemplate dataTemplate = Application.Current.TryFindResource(elementType) as DataTemplate;
            return dataTemplate;
        }

        public static DataTemplate GetTemplateFromView(string elementType)
        {
            DataTemplate dataTemplate = new DataTemplate();
            // The name is prefixed with this namespace, so only types in Braveren.AppFramework.WPF
            // can be named here; for example "InspectorItemTrigger" resolves to
            // Braveren.AppFramework.WPF.InspectorItemTrigger.
            FrameworkElementFactory panelFactory = new FrameworkElementFactory(Type.GetType("Braveren.AppFramework.WPF."+elementType));
            dataTemplate.VisualTree = panelFactory;
            return dataTemplate;
        }


		public static DataTemplate GetTemplate(Type viewType)
        {
			FrameworkElementFactory controlFactory = new FrameworkElementFactory(viewType);
			return new DataTemplate { VisualTree = controlFactory };
        }

		public static Type FindCustomizedViewInParent<TFind>(DependencyObject container, string wantControlType, object item) where TFind : DependencyObject, IRegisterViews
        {
			Type viewType = null;
			// Only the nearest matching ancestor is consulted; registrations on ancestors further
			// up are never reached.
			TFind customizedListControl = VisualTree.FindAssignableParent<TFind>(container);
			if (customizedListControl != null)
			{
                viewType = FindCustomizedView(customizedListControl.RegisterViews, wantControlType, item);
			}
			return viewType;
        }

        public static string FindCustomizedContainerInParent<TFind>(DependencyObject container, string wantControlType, object item) where TFind : DependencyObject, IRegisterViews
        {
            string dataTemplateName = string.Empty;
			TFind customizedListControl = VisualTree.FindAssignableParent<TFind>(container);
			if (customizedListControl != null)
            {
                foreach (var containerItem in customizedListControl.RegisterContainers)
                {
                    // The type match is exact, so an item whose type is a subclass of
                    // ValuePropertyType does not match; the first matching entry wins, and an
                    // empty string is returned when none matches or no ancestor is found.
                    if (containerItem.Selector == wantControlType && item.GetType() == containerItem.ValuePropertyType)
                    {
                        dataTemplateName = containerItem.DataTemplateKey;
                        break;
                    }
                }
            }
            return dataTemplateName;
        }

		public static Type FindCustomizedView(InspectorRegisterViewList viewList, string wantControlType, object item)
		{
			Type viewType = null;
			foreach (var viewItem in viewList)
			{
				// Same matching rule as for containers: the selector must be equal and the runtime
				// type identical; null means no registered view.
				if (viewItem.Selector == wantControlType && item.GetType() == viewItem.ValuePropertyType)
				{
					viewType = viewItem.ViewType;
					break;
				}
			}
			return viewType;
		}
    }
}
