/*
 * What a paged, sortable, filterable list view exposes: its page, sort and filter values.
 */
using System.Collections.Generic;

namespace HelloWorld.Models.BaseListViewModel
{
    public interface IListViewModel
    {
        int CurrentPageNumber { get; }
        string SortColumn { get; }
        SortDirection SortDirection { get; }
        IEnumerable<ListViewFilter> GetFilters();
    }
}
