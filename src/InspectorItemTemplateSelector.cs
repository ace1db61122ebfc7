/*
 * Chooses the WPF data template that draws one inspector entry, based on the runtime type of a
 * ValuePropertyBase item and its CustomizedControlType string. Items with no customized type map
 * to a named view through a chain of type tests. Bags instead become hierarchical templates whose
 * children come from ValuePropertyList. Items with a customized type are resolved to a view Type
 * by searching, in this order: views registered on an enclosing InspectorTreeViewBase, on an
 * enclosing SettingsExpandersList, on an enclosing SettingsExpandableControl, in the default skin
 * package, and finally by loading the string as a type name.
 */
using Braveren.AppFramework.WPF.Skins;
using System;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Braveren.AppFramework.WPF
{
    /// <summary>
    /// WPF item controls call SelectTemplate once for each data item, passing the element that will
    /// host that item.
    /// </summary>
    public class InspectorItemTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // Anything that is not a ValuePropertyBase gets no template from this selector.
            if (!(item is ValuePropertyBase))
                return null;
            
            if (string.IsNullOrEmpty((item as ValuePropertyBase).CustomizedControlType))
            {
                string strViewName = string.Empty;
                // Bags return before the view tests. The HierarchicalDataTemplate built here has
                // no visual tree set; it only tells a tree view to take child items from the bag's
                // ValuePropertyList property.
                if (item is ValuePropertyBag)
                    return new HierarchicalDataTemplate() { ItemsSource = new Binding("ValuePropertyList") };
                // The first matching test wins, so where one property type derives from another,
                // the more specific test must come first, as ValuePropertyIntCaptionedRange does
                // ahead of ValuePropertyInt. Double and Int share the same combo slider view. A
                // type that matches none of these tests leaves strViewName empty.
                if (item is ValuePropertyBool)
                    strViewName = "InspectorItemBool";
                else if (item is ValuePropertyDouble)
                    strViewName = "InspectorItemComboSlider";
                else if (item is ValuePropertyIntCaptionedRange)
                    strViewName = "InspectorItemComboSliderCaptionedRange";
                else if (item is ValuePropertyInt)
                    strViewName = "InspectorItemComboSlider";
                else if (item is ValuePropertyTrigger)
                    strViewName = "InspectorItemTrigger";
                else if (item is ValuePropertyString)
                    strViewName = "InspectorItemText";
                else if (item is ValuePropertyLabel)
                    strViewName = "InspectorItemLabel";
                else if (item is ValuePropertyFile)
                    strViewName = "InspectorItemFile";
                else if (item is ValuePropertyItemList)
                    strViewName = "InspectorItemList";
                else if (item is ValuePropertyColor)
                    strViewName = "InspectorColorControl";
                else if (item is ValuePropertySize)
                    strViewName = "InspectorItemSize";
                else if (item is ValuePropertyFramerate)
                    strViewName = "InspectorItemFramerate";
                else if (item is ValuePropertyTextAndFont)
                    strViewName = "InspectorTextAndItemFontAttributeControl";
                else if (item is ValuePropertyMultiEntryString)
                    strViewName = "InspectorItemMultiEntryString";

                return InspectorSettingsHelper.GetTemplateFromView(strViewName);
            }
            else
            {
                // The enclosing tree view is found by walking up the visual tree from the host
                // element, so this search depends on where the container sits.
                var treeViewParent = VisualTree.FindAssignableParent<InspectorTreeViewBase>(container);

                var customizedControlType = (item as ValuePropertyBase).CustomizedControlType;

                // If we're in a inspectortreeview, it may contain RegisterViews
                Type viewType = null;
                if (treeViewParent != null)
                {
                    foreach(var registeredView in treeViewParent.RegisterViews)
                    {
                        // Both the selector string and the exact runtime type must match, so a
                        // subclass of the registered ValuePropertyType does not match; the first
                        // matching registration is used.
                        if(registeredView.Selector == customizedControlType && item.GetType() == registeredView.ValuePropertyType)
                        {
                            viewType = registeredView.ViewType;
                            break;
                        }
                    }
                }

                if (viewType == null)
                    viewType = InspectorSettingsHelper.FindCustomizedViewInParent<SettingsExpandersList>(container, customizedControlType, item);
                if (viewType == null)
                    viewType = InspectorSettingsHelper.FindCustomizedViewInParent<SettingsExpandableControl>(container, customizedControlType, item);
                if (viewType == null)
                {
                    // The skin package is asked for only after both parent searches have failed.
                    var skinPackage = PublicInterface.Get<ISkinPackageDefault>();
                    viewType = InspectorSettingsHelper.FindCustomizedView(skinPackage.InpspectorRegisterViews, customizedControlType, item);
                }

                // As a last resort the customized string is treated as a type name, and the
                // throwOnError argument makes an unresolvable name throw instead of returning
                // null.
                if (viewType == null)
                    viewType = Type.GetType(customizedControlType, true);

                return InspectorSettingsHelper.GetTemplate(viewType);
            }
        }

    }
}
