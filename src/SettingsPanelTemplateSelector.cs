/*
 * Chooses the inspector template for a ValuePropertyBase item. Without a customized control type,
 * it uses the bag or container resource by key. Otherwise it asks the nearest
 * SettingsExpandersList ancestor, then the nearest SettingsExpandableControl ancestor, for a
 * registered template key, falling back to the container template.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Resources;
using System.Resources;

namespace Braveren.AppFramework.WPF
{
    public class SettingsPanelTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            string templateName = string.Empty;
            // Items that are not ValuePropertyBase get null, which leaves the choice to WPF's
            // default template selection.
            if (!(item is ValuePropertyBase))
                return null;
            else if (string.IsNullOrEmpty((item as ValuePropertyBase).CustomizedControlType))
            {
                if (item is ValuePropertyBag)
                {
                    templateName = "InspectorItemBag";
                }
                else
                {
                    templateName = "InspectorItemContainer";
                }

                DataTemplate dataTemplate = InspectorSettingsHelper.GetTemplate(templateName);
                return dataTemplate;
            }

            string wantControlType = (item as ValuePropertyBase).CustomizedControlType;

			templateName = InspectorSettingsHelper.FindCustomizedContainerInParent<SettingsExpandersList>(container, wantControlType, item);
            if (string.IsNullOrEmpty(templateName))
            {
                // Reached only when the nearest SettingsExpandersList ancestor is missing or has
                // no matching registration.
                templateName = InspectorSettingsHelper.FindCustomizedContainerInParent<SettingsExpandableControl>(container, wantControlType, item);
            }

            if (string.IsNullOrEmpty(templateName))
            {
                templateName = "InspectorItemContainer";
            }
            // Can still return null when the chosen key is not found in application resources.
            return InspectorSettingsHelper.GetTemplate(templateName);
        }
    }
}
