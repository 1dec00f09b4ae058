/*
 * One list filter; UrlFilterName and Value become a route value pair.
 */
namespace HelloWorld.Models.BaseListViewModel
{
    public class ListViewFilter
    {
        public string PropertyName { get; set; }
        public string UrlFilterName { get; set; }
        public object Value { get; set; }
    }
}
