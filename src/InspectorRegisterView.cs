/*
 * Plain data holders for inspector registrations: each entry ties a selector string and a value
 * property type either to a view type or to a data template key, and the two list classes collect
 * such entries. Only storage happens here; every property accepts any value, null included.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace Braveren.AppFramework.WPF
{
    public class InspectorRegisterViewItem
    {
        private string _selector;
        public string Selector 
        { 
            get { return _selector; } 
            set { _selector = value; } 
        }

        private Type _valuePropertyType;
        public Type ValuePropertyType 
        { 
            get { return _valuePropertyType; } 
            set { _valuePropertyType = value; } 
        }

        private Type _viewType;
        public Type ViewType 
        { 
            get { return _viewType; } 
            set { _viewType = value; } 
        }
    }

    /// <summary>
    /// Named list type for container entries; it adds no members to List.
    /// </summary>
    public class InspectorRegisterContainerList : List<InspectorRegisterContainerItem> { }

    public class InspectorRegisterContainerItem
    {
        private string _selector;
        public string Selector 
        { 
            get { return _selector; } 
            set { _selector = value; } 
        }

        private Type _valuePropertyType;
        public Type ValuePropertyType
        {
            get { return _valuePropertyType; }
            set { _valuePropertyType = value; }
        }

        private string _dataTemplateKey;
        public string DataTemplateKey
        {
            get { return _dataTemplateKey; }
            set { _dataTemplateKey = value; }
        }
    }

    public class InspectorRegisterViewList : List<InspectorRegisterViewItem> { }
}
