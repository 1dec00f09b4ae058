/*
 * Tags a property with a URL parameter name. The attribute can be placed only on properties.
 */
using System;

namespace HelloWorld.Models.BaseListViewModel
{
    [AttributeUsage(AttributeTargets.Property)]
    public class ListViewFilterAttribute : Attribute
    {
        public string UlrParameterName { get; set; }

        public ListViewFilterAttribute(string ulrParameterName)
        {
            UlrParameterName = ulrParameterName;
        }
    }
}
