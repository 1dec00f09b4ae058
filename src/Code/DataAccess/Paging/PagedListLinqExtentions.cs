/*
 * Cuts a query down to one page of results, first clamping the requested page number into the
 * range of existing pages.
 */
using System.Linq;

namespace HelloWorld.Code.DataAccess.Paging
{
    public static class PagedListLinqExtentions
    {
        public static PagedList<T> ToPagedList<T>(this IQueryable<T> allItems, int currentPageNumber, int pageSize)
        {
            if (currentPageNumber < 1) currentPageNumber = 1;

            var itemsCount = allItems.Count();
            // This rounds the page count up. For example, 25 items at page size 10 give 2 + 1 = 3
            // pages, and an empty source still counts as one page.
            var pagesCount = (itemsCount == 0) ? 1 : (itemsCount / pageSize) + (itemsCount % pageSize > 0 ? 1 : 0);

            // A request for page 9 of 3 shows page 3.
            if (currentPageNumber > pagesCount) currentPageNumber = pagesCount;

            var skipCount = (currentPageNumber - 1) * pageSize;
            var items = allItems.Skip(skipCount).Take(pageSize).ToList();
            return new PagedList<T>(items, currentPageNumber, pageSize, itemsCount);
        }
    }
}
