/*
 * The sort order for list views; UsersList picks Desc only for the exact text desc.
 */
namespace HelloWorld.Models.BaseListViewModel
{
    public enum SortDirection
    {
        Asc,
        Desc
    }
}
