/*
 * One page of items held as a list, carrying the page number, the page size and the total item
 * count across all pages.
 */
using System.Collections.Generic;

namespace HelloWorld.Code.DataAccess.Paging
{
    public class PagedList<T> : List<T>
    {
        public int CurrentPageNumber { get; private set; }
        public int PageSize { get; private set; }
        public int ItemsCount { get; private set; }

        public int PagesCount
        {
            // This is ceiling division: 21 items at size 10 gives (21+9)/10 = 3 pages, and zero
            // items still counts as one page.
            get { return (ItemsCount == 0) ? 1 : (ItemsCount + PageSize - 1) / PageSize; }
        }

        public PagedList(IEnumerable<T> items, int currentPageNumber, int pageSize, int itemsCount) : base(items)
        {
            CurrentPageNumber = currentPageNumber;
            PageSize = pageSize;
            ItemsCount = itemsCount;
        }
    }
}
