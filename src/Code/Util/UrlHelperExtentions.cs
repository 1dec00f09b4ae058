/*
 * Builds route values for list-page links from a list view model. The entries are page, sort and
 * direction, plus one entry for each of the model's filters.
 */
using System.Web.Mvc;
using System.Web.Routing;
using HelloWorld.Models.BaseListViewModel;

namespace HelloWorld.Code.Util
{
    public static class UrlHelperExtentions
    {
        /// <summary>
        /// An empty or null sortColumn or direction falls back to the model's current value, with
        /// SortDirection mapped to "asc" or "desc". For example, a model sorted by "Name" Desc,
        /// called with sortColumn "Date", yields sort=Date and direction=desc.
        /// </summary>
        public static RouteValueDictionary GetRouteValueDictionaryForList(this UrlHelper urlHelper, IListViewModel model, string sortColumn = "", string direction = "")
        {
            RouteValueDictionary routeValues = new RouteValueDictionary()
                {
                    {"page", model.CurrentPageNumber},
                    {
                        "sort",
                        (string.IsNullOrEmpty(sortColumn)) ? model.SortColumn : sortColumn
                    },
                    {
                        "direction",
                        (string.IsNullOrEmpty(direction)) ? (model.SortDirection == SortDirection.Asc ? "asc" : "desc") : direction
                    }
                };

            foreach(ListViewFilter listViewFilter in model.GetFilters())
            {
                // Add throws if a filter's UrlFilterName repeats an existing key such as "page" or
                // another filter's name.
                routeValues.Add(listViewFilter.UrlFilterName,listViewFilter.Value);
            }

            return routeValues;
        }


        
    }
}
